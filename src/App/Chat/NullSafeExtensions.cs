/*
 * Extension methods on Serializer2.Notice that return false or 0 for a null notice instead of
 * calling into it.
 */
namespace App.Chat
{
    public static class NullSafeExtensions
    {
        public static bool Matches(this Serializer2.Notice first, Serializer2.Notice second, bool strict = true)
        {
            // Either side being null gives false, so two null notices do not match; otherwise
            // strict is passed through to A unchanged.
            if (first == null || second == null) return false;

            return first.A(second, strict);
        }

        public static ushort GetFirstCode(this Serializer2.Notice notice)
        {
            // A null notice yields 0, which a caller cannot tell apart from a notice whose Bdx is
            // 0.
            if (notice == null) return 0;

            return notice.Bdx;
        }

        public static ushort GetSecondCode(this Serializer2.Notice notice)
        {
            // Same null rule as GetFirstCode, reading BdY instead of Bdx.
            if (notice == null) return 0;

            return notice.BdY;
        }
    }
}
