using System;

namespace App.Packing
{
    public static class PixelMath
    {
        /// <summary>The nearest whole pixel (halves away from zero).</summary>
        public static int Round(float value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);
        public static int a(float value) => Round(value);
    }
}
