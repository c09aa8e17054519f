/*
 * Loads one shared bubble texture through an ActionCooldown loader and serves 22 precomputed
 * texture-coordinate rectangles from it. A caller can draw one of these rectangles into a given
 * area, or apply one to a CardGame.TextBox. The constructor builds the coordinate table.
 * LoadTexture must succeed before Draw or PlaceBubble have a loader to work with, and Unload
 * releases it. PlaceBubble positions the text box according to a BubbleSlot, and a None slot falls
 * through to Finish.
 */
using App.Display;
using StringResources;

namespace App.Packing
{
    using Layouts = global::Layouts;
    public class BubbleRenderer
    {
        /// <summary>
        /// Slots choose the anchor passed to textBox.A in PlaceBubble. Left, Center and Right use x
        /// 6, 56 and 94, and the Outside variants move to -6 or 106. Raised variants replace the
        /// fixed 50 with a value that depends on textBox.aE().
        /// </summary>
        public enum BubbleSlot
        {
            None = 0,
            Left = 1,
            Right = 2,
            Center = 3,
            LeftRaised = 4,
            RightRaised = 5,
            CenterRaised = 6,
            LeftOutside = 7,
            RightOutside = 8,
            LeftOutsideRaised = 9
        }
        private static readonly string texturePath = AppEnvironment.adZ + StringTable.aUO();
        private Layouts.DeviceProfile game;
        /// <summary>
        /// This is null until LoadTexture succeeds, and null again after a failed load or Unload.
        /// In that state Draw returns early and PlaceBubble passes the null value to the text box.
        /// </summary>
        private Layouts.ActionCooldown loader;
        private Engine.TexCoords[] texCoords;
        public BubbleRenderer(Layouts.DeviceProfile game)
        {
            this.game = game;
            BuildTexCoords();
        }
        private void BuildTexCoords()
        {
            // The sheet is cut into a 4x4 grid of quarter-size cells, so each rectangle below
            // spans .25 in U and V; slots 0 and 1 keep their default value.
            texCoords = new Engine.TexCoords[22];
            texCoords[2] = new Engine.TexCoords(0, 0, .25f, .25f);
            texCoords[3] = new Engine.TexCoords(.25f, 0, .5f, .25f);
            texCoords[4] = new Engine.TexCoords(.5f, 0, .75f, .25f);
            texCoords[5] = new Engine.TexCoords(.75f, 0, 1, .25f);
            texCoords[6] = new Engine.TexCoords(0, .25f, .25f, .5f);
            texCoords[8] = new Engine.TexCoords(.25f, .25f, .5f, .5f);
            texCoords[7] = new Engine.TexCoords(.5f, .25f, .75f, .5f);
            texCoords[9] = new Engine.TexCoords(.75f, .25f, 1, .5f);
            texCoords[20] = new Engine.TexCoords(0, .5f, .25f, .75f);
            texCoords[21] = new Engine.TexCoords(.25f, .5f, .5f, .75f);
            texCoords[18] = new Engine.TexCoords(.5f, .5f, .75f, .75f);
            texCoords[19] = new Engine.TexCoords(.75f, .5f, 1, .75f);
            texCoords[10] = new Engine.TexCoords(0, .75f, .25f, 1);
            texCoords[11] = new Engine.TexCoords(.25f, .75f, .5f, 1);
            texCoords[12] = new Engine.TexCoords(.5f, .75f, .75f, 1);
            texCoords[13] = new Engine.TexCoords(.75f, .75f, 1, 1);
            // Entries 14 and 15 reuse cell 18's rectangle, and 16 and 17 reuse cell 19's. They are
            // separate entries filled before the loop, so each copy is inset once like the rest.
            texCoords[14] = new Engine.TexCoords(in texCoords[18]);
            texCoords[15] = new Engine.TexCoords(in texCoords[18]);
            texCoords[16] = new Engine.TexCoords(in texCoords[19]);
            texCoords[17] = new Engine.TexCoords(in texCoords[19]);
            // Strange out of bounds texture fix
            for (int i = 0; i < texCoords.Length; i++)
            {
                // Each edge moves inward by .03, so cell 2 ends up as (.03, .03, .22, .22).
                texCoords[i].TU1 += .03f;
                texCoords[i].TV1 += .03f;
                texCoords[i].TU2 -= .03f;
                texCoords[i].TV2 -= .03f;
            }
        }
        public bool LoadTexture()
        {
            if (loader == null)
                loader = new Layouts.ActionCooldown(game, null, false);
            // On failure the loader is dropped, so a later call starts over with a fresh
            // ActionCooldown.
            if (!loader.A(texturePath, true, Layouts.ActionCooldown.SoundPriority.bCT))
            {
                loader = null;
                return false;
            }
            return true; // success
        }
        public void Unload()
        {
            if (loader != null)
            {
                loader.E();
                loader = null;
            }
        }
        public Layouts.ActionCooldown GetLoader()
        {
            return loader;
        }
        public Engine.TexCoords GetTexCoords(bh.TexCoordId id)
        {
            if (texCoords == null)
            {
                Logger.R(null);
                return new Engine.TexCoords();
            }
            // The id's integer value indexes the 22-entry table directly.
            return texCoords[(int)id];
        }
        public void Draw(bh.TexCoordId id, in Engine.Dimension area)
        {
            if (texCoords == null)
            {
                Logger.R(null);
                return;
            }
            if (game.Yo == null)
                return;
            if (loader == null)
                return;
            // Each draw sets the coordinates, then the destination area, then calls H(), in that
            // order.
            loader.A(in texCoords[(int)id], false);
            loader.B(in area);
            loader.H();
        }
        public void PlaceBubble(CardGame.TextBox textBox, bh.TexCoordId texCoordId, BubbleSlot slot, float alpha)
        {
            if (textBox == null)
            {
                Logger.K(null);
                return;
            }
            if (slot == BubbleSlot.None)
            {
                Finish(textBox);
                return;
            }
            // The text box receives the loader, which is null if LoadTexture has not succeeded,
            // and then the coordinates for texCoordId.
            textBox.A(loader, (sbyte)0);
            var temp = GetTexCoords(texCoordId);
            textBox.A(in temp);
            float def = 24;
            Font.Alignment align = Font.Alignment.Byi;
            // Raised slots depend on this test. With aE() of 60, LeftRaised becomes textBox.A(6,
            // 0, ...) with ByI alignment; with 40 it becomes textBox.A(6, 24, ...) with Byi.
            if (textBox.aE() > 50)
            {
                def = 0;
                align = Font.Alignment.ByI;
            }
            // The third argument scales 17 by game.YO.aCN, while the fourth argument stays an
            // unscaled 17.
            float size = 17 * game.YO.aCN;
            switch (slot)
            {
                case BubbleSlot.Left:
                    textBox.A(6, 50, size, 17, Font.Alignment.Byi);
                    break;
                case BubbleSlot.Right:
                    textBox.A(94, 50, size, 17, Font.Alignment.Byi);
                    break;
                case BubbleSlot.Center:
                    textBox.A(56, 50, size, 17, Font.Alignment.Byi);
                    break;
                case BubbleSlot.LeftRaised:
                    textBox.A(6, def, size, 17, align);
                    break;
                case BubbleSlot.RightRaised:
                    textBox.A(94, def, size, 17, align);
                    break;
                case BubbleSlot.CenterRaised:
                    textBox.A(56, def, size, 17, align);
                    break;
                case BubbleSlot.LeftOutside:
                    textBox.A(-6, 50, size, 17, Font.Alignment.Byi);
                    break;
                case BubbleSlot.RightOutside:
                    textBox.A(106, 50, size, 17, Font.Alignment.Byi);
                    break;
                case BubbleSlot.LeftOutsideRaised:
                    textBox.A(-6, def, size, 17, align);
                    break;
                default:
                    // An unknown slot value only logs and skips placement, but the alpha below is
                    // still applied.
                    Logger.h(StringTable.GetString260() + slot.ToString());
                    break;
            }
            textBox.T(alpha);
        }
        public void Finish(CardGame.TextBox textBox)
        {
            if (textBox == null)
            {
                Logger.K(null);
                return;
            }
            textBox.CN();
        }
    }
}
