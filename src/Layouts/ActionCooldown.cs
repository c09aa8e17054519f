using System;
using System.IO;
using App.Packing;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Layouts
{
    /// <summary>
    /// A texture with the part of it to draw (region), where to draw it (bounds, canvas units)
    /// and a tint; it draws through the device's renderer. A file that is missing loads as a
    /// blank 1x1 texture, so the art's absence leaves the layout working.
    /// </summary>
    public class ActionCooldown
    {
        /// <summary>How the pixels are prepared on loading.</summary>
        public enum SoundPriority
        {
            /// <summary>As stored.</summary>
            Default,
            /// <summary>Colours multiplied by alpha, as AlphaBlend drawing wants them.</summary>
            Premultiplied,
            /// <summary>Fully transparent pixels made black.</summary>
            ZeroTransparent,
            bCT = Premultiplied,
            bCt = ZeroTransparent,
            bCw = Default,
            bCS = Default,
            bCs = Default,
        }

        /// <summary>The kind of an image file, by its extension.</summary>
        public enum SoundFlag
        {
            Unknown,
            Png,
            Jpeg,
            Bmp,
            Gif,
            bCy = Unknown,
            bcA = Jpeg,
            bCZ = Bmp,
        }

        /// <summary>Where a glyph image sits in the control that shows it.</summary>
        public struct GlyphAnchor
        {
            public float X;
            public float Y;
            public float Spacing;
            public float Angle;
            public bool KeepAspect;

            public GlyphAnchor(float x, float y, float spacing, float angle, bool keepAspect)
            {
                X = x;
                Y = y;
                Spacing = spacing;
                Angle = angle;
                KeepAspect = keepAspect;
            }
        }

        readonly DeviceProfile device;
        Texture2D texture;
        bool owned;
        TexCoords region = new TexCoords(0f, 0f, 1f, 1f);
        Dimension bounds;
        Color colour = Color.White;

        /// <summary>A wrapper for device, optionally of a texture already made (owned: released with it).</summary>
        public ActionCooldown(DeviceProfile device, Texture2D texture = null, bool owned = false)
        {
            this.device = device;
            this.texture = texture;
            this.owned = owned;
        }

        /// <summary>
        /// Loads the image file at path (relative paths from the program's folder). A missing
        /// file gives a blank texture (logged with logMissing); false when there is no graphics
        /// device or the file can't be read.
        /// </summary>
        public bool Load(string path, bool logMissing, SoundPriority processing)
        {
            Release();
            GraphicsDevice graphics = device?.GraphicsDevice;
            if (graphics == null || path == null)
            {
                Logger.Error("no graphics device for " + path);
                return false;
            }
            string file = Path.Combine(AppContext.BaseDirectory, path);
            if (!File.Exists(file))
            {
                if (logMissing)
                    Logger.Warn("missing texture, blank used: " + path);
                int w = 1, h = 1;
                CreateBlank(ref w, ref h, false, Color.White);
                return true;
            }
            try
            {
                Action<byte[]> processor = processing == SoundPriority.Premultiplied ? DefaultColorProcessors.PremultiplyAlpha : processing == SoundPriority.ZeroTransparent ? DefaultColorProcessors.ZeroTransparentPixels : null;
                texture = Texture2D.FromFile(graphics, file, processor);
                owned = true;
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, path);
                return false;
            }
        }
        public bool A(string path, bool logMissing, SoundPriority processing) => Load(path, logMissing, processing);

        /// <summary>The kind of the image file at path; unknown extensions give fallback.</summary>
        public static SoundFlag GetFileKind(string path, SoundFlag fallback)
        {
            switch (Path.GetExtension(path ?? string.Empty).ToLowerInvariant())
            {
                case ".png": return SoundFlag.Png;
                case ".jpg": case ".jpeg": return SoundFlag.Jpeg;
                case ".bmp": return SoundFlag.Bmp;
                case ".gif": return SoundFlag.Gif;
                default: return fallback;
            }
        }
        public static SoundFlag A(string path, SoundFlag fallback) => GetFileKind(path, fallback);

        /// <summary>
        /// Makes a texture of one colour, width x height (each rounded up to a power of two with
        /// powerOfTwo; the sizes used are written back).
        /// </summary>
        public void CreateBlank(ref int width, ref int height, bool powerOfTwo, Color fill)
        {
            Release();
            if (powerOfTwo)
            {
                width = (int)Math.Pow(2, Math.Ceiling(Math.Log2(Math.Max(1, width))));
                height = (int)Math.Pow(2, Math.Ceiling(Math.Log2(Math.Max(1, height))));
            }
            texture = new Texture2D(device.GraphicsDevice, width, height);
            Color[] pixels = new Color[width * height];
            Array.Fill(pixels, fill);
            texture.SetData(pixels);
            owned = true;
        }

        public void Release()
        {
            if (owned)
                texture?.Dispose();
            texture = null;
            owned = false;
        }
        public void E() => Release();

        public bool IsReady() => texture != null;
        public bool G() => IsReady();
        public Texture2D GetTexture() => texture;
        public Texture2D a() => GetTexture();

        /// <summary>The part to draw: 0 to 1 across the texture, or pixels with inPixels.</summary>
        public void SetRegion(in TexCoords uv, bool inPixels)
        {
            region = uv;
            if (inPixels && texture != null)
                region = new TexCoords(uv.TU1 / texture.Width, uv.TV1 / texture.Height, uv.TU2 / texture.Width, uv.TV2 / texture.Height);
        }
        public void A(in TexCoords uv, bool inPixels) => SetRegion(in uv, inPixels);
        public void SetRefTexTiles(in TexCoords uv, bool inPixels) => SetRegion(in uv, inPixels);

        public void SetBounds(in Dimension area) => bounds = area;
        public void SetBounds(float x, float y, float w, float h) => bounds = new Dimension(x, y, w, h);
        public void B(in Dimension area) => SetBounds(in area);
        public void SetArea(in Dimension area) => SetBounds(in area);
        public void B(float x, float y, float w, float h) => SetBounds(x, y, w, h);
        public void a(float x, float y, float w, float h) => SetBounds(x, y, w, h);
        /// <summary>Draws over the whole canvas.</summary>
        public void FillScreen() => SetBounds(device.GetScreenArea());
        public void g() => FillScreen();

        public void SetColour(float r, float g, float b, float alpha) => colour = new Color(r, g, b, alpha);
        public void A(float r, float g, float b, float alpha) => SetColour(r, g, b, alpha);

        /// <summary>Back to the whole texture in plain white.</summary>
        public void ResetSettings()
        {
            region = new TexCoords(0f, 0f, 1f, 1f);
            colour = Color.White;
        }
        public void I() => ResetSettings();

        /// <summary>Draws the region over the bounds with the tint.</summary>
        public void Draw() => device?.Yo?.DrawTexture(texture, in bounds, in region, colour);
        public void H() => Draw();
        /// <summary>Draws the region over the bounds in the colour given.</summary>
        public void Draw(ColourRGB tint) => device?.Yo?.DrawTexture(texture, in bounds, in region, ColourConverter.ToXna(in tint));
        /// <summary>Sets the region and draws it.</summary>
        public void DrawRegion(in TexCoords uv, bool inPixels)
        {
            SetRegion(in uv, inPixels);
            Draw();
        }
        public void B(in TexCoords uv, bool inPixels) => DrawRegion(in uv, inPixels);
    }
}
