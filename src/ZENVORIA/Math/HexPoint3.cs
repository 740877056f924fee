namespace ZENVORIA.Math
{
    /// <summary>
    /// A hex cell in axial coordinates (q, r); the third cube coordinate s is -q - r.
    /// </summary>
    [System.Serializable]
    public struct HexPoint3
    {
        public int q;
        public int r;

        public HexPoint3(int q, int r)
        {
            this.q = q;
            this.r = r;
        }

        public int s => -q - r;
    }
}
