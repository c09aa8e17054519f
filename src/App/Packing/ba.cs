using System;

namespace App.Packing
{
    /// <summary>Small number helpers.</summary>
    public static class ba
    {
        public static float Abs(float value) => Math.Abs(value);
        public static float A(float value) => Abs(value);
        /// <summary>The nearest whole number.</summary>
        public static int Round(double value) => (int)Math.Round(value);
        public static int a(double value) => Round(value);
        public static void A(ref sbyte value, int min, int max) => ValueUtil.Clamp(ref value, (sbyte)min, (sbyte)max);
        /// <summary>Whether the point (x, y) lies in area.</summary>
        public static bool Contains(float x, float y, in Engine.Dimension area) => x >= area.X && y >= area.Y && x < area.X + area.W && y < area.Y + area.H;
        public static bool A(float x, float y, in Engine.Dimension area) => Contains(x, y, in area);
    }
}
