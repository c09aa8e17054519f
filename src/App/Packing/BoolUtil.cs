namespace App.Packing
{
    public static class BoolUtil
    {
        public static string ToText(bool value) => value.ToString();
        public static int ToInt(bool value) => value ? 1 : 0;
    }

    public static class bk
    {
        public static string B(bool value) => BoolUtil.ToText(value);
        public static string b(bool value) => BoolUtil.ToText(value);
    }

    public static class BoolConverter
    {
        public static int ToInt(bool value) => BoolUtil.ToInt(value);
    }

    /// <summary>
    /// Program-wide switches: Checks turns on self-checks (the AI re-checks that the card it
    /// chose is playable); TestScores makes a debugged AI seat play with fixed test scores.
    /// </summary>
    public static class by
    {
        public static bool Checks = true;
        public static bool TestScores = false;
        public static bool A() => Checks;
        public static bool a() => TestScores;
    }
}
