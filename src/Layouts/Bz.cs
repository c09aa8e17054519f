using Engine;

namespace Layouts
{
    /// <summary>Arithmetic on boxes (Engine.Dimension) in layout units.</summary>
    public static class Bz
    {
        /// <summary>The box scaled by factor about its centre (1.5 gives a box half as large again, same centre).</summary>
        public static Dimension ScaleAboutCentre(in Dimension box, float factor)
        {
            return new Dimension(box.X + box.W * (1f - factor) / 2f, box.Y + box.H * (1f - factor) / 2f, box.W * factor, box.H * factor);
        }
        public static Dimension i(in Dimension box, float factor) => ScaleAboutCentre(in box, factor);

        /// <summary>The box shrunk by inset on every side (a negative inset grows it).</summary>
        public static Dimension Inset(in Dimension box, float inset)
        {
            return new Dimension(box.X + inset, box.Y + inset, box.W - inset * 2f, box.H - inset * 2f);
        }
        public static Dimension A(in Dimension box, float inset) => Inset(in box, inset);

        /// <summary>The box shrunk by a different inset on each side.</summary>
        public static Dimension Inset(in Dimension box, float left, float top, float right, float bottom)
        {
            return new Dimension(box.X + left, box.Y + top, box.W - left - right, box.H - top - bottom);
        }
        public static Dimension A(in Dimension box, float left, float top, float right, float bottom) => Inset(in box, left, top, right, bottom);

        /// <summary>Sets the box from four values (x, y, width, height); false, changing nothing, when there are not four.</summary>
        public static bool CopyFrom(ref Dimension box, float[] values)
        {
            if (values == null || values.Length != 4)
            {
                App.Packing.Logger.h(values == null ? null : values.Length.ToString());
                return false;
            }
            box = new Dimension(values[0], values[1], values[2], values[3]);
            return true;
        }
        public static bool A(ref Dimension box, float[] values) => CopyFrom(ref box, values);

        /// <summary>The box grown on each side by a share of its size (left and right of its width, top and bottom of its height).</summary>
        public static Dimension Grow(in Dimension box, float left, float top, float right, float bottom)
        {
            return new Dimension(box.X - box.W * left, box.Y - box.H * top, box.W * (1f + left + right), box.H * (1f + top + bottom));
        }
        public static Dimension B(in Dimension box, float left, float top, float right, float bottom) => Grow(in box, left, top, right, bottom);
    }
}
