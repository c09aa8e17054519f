/*
 * Draws a single speech-bubble sprite from a texture sheet using its own SpriteBatch, and keeps a
 * list of phrases that follows the current language. Setting Kind, Level, Alpha or Direction
 * recomputes the source rectangle, size, anchor offset and color together. Callers therefore only
 * set properties, then call SetPosition before Draw. Initialize must succeed before Draw does
 * anything, and Release gives the texture back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StringResources;

namespace App.Packing
{
    using Layouts = global::Layouts;
    public class SpeechBubble
    {
        public const sbyte DefaultStyle = 5;
        public const sbyte MaxStyle = 8;
        public const float FadeStep = .1f;
        public const float FullAlpha = 1;
        private Layouts.DeviceProfile game;
        private Layouts.ActionCooldown loader;
        private Color color;
        /// <summary>
        /// Holds five entries, which are replaced by localized text when a table for them exists.
        /// An entry becomes null if its localized lookup returns nothing.
        /// </summary>
        public string[] Phrases;
        private sbyte kind;
        private sbyte level;
        private float alpha;
        private sbyte direction;
        private Engine.Size size;
        private SpriteBatch spriteBatch;
        private BlendState blendState;
        private Microsoft.Xna.Framework.Vector2 offset;
        private Microsoft.Xna.Framework.Rectangle sourceRect;
        private Microsoft.Xna.Framework.Rectangle destRect;
        /// <summary>
        /// Stores the language the phrases were last built for; LoadPhrases compares against it to
        /// skip rebuilding.
        /// </summary>
        private string phrasesLanguage;

        public sbyte Kind
        {
            get => kind; set
            {
                kind = value;
                UpdateLayout();
            }
        }
        public sbyte Level
        {
            get => level; set
            {
                level = value;
                UpdateLayout();
            }
        }
        public float Alpha
        {
            get => alpha; set
            {
                alpha = value;
                UpdateLayout();
            }
        }
        public sbyte Direction
        {
            get => direction; set
            {
                direction = value;
                UpdateLayout();
            }
        }
        public SpeechBubble(Layouts.DeviceProfile game)
        {
            this.game = game;
            LoadPhrases();
            // Language changes call OnLanguageChanged, which reloads the phrases.
            Layouts.Localization.A(new Layouts.Localization.SettingsChangedHandler(OnLanguageChanged));
            kind = 0;
            level = 0;
            alpha = FullAlpha;
            // UpdateLayout recomputes only the width and height; X and Y stay at 0 until
            // SetPosition is called.
            destRect = new Microsoft.Xna.Framework.Rectangle(0, 0, 10, 10);
            UpdateLayout();
        }
        private void OnLanguageChanged(string _)
        {
            LoadPhrases();
        }
        private void LoadPhrases()
        {
            if (CardUtil.A(phrasesLanguage, Layouts.Localization.I()))
                return;
            Phrases = new string[5] {
                StringTable.Fe(),
                StringTable.aUo(),
                StringTable.aUP(),
                StringTable.aUp(),
                StringTable.aUQ(),
            };
            // Localized names
            if (Layouts.Localization.C(StringTable.aUq()))
            {
                for (int i = 0; i < Phrases.Length; i++)
                {
                    Phrases[i] = Layouts.Localization.B(StringTable.aUq(), i)?.COL;
                }
            }
            phrasesLanguage = Layouts.Localization.I();
        }
        public bool Initialize()
        {
            if (loader == null)
                loader = new Layouts.ActionCooldown(game, null, false);
            // Loads the same way as BubbleRenderer.LoadTexture, but from this class's own
            // texturePath.
            if (!loader.A(texturePath, true, Layouts.ActionCooldown.SoundPriority.bCT))
            {
                loader = null;
                spriteBatch = null;
                return false;
            }
            try
            {
                spriteBatch = new SpriteBatch(game.GraphicsDevice);
            }
            catch (Exception exc)
            {
                Logger.A(exc, null);
                spriteBatch = null;
                // If SpriteBatch creation fails, this also releases the texture already loaded,
                // leaving the object as if it was never initialized.
                Release();
                return false;
            }
            blendState = game.Yo.A(App.Display.RenderStates.BlendPreset.ByN);
            UpdateLayout();
            return true; // success
        }
        public void Release()
        {
            if (loader != null)
            {
                loader.E();
                loader = null;
            }
            spriteBatch = null;
        }
        private void UpdateLayout()
        {
            // Kind 2, 3 and 4 select other cells of the sheet. Any other value, including the
            // default 0, uses the 95x127 cell at the origin.
            if (kind == 2)
            {
                sourceRect = new Microsoft.Xna.Framework.Rectangle(
                    0, 128, 95, 127);
            }
            else if (kind == 3)
            {
                sourceRect = new Microsoft.Xna.Framework.Rectangle(
                    128, 0, 127, 127);
            }
            else if (kind == 4)
            {
                sourceRect = new Microsoft.Xna.Framework.Rectangle(
                    128, 128, 127, 127);
            }
            else
            {
                sourceRect = new Microsoft.Xna.Framework.Rectangle(
                    0, 0, 95, 127);
            }
            // Each level adds 12 in both directions, so level 0 is 17x23 and level 2 is 41x47.
            size = new Engine.Size((17 + level * 12), (23 + level * 12));
            offset = new Microsoft.Xna.Framework.Vector2(12, 8);
            // The (12, 8) offset is scaled from sheet pixels to the drawn size. At level 0 with
            // the 95x127 cell, X is 12*17/95, about 2.15, and Y is 8*23/127, about 1.45, before
            // PixelMath.a.
            offset.X = PixelMath.a(offset.X * size.W / sourceRect.Width);
            offset.Y = PixelMath.a(offset.Y * size.H / sourceRect.Height);
            color = new Color(1, 1, 1, alpha);
            destRect.Width = (int)size.W;
            destRect.Height = (int)size.H;
            // Direction 1 negates the destination width and the X offset, so SetPosition shifts
            // the rectangle the other way along X.
            if (direction == 1)
            {
                destRect.Width = -destRect.Width;
                offset.X = -offset.X;
            }
        }
        internal void SetPosition(in Microsoft.Xna.Framework.Vector2 pos)
        {
            // pos is the anchor point, and subtracting the offset places that point at the
            // offset's spot inside the bubble.
            destRect.X = PixelMath.a(pos.X - offset.X);
            destRect.Y = PixelMath.a(pos.Y - offset.Y);
        }
        public void Draw()
        {
            if (spriteBatch == null || spriteBatch.IsDisposed)
                return;
            if (game.Yo == null)
                return;
            if (loader == null)
                return;
            // The value from game.Yo.aU() decides whether game.Yo.au() must be called once the
            // batch ends.
            bool usingClip = game.Yo.aU();
            spriteBatch.Begin(SpriteSortMode.Immediate, blendState, SamplerState.LinearWrap, DepthStencilState.None, RasterizerState.CullNone);
            spriteBatch.Draw(loader.a(), destRect, sourceRect, color);
            spriteBatch.End();
            if (usingClip)
                game.Yo.au();
        }
        private static readonly string texturePath = AppEnvironment.adZ + StringTable.aUR();
    }
}
