/*
 * Wraps LabelBuilder so a label string comes from a single call: the Primary methods pass 1 to
 * Build and the Secondary methods pass 2.
 */
namespace App.Chat
{
    public class LabelFormatter
    {
        public static string FormatPrimary(string text)
        {
            LabelBuilder builder = new LabelBuilder();
            builder.SetText(text);
            return builder.Build(1);
        }

        public static string FormatPrimaryWithFallback(string text, string overrideText)
        {
            LabelBuilder builder = new LabelBuilder();
            // overrideText is used whenever CardUtil.HasValue accepts it, otherwise the plain
            // text; this choice is the only way the fallback methods differ from their plain
            // forms.
            if (App.Packing.CardUtil.HasValue(overrideText))
            {
                builder.SetText(overrideText);
            }
            else
            {
                builder.SetText(text);
            }
            return builder.Build(1);
        }

        public static string FormatSecondary(string text)
        {
            LabelBuilder builder = new LabelBuilder();
            builder.SetText(text);
            return builder.Build(2);
        }

        public static string FormatSecondaryWithFallback(string text, string overrideText)
        {
            LabelBuilder builder = new LabelBuilder();
            if (App.Packing.CardUtil.HasValue(overrideText))
            {
                builder.SetText(overrideText);
            }
            else
            {
                builder.SetText(text);
            }
            return builder.Build(2);
        }
    }
}
