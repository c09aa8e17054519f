using System.Collections.Generic;
using App.Display;
using StringResources;

namespace App.Packing
{
    public static class TextWrapper
    {
        /// <summary>
        /// Wordwraps the string.
        /// </summary>
        public static TextLine[] WrapText(string text, float maxLength, float scale, Font font)
        {
            // The width is compared as MeasuredWidth times scale against maxLength. For example,
            // width 180 at scale 0.5 gives 90, which is under a maxLength of 100, so one line is
            // returned.
            if (CardUtil.A(text))
            {
                Logger.K(null);
                return null;
            }
            if (font == null)
            {
                Logger.h(StringTable.ls());
                return null;
            }
            // First check if the line needs wrapping
            TextLine s = new TextLine(text);
            _ = s.MeasureWidth(font);
            // A null or zero width logs and returns null instead of wrapping.
            if (!(s.MeasuredWidth > 0))
            {
                Logger.h(StringTable.aUn());
                return null;
            }
            if (s.MeasuredWidth.Value * scale < maxLength)
                return new TextLine[] { s };
            // Second, split the lines
            List<string> list = new List<string>();
            float lineLength = 0;
            int start = 0;
            for (int end = 0; end < text.Length; end++)
            {
                if (text[end] == '\n')
                {
                    // Consecutive newlines emit a string table entry for the empty line, so blank
                    // lines keep their place.
                    if (end > start)
                        list.Add(text.Substring(start, end - start));
                    else if (end == start)
                        list.Add(StringTable.GetString17());
                    start = end + 1;
                    lineLength = 0;
                    continue;
                }
                // Widths are summed one character at a time, with the same scale as the first
                // check.
                lineLength += font.A(text[end], false, true) * scale;
                if (lineLength >= maxLength)
                {
                    // Line overflowed, take measures
                    int overflow = end;
                    if (overflow > 0)
                    {
                        // This searches back for the nearest split character on the current line.
                        // Reaching its start means none was found, and the break falls at the
                        // overflowing character.
                        while (overflow > start && !IsSplitChar(text[overflow]))
                        {
                            overflow--;
                        }
                        if (overflow == start)
                            overflow = end;
                    }
                    // A break on a non-whitespace character keeps that character on the current
                    // line, so punctuation ends the line. When no split character was found, the
                    // overflowing character also stays, and the line can pass maxLength by one
                    // character.
                    if (overflow > 0 && !IsOverflowChar(text[overflow]))
                        overflow++;
                    if (overflow > start)
                        list.Add(text.Substring(start, overflow - start));
                    start = overflow;
                    // Skip whitespace characters
                    while (start < text.Length && IsOverflowChar(text[start]))
                        start++;
                    // The characters carried to the new line up to this one count towards it.
                    lineLength = 0;
                    for (int i = start; i <= end; i++)
                        lineLength += font.A(text[i], false, true) * scale;
                    continue;
                }
            }
            // No newline was found and the per-character sum never reached maxLength, so the
            // original measured line is returned.
            if (list.Count == 0) // No change at all
                return new TextLine[] { s };
            if (start < text.Length)
                list.Add(text.Substring(start, text.Length - start));
            // Third, Widthen the strings
            TextLine[] strings = new TextLine[list.Count];
            for (int i = 0; i < strings.Length; i++)
            {
                strings[i] = new TextLine(list[i]);
            }
            for (int i = 0; i < strings.Length; i++)
            {
                // Widths are stored unscaled, like the single-line result.
                _ = strings[i].MeasureWidth(font);
            }
            return strings;
        }
        /// <summary>
        /// Not to be wrapped onto a new line but continued on the same line
        /// </summary>
        private static bool IsSplitChar(char c)
        {
            switch (c)
            {
                case ' ':
                case '\t':
                case ',':
                case '.':
                case '!':
                case '?':
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Not to be displayed as the first character in a new line
        /// </summary>
        private static bool IsOverflowChar(char c)
        {
            // Space and tab at a break are dropped, not carried to the next line.
            switch (c)
            {
                case '\t':
                case ' ':
                    return true;
            }
            return false;
        }
    }
}
