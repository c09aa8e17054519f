namespace Engine
{
    /// <summary>
    /// A box in screen units: X and Y are the top-left corner, W and H the size. The edge and
    /// centre members are computed from these four fields; setting an edge moves the box and keeps
    /// its size.
    /// </summary>
    public struct Dimension
    {
        public float X;
        public float Y;
        public float W;
        public float H;

        public Dimension(float x, float y, float w, float h)
        {
            X = x;
            Y = y;
            W = w;
            H = h;
        }

        /// <summary>
        /// The top edge, the same value as Y.
        /// </summary>
        public float Top { get => Y; set => Y = value; }
        public float COD { get => Top; set => Top = value; }

        /// <summary>
        /// The right edge, X + W. Setting it moves the box so that its right edge lands there.
        /// </summary>
        public float COc { get => X + W; set => X = value - W; }

        /// <summary>
        /// The bottom edge, Y + H. Setting it moves the box so that its bottom edge lands there.
        /// </summary>
        public float COd { get => Y + H; set => Y = value - H; }

        /// <summary>
        /// The horizontal centre, X + W / 2.
        /// </summary>
        public float COE => X + W / 2f;

        /// <summary>
        /// The width and height as a Size.
        /// </summary>
        public Size COf => new Size(W, H);

        /// <summary>
        /// Half the width, the width of each half when the box is split at COE.
        /// </summary>
        public float COG => W / 2f;

        /// <summary>
        /// Sets all four fields at once.
        /// </summary>
        public void A(float x, float y, float w, float h)
        {
            X = x;
            Y = y;
            W = w;
            H = h;
        }

        /// <summary>
        /// Copies all four fields from other.
        /// </summary>
        public void A(in Dimension other)
        {
            X = other.X;
            Y = other.Y;
            W = other.W;
            H = other.H;
        }
    }

    /// <summary>
    /// A box in whole pixels, as a viewport takes it: X and Y are the top-left corner, W and H the
    /// size.
    /// </summary>
    public struct IDimension
    {
        public int X;
        public int Y;
        public int W;
        public int H;

        public IDimension(int x, int y, int w, int h)
        {
            X = x;
            Y = y;
            W = w;
            H = h;
        }
    }

    /// <summary>
    /// A width and a height in screen units.
    /// </summary>
    public struct Size
    {
        public float W;
        public float H;

        public Size(float w, float h)
        {
            W = w;
            H = h;
        }
    }

    /// <summary>
    /// A pair of whole numbers, compared by value, so arrays of them work with Contains.
    /// </summary>
    public struct IVector2d : System.IEquatable<IVector2d>
    {
        public int X;
        public int Y;

        public IVector2d(int x, int y)
        {
            X = x;
            Y = y;
        }

        public bool Equals(IVector2d other)
        {
            return X == other.X && Y == other.Y;
        }

        public override bool Equals(object obj)
        {
            return obj is IVector2d other && Equals(other);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(X, Y);
        }
    }

    /// <summary>
    /// Space kept around a box on each side. The two-value constructor puts the first value on the
    /// left and right and the second on the top and bottom.
    /// </summary>
    public struct Margin
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public Margin(float horizontal, float vertical)
        {
            Left = horizontal;
            Right = horizontal;
            Top = vertical;
            Bottom = vertical;
        }

        /// <summary>
        /// The horizontal total, Left + Right: what a column's width needs on top of its content.
        /// </summary>
        public float COK => Left + Right;

        /// <summary>
        /// The vertical total, Top + Bottom: what a row's height needs on top of its content.
        /// </summary>
        public float COk => Top + Bottom;
    }

    /// <summary>
    /// Helpers that return a changed copy of a box.
    /// </summary>
    public static class CoordinateInfo
    {
        /// <summary>
        /// The box shrunk by margin on every side. For example, (0, 0, 100, 50) with 8 gives
        /// (8, 8, 84, 34).
        /// </summary>
        public static Dimension DecMargin(in Dimension area, float margin)
        {
            return new Dimension(area.X + margin, area.Y + margin, area.W - margin * 2f, area.H - margin * 2f);
        }

        /// <summary>
        /// The box with its width replaced; the left edge stays put.
        /// </summary>
        public static Dimension SetWidth(in Dimension area, float width)
        {
            return new Dimension(area.X, area.Y, width, area.H);
        }
    }
}
