using App.Packing;
using Microsoft.Xna.Framework;

namespace Layouts
{
    /// <summary>Setting points (Vector2) from layout values.</summary>
    public static class CA
    {
        /// <summary>Sets the point to (x, y).</summary>
        public static void Set(ref Vector2 point, float x, float y)
        {
            point.X = x;
            point.Y = y;
        }
        public static void A(ref Vector2 point, float x, float y) => Set(ref point, x, y);

        /// <summary>Sets the point from a pair of values (x, y); false, changing nothing, when there is no pair.</summary>
        public static bool CopyFrom(ref Vector2 point, float[] values)
        {
            if (values == null || values.Length != 2)
            {
                Logger.h(values == null ? null : values.Length.ToString());
                return false;
            }
            Set(ref point, values[0], values[1]);
            return true;
        }
        public static bool A(ref Vector2 point, float[] values) => CopyFrom(ref point, values);
    }
}
