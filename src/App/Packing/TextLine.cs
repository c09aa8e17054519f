/*
 * Wraps a string serialized with protobuf-net, caching its measured width and an optional
 * substitute display string produced by a Font. Only the text is a protobuf member; MeasureWidth
 * and Localize rebuild the width and display text. The extension class provides null-tolerant
 * checks that treat a null TextLine as having no text.
 */
using App.Display;
using StringResources;

namespace App.Packing
{
    [ProtoBuf.ProtoContract]
    public class TextLine
    {
        private string text;
        /// <summary>
        /// This is null until MeasureWidth runs with a font, and SetText or a null font resets it
        /// to null.
        /// </summary>
        public float? MeasuredWidth;
        /// <summary>
        /// Only Localize sets this, when the font reports COL needs replacing and the replacement
        /// differs. When set, it takes precedence in GetDisplayText and MeasureWidth.
        /// </summary>
        private string displayText;
        [ProtoBuf.ProtoMember(1)]
        public string COL { get => text; private set => text = value; }
        public string Text => COL;

        public TextLine()
        { }
        public TextLine(string s)
        {
            COL = s;
        }
        /// <summary>
        /// Copies only the text, not the cached width or display string; a null source gives null
        /// text.
        /// </summary>
        public TextLine(TextLine s)
        {
            COL = s?.COL;
        }

        public void SetText(string s)
        {
            COL = s;
            MeasuredWidth = null;
            displayText = null;
        }
        public float? MeasureWidth(Font font)
        {
            if (font == null)
            {
                MeasuredWidth = null; // Recalculate
                return null;
            }
            if (displayText != null)
                MeasuredWidth = font.A(displayText, false, true);
            else
                MeasuredWidth = font.A(COL, false, true);
            return MeasuredWidth;
        }
        public void Localize(Font font, bool reportMissingChar)
        {
            displayText = null;
            if (font == null)
                return;
            if (COL == null)
                return;
            // Returns early, leaving MeasuredWidth unchanged, unless font.b(COL) is true. In that
            // case the replacement from font.C is kept only if CardUtil.A finds it different, and
            // the width is then remeasured from whichever text now applies.
            if (!font.b(COL))
                return;
            if (reportMissingChar)
                Logger.h(StringTable.aUN() + COL);
            displayText = font.C(COL);
            if (displayText != null && CardUtil.A(displayText, COL))
                displayText = null;
            _ = MeasureWidth(font);
        }
        public string GetDisplayText()
        {
            if (displayText != null)
                return displayText;
            return COL;
        }
        public override string ToString()
        {
            return COL;
        }
    }
    public static class TextLineExtensions
    {
        public static string TextOrNull(this TextLine ws)
        {
            if (ws == null)
                return null;
            return ws.COL;
        }
        public static int TextLength(this TextLine ws)
        {
            if (ws == null)
                return 0;
            if (ws.COL == null)
                return 0;
            return ws.COL.Length;
        }
        /// <summary>
        /// A null TextLine counts as empty, and HasText is the reverse check through CardUtil.a.
        /// </summary>
        public static bool IsNullOrEmpty(this TextLine s)
        {
            if (s == null)
                return true;
            return CardUtil.A(s.COL);
        }
        public static bool HasText(this TextLine s)
        {
            if (s == null)
                return false;
            return CardUtil.a(s.COL);
        }
        public static bool EqualsText(this TextLine ws, TextLine s)
        {
            if (ws == null)
                return false;
            if (s == null)
                return false;
            return CardUtil.A(ws.COL, s.COL);
        }
        public static bool EqualsText(this TextLine ws, string s)
        {
            if (ws == null)
                return false;
            return CardUtil.A(ws.COL, s);
        }
        public static bool ContainsText(this TextLine ws, string s)
        {
            if (ws == null)
                return false;
            return CardUtil.B(ws.COL, s);
        }
        public static bool ContainsText(this TextLine ws, TextLine s)
        {
            if (ws == null)
                return false;
            if (s == null)
                return false;
            return CardUtil.B(ws.COL, s.COL);
        }
        /// <summary>
        /// A null receiver compares as 0, equal to anything, whereas EqualsText returns false for
        /// it.
        /// </summary>
        public static int CompareText(this TextLine ws, string s)
        {
            if (ws == null)
                return 0;
            return CardUtil.C(ws.COL, s);
        }
        public static int CompareText(this TextLine ws, TextLine s)
        {
            if (ws == null)
                return 0;
            if (s == null)
                return 0;
            return CardUtil.C(ws.COL, s.COL);
        }
    }
}
