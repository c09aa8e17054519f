using System;
using System.Globalization;
using Engine;
using Layouts;
using Microsoft.Xna.Framework.Graphics;

namespace App.Display
{
    /// <summary>
    /// The sheet of language flags: one cell per language, in Localization's order, in a grid of
    /// cells of a set pixel size (without one, one row per language across the whole image). Its
    /// screen is the options page (st).
    /// </summary>
    public class SpriteSheet
    {
        /// <summary>The options page's key.</summary>
        public static readonly ActionArgs st = new ActionArgs(typeof(SpriteSheet).FullName);

        readonly DeviceProfile device;
        readonly string path;
        readonly ActionCooldown image;
        bool logMissing = true;
        float cellWidth;
        float cellHeight;

        /// <param name="path">The image (null: the menu's misc image).</param>
        public SpriteSheet(DeviceProfile device, string path)
        {
            this.device = device;
            this.path = path ?? MainMenuScreen.MenuAssets.MiscImagePath;
            image = new ActionCooldown(device);
        }

        /// <summary>Sets whether a missing image is logged and the cell size in pixels (0: one row per language).</summary>
        public void Setup(bool logMissing, float cellWidth, float cellHeight)
        {
            this.logMissing = logMissing;
            this.cellWidth = cellWidth;
            this.cellHeight = cellHeight;
        }
        public void A(bool logMissing, float cellWidth, float cellHeight) => Setup(logMissing, cellWidth, cellHeight);

        public bool Load() => image.Load(path, logMissing, ActionCooldown.SoundPriority.Premultiplied);
        public bool a() => Load();
        public void Release() => image.Release();
        public void B() => Release();
        public ActionCooldown GetImage() => image;
        public ActionCooldown E() => image;

        /// <summary>The language code of the player's system.</summary>
        public string GetSystemLanguage() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        public string c() => GetSystemLanguage();

        /// <summary>The cell of the language with this code; -1 (logged with logMissing) when none.</summary>
        public static int IndexOf(string code, bool logMissing)
        {
            for (int i = 0; i < Localization.Count(); i++)
                if (App.Packing.CardUtil.A(Localization.GetCode(i), code))
                    return i;
            if (logMissing)
                App.Packing.Logger.Warn("no flag for " + code);
            return -1;
        }
        public static int A(string code, bool logMissing) => IndexOf(code, logMissing);

        /// <summary>The part of the image (0 to 1) that cell index covers; false when there is no such cell.</summary>
        public bool GetCell(int index, out TexCoords uv)
        {
            uv = default(TexCoords);
            Texture2D texture = image.GetTexture();
            int count = Localization.Count();
            if (index < 0 || texture == null || (count == 0 && cellHeight <= 0f))
                return false;
            float w = cellWidth > 0f ? cellWidth / texture.Width : 1f;
            float h = cellHeight > 0f ? cellHeight / texture.Height : 1f / count;
            int columns = Math.Max(1, (int)(1f / w));
            uv = new TexCoords(index % columns * w, index / columns * h, (index % columns + 1) * w, (index / columns + 1) * h);
            return true;
        }
        public bool A(int index, out TexCoords uv) => GetCell(index, out uv);

        /// <summary>The size of a cell fitted into box (keepAspect: its shape kept) and the scale used.</summary>
        public void FitCell(Size box, bool keepAspect, out Size size, out float scale)
        {
            Texture2D texture = image.GetTexture();
            int count = Math.Max(1, Localization.Count());
            float w = cellWidth > 0f ? cellWidth : texture?.Width ?? 1;
            float h = cellHeight > 0f ? cellHeight : (texture?.Height ?? count) / (float)count;
            float sx = box.W / w, sy = box.H / h;
            scale = Math.Min(sx, sy);
            size = keepAspect ? new Size(w * scale, h * scale) : box;
        }
        public void A(Size box, bool keepAspect, out Size size, out float scale) => FitCell(box, keepAspect, out size, out scale);

        /// <summary>Draws cell index over area.</summary>
        public void DrawCell(int index, Dimension area)
        {
            if (GetCell(index, out TexCoords uv))
                device.Yo?.DrawTexture(image.GetTexture(), in area, in uv, Microsoft.Xna.Framework.Color.White);
        }
        public void A(int index, Dimension area) => DrawCell(index, area);
    }
}
