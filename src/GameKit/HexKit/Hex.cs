namespace GameKit.HexKit
{
    /// <summary>
    /// A hex cell in axial coordinates.
    /// </summary>
    public struct Hex
    {
        public readonly int q;
        public readonly int r;

        public Hex(int q, int r)
        {
            this.q = q;
            this.r = r;
        }
    }

    /// <summary>
    /// A point in cube coordinates between cells, with q + r + s = 0.
    /// </summary>
    public struct FractionalHex
    {
        public readonly double q;
        public readonly double r;
        public readonly double s;

        public FractionalHex(double q, double r, double s)
        {
            this.q = q;
            this.r = r;
            this.s = s;
        }
    }
}
