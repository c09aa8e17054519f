using System;
using App.Packing;
using Microsoft.Xna.Framework;

namespace App.Display
{
    /// <summary>
    /// The game's text font. No font file ships with the game, so every font measures with fixed
    /// metrics (each glyph 10 units wide plus 2 of spacing, lines 24 high, before scaling) and
    /// draws nothing. Measuring needs no GraphicsDevice.
    /// </summary>
    public class Font
    {
        /// <summary>Horizontal placement of drawn text against its x position.</summary>
        public enum Palette
        {
            Left = 0,
            Center = 1,
            Right = 2,
            Byg = Left, Frame = Left, Label = Left, Muted = Left, Subtle = Left,
            ByH = Center, Default = Center, Normal = Center, Primary = Center,
            Byh = Right, Field = Right, Highlight = Right, Secondary = Right,
        }
        /// <summary>Vertical placement of drawn text against its y position.</summary>
        public enum Alignment
        {
            Top = 0,
            Middle = 1,
            Bottom = 2,
            ByI = Top,
            Byi = Middle,
        }

        public const float GlyphWidth = 10f;
        public const float GlyphSpacing = 2f;
        public const float LineHeight = 24f;
        /// <summary>The characters the font has glyphs for: printable Latin-1.</summary>
        public static readonly string Characters = BuildCharacters();

        public string Name;
        private Vector2 scale = Vector2.One;
        private Engine.ColourRGBA colour = new Engine.ColourRGBA(1f, 1f, 1f, 1f);
        private int face;
        private bool shadow;

        public Font(string name = null)
        {
            Name = name;
        }

        private static string BuildCharacters()
        {
            char[] chars = new char[256 - 32 - 33];
            int n = 0;
            for (int c = 32; c < 256; c++)
                if (c < 127 || c > 159)
                    chars[n++] = (char)c;
            return new string(chars, 0, n);
        }

        public static bool HasGlyph(char c)
        {
            return c >= 32 && c < 256 && (c < 127 || c > 159);
        }

        /// <summary>The width of one character; scaled by the current text scale when scaled is set.</summary>
        public float MeasureChar(char c, bool scaled, bool withSpacing)
        {
            if (c == '\n' || c == '\r')
                return 0f;
            float w = GlyphWidth + (withSpacing ? GlyphSpacing : 0f);
            return scaled ? w * scale.X : w;
        }
        public float A(char c, bool scaled, bool withSpacing) => MeasureChar(c, scaled, withSpacing);

        /// <summary>The width of the widest line of the text.</summary>
        public float MeasureString(string text, bool scaled, bool withSpacing)
        {
            if (text == null)
                return 0f;
            float widest = 0f, line = 0f;
            foreach (char c in text)
            {
                if (c == '\n')
                {
                    line = 0f;
                    continue;
                }
                line += MeasureChar(c, scaled, withSpacing);
                widest = Math.Max(widest, line);
            }
            return widest;
        }
        public float A(string text, bool scaled, bool withSpacing) => MeasureString(text, scaled, withSpacing);

        /// <summary>The height of one line at the current scale.</summary>
        public float GetLineHeight() => LineHeight * scale.Y;
        public float A() => GetLineHeight();

        /// <summary>Whether the text holds a character the font has no glyph for.</summary>
        public bool HasMissingChars(string text)
        {
            if (text == null)
                return false;
            foreach (char c in text)
                if (c != '\n' && !HasGlyph(c))
                    return true;
            return false;
        }
        public bool b(string text) => HasMissingChars(text);

        /// <summary>The text with each character the font lacks replaced by '?'.</summary>
        public string Substitute(string text)
        {
            if (text == null)
                return null;
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (chars[i] != '\n' && !HasGlyph(chars[i]))
                    chars[i] = '?';
            return new string(chars);
        }
        public string C(string text) => Substitute(text);

        /// <summary>The characters the font can draw (always known for the fixed-metric font).</summary>
        public string GetCharacters(bool load) => Characters;
        public string a(bool load) => GetCharacters(load);

        public void SetScale(in Vector2 value) => scale = value;
        public void SetScale(float value, bool keepY)
        {
            scale.X = value;
            if (!keepY)
                scale.Y = value;
        }
        public void A(in Vector2 value) => SetScale(in value);
        public void a(in Vector2 value) => SetScale(in value);

        public void SetColour(in Engine.ColourRGBA value) => colour = value;
        public void SetColour(Engine.ColourRGB value, float alpha) => colour = new Engine.ColourRGBA(in value, alpha);
        public void SetColour(float r, float g, float b, float alpha) => colour = new Engine.ColourRGBA(r, g, b, alpha);
        public void A(in Engine.ColourRGBA value) => SetColour(in value);
        public void A(Engine.ColourRGB value, float alpha) => SetColour(value, alpha);
        public void A(float r, float g, float b, float alpha) => SetColour(r, g, b, alpha);

        /// <summary>Selects the face (0 regular, 1 bold) and whether text gets a shadow.</summary>
        public void SetFont(int face, bool shadow)
        {
            this.face = face;
            this.shadow = shadow;
        }
        public void a(int face, bool shadow) => SetFont(face, shadow);

        public void ResetFontSettings()
        {
            scale = Vector2.One;
            colour = new Engine.ColourRGBA(1f, 1f, 1f, 1f);
            face = 0;
            shadow = false;
        }
        public void I() => ResetFontSettings();

        /// <summary>Draws one line of text placed by palette and alignment; the fixed-metric font draws nothing.</summary>
        public void DrawSimpleText2D(float x, float y, Palette palette, Alignment alignment, TextLine text, bool localize)
        {
        }
        public void A(float x, float y, Palette palette, Alignment alignment, TextLine text, bool localize) => DrawSimpleText2D(x, y, palette, alignment, text, localize);
    }
}
