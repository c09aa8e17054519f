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
    }
}
