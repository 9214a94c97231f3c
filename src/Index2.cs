/// <summary>
/// A board index: x is the column and y the row, which grows away from row 0.
/// </summary>
public struct Index2
{
    public static readonly Index2 Up = new Index2(0, 1);
    public static readonly Index2 Right = new Index2(1, 0);
    public static readonly Index2 Down = new Index2(0, -1);
    public static readonly Index2 Left = new Index2(-1, 0);

    public int x;
    public int y;

    public Index2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static Index2 operator +(Index2 a, Index2 b)
    {
        return new Index2(a.x + b.x, a.y + b.y);
    }

    public Index2 up()
    {
        return this + Up;
    }

    public Index2 down()
    {
        return this + Down;
    }
}
