using System;
using System.Globalization;
using App.Packing;

namespace Layouts
{
    /// <summary>Bt (a calendar date) as a DateTime: today, month and year steps and bounds, order and text.</summary>
    public partial struct Bt
    {
        public Bt(DateTime date)
        {
            Year = date.Year;
            Month = (sbyte)date.Month;
            Day = (sbyte)date.Day;
        }

        /// <summary>Today's date.</summary>
        public static Bt Today() => new Bt(DateTime.Today);
        public static Bt K() => Today();

        /// <summary>The date as a DateTime (midnight); an impossible date gives DateTime.MinValue (logged when log is set).</summary>
        public DateTime ToDateTime(bool log)
        {
            if (Year < 1 || Year > 9999 || Month < 1 || Month > 12 || Day < 1 || Day > DateTime.DaysInMonth(Year, Month))
            {
                if (log)
                    Logger.InvalidState(ToString());
                return DateTime.MinValue;
            }
            return new DateTime(Year, Month, Day);
        }
        public DateTime A(bool log) => ToDateTime(log);

        public Bt AddMonths(int months) => new Bt(ToDateTime(true).AddMonths(months));
        public Bt b(int months) => AddMonths(months);
        public Bt AddYears(int years) => new Bt(ToDateTime(true).AddYears(years));
        public Bt C(int years) => AddYears(years);

        /// <summary>The first and the last day of the date's month and year.</summary>
        public Bt StartOfMonth() => new Bt { Year = Year, Month = Month, Day = 1 };
        public Bt c() => StartOfMonth();
        public Bt EndOfMonth() => new Bt { Year = Year, Month = Month, Day = (sbyte)DateTime.DaysInMonth(Year, Month) };
        public Bt D() => EndOfMonth();
        public Bt StartOfYear() => new Bt { Year = Year, Month = 1, Day = 1 };
        public Bt d() => StartOfYear();
        public Bt EndOfYear() => new Bt { Year = Year, Month = 12, Day = 31 };
        public Bt E() => EndOfYear();

        public int CompareTo(Bt other) => (Year, Month, Day).CompareTo((other.Year, other.Month, other.Day));
        public static bool operator <=(Bt first, Bt second) => first.CompareTo(second) <= 0;
        public static bool operator >=(Bt first, Bt second) => first.CompareTo(second) >= 0;

        /// <summary>The date in format (null: the culture's short date).</summary>
        public string ToString(string format) => ToDateTime(false).ToString(format ?? "d", CultureInfo.CurrentCulture);
        public string a(string format) => ToString(format);
        public override string ToString() => string.Format("{0:D4}-{1:D2}-{2:D2}", Year, Month, Day);
    }

    public partial struct Bu
    {
        public Bu(DateTime time)
        {
            Date = new Bt(time);
            Hour = (sbyte)time.Hour;
            Minute = (sbyte)time.Minute;
            Second = (sbyte)time.Second;
        }

        /// <summary>Now in universal time (saves are stamped with it).</summary>
        public static Bu UtcNow() => new Bu(DateTime.UtcNow);

        /// <summary>The time as a DateTime in universal time.</summary>
        public DateTime ToDateTime() => DateTime.SpecifyKind(Date.ToDateTime(false).AddHours(Hour).AddMinutes(Minute).AddSeconds(Second), DateTimeKind.Utc);
    }
}
