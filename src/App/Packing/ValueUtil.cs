using System;
using System.Globalization;

namespace App.Packing
{
    /// <summary>Keeps stored values inside their allowed range.</summary>
    public static class ValueUtil
    {
        /// <summary>Moves value into min..max (a stored choice used as an index stays valid).</summary>
        public static void Clamp<T>(ref T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                value = min;
            else if (value.CompareTo(max) > 0)
                value = max;
        }
    }

    /// <summary>The member names of an enum (bY.EnumNames): the choices of a combo box.</summary>
    public static class EnumUtil
    {
        public static string[] GetNames(Type type, bool splitWords = true) => bY.EnumNames(type, splitWords);
    }

    /// <summary>Dates as shown in lists.</summary>
    public static class DateUtil
    {
        /// <summary>The date and time in the user's short format.</summary>
        public static string Format(in DateTime value) => value.ToString("g", CultureInfo.CurrentCulture);
    }
}
