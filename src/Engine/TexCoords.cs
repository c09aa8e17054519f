namespace Engine
{
    /// <summary>
    /// A region of a texture in 0-1 units: (TU1, TV1) is the corner drawn at the top-left and
    /// (TU2, TV2) the corner drawn at the bottom-right. TU1 above TU2 mirrors the region
    /// horizontally.
    /// </summary>
    public struct TexCoords
    {
        public float TU1;
        public float TV1;
        public float TU2;
        public float TV2;

        public TexCoords(float tu1, float tv1, float tu2, float tv2)
        {
            TU1 = tu1;
            TV1 = tv1;
            TU2 = tu2;
            TV2 = tv2;
        }

        public TexCoords(in TexCoords other)
        {
            TU1 = other.TU1;
            TV1 = other.TV1;
            TU2 = other.TU2;
            TV2 = other.TV2;
        }

        /// <summary>
        /// With full set, the whole texture, (0, 0) to (1, 1); otherwise the empty region at (0, 0).
        /// </summary>
        public TexCoords(bool full)
        {
            TU1 = 0f;
            TV1 = 0f;
            TU2 = full ? 1f : 0f;
            TV2 = full ? 1f : 0f;
        }
    }
}
