using System;
using ProtoBuf;

namespace Layouts
{
    /// <summary>
    /// A calendar date.
    /// </summary>
    [ProtoContract]
    public partial struct Bt
    {
        [ProtoMember(1)]
        public int Year;
        [ProtoMember(2)]
        public sbyte Month;
        [ProtoMember(3)]
        public sbyte Day;

        /// <summary>The date days later (earlier when negative).</summary>
        public Bt AddDays(int days)
        {
            DateTime date = new DateTime(Year, Month, Day).AddDays(days);
            return new Bt { Year = date.Year, Month = (sbyte)date.Month, Day = (sbyte)date.Day };
        }
        public Bt B(int days) => AddDays(days);

        public static bool operator <(Bt first, Bt second) => (first.Year, first.Month, first.Day).CompareTo((second.Year, second.Month, second.Day)) < 0;
        public static bool operator >(Bt first, Bt second) => second < first;
    }

    /// <summary>
    /// A date and a time of day, to the second.
    /// </summary>
    [ProtoContract]
    public partial struct Bu
    {
        [ProtoMember(1)]
        public Bt Date;
        [ProtoMember(2)]
        public sbyte Hour;
        [ProtoMember(3)]
        public sbyte Minute;
        [ProtoMember(4)]
        public sbyte Second;

        public static Bu Now()
        {
            DateTime now = DateTime.Now;
            return new Bu { Date = new Bt { Year = now.Year, Month = (sbyte)now.Month, Day = (sbyte)now.Day }, Hour = (sbyte)now.Hour, Minute = (sbyte)now.Minute, Second = (sbyte)now.Second };
        }
        public static Bu d() => Now();

        public static bool operator ==(Bu first, Bu second) => first.Date.Year == second.Date.Year && first.Date.Month == second.Date.Month && first.Date.Day == second.Date.Day && first.Hour == second.Hour && first.Minute == second.Minute && first.Second == second.Second;
        public static bool operator !=(Bu first, Bu second) => !(first == second);
        public override bool Equals(object other) => other is Bu && this == (Bu)other;
        public override int GetHashCode() => ((Date.Year * 13 + Date.Month) * 32 + Date.Day) * 86400 + (Hour * 60 + Minute) * 60 + Second;

        public override string ToString()
        {
            return string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", Date.Year, Date.Month, Date.Day, Hour, Minute, Second);
        }
    }
}
