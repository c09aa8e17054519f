namespace App.Chat
{
    /// <summary>Builds a list label: level 1 flush left, each deeper level indented two more spaces.</summary>
    public class LabelBuilder
    {
        string text;

        public void SetText(string value) => text = value;

        public string Build(int level) => new string(' ', 2 * System.Math.Max(0, level - 1)) + (text ?? string.Empty).Trim();
    }
}
