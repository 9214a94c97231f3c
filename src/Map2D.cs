using UnityEngine;

public class Map2D<T> 
    where T : ISearch
{
    public T[,] elements;
    public int column;
    public int row;

    public Map2D(int row, int column)
    {
        this.row = row;
        this.column = column;
        this.elements = new T[column + 1, row];
    }

    public bool hasIndex(Index2 index)
	{
		return hasIndex(index.x, index.y);
	}

	public bool hasIndex(int x, int y)
	{
		return x >= 0 && x < row && y >= 0 && y < column;
	}

	public void resetSearch()
	{
		for (int i = 0; i < column; i++)
		{
			for (int j = 0; j < row; j++)
            {
                elements[i, j].searched = false;
            }
        }
	}

    public T this[int y, int x]
    {
        get
        {
            // The first argument picks the outer array dimension.
            return elements[y, x];
        }
        set
        {
            elements[y, x] = value;
        }
    }

    public T this[Index2 index]
    {
        get
        {
            return elements[index.y, index.x];
        }
        set
        {
            elements[index.y, index.x] = value;
        }
    }
}
