using System;
using App.Packing;
using Engine;
using Layouts;
using ProtoBuf;

namespace App.Chat
{
    /// <summary>
    /// A player's avatar: its look (Mi), the colours worked out from it, whether it was edited
    /// since it was loaded (MI), and its picture, which the avatar editor turns left and right.
    /// The look travels as text (Look.Save) in the profile and to the online service.
    /// </summary>
    public class Presenter
    {
        /// <summary>
        /// The look: part choices (index into the part's set of pictures), colour choices (index
        /// into an X palette; mH is a hair colour's Id) and sliders (0 to 1, or 0 to 2 for the
        /// sizes). The ranges are those the avatar editor offers.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = true)]
        public class Look
        {
            // Colours: skin (mA into X.MX, ma light, mB saturation, mC/mD), eyes (mm into X.MY),
            // hair (mH an X.Mx id, mh light, mI saturation; brows mn/mO; beard mk/mL), clothes
            // (mw into X.My, mX light), and two free colours.
            public int mA, mm, mH, mw;
            public float ma = 0.5f, mB = 1f, mC, mD, mh = 0.5f, mI = 1f, mn = 0.5f, mO = 1f, mk = 0.5f, mL = 1f, mX = 0.5f;
            public ColourRGB mE = Colour.White, mF = Colour.White;
            // Parts: head mG (5), face mi (77), eyes mb/mc (5 each), ml (5), mN (8), mQ (3), mr (6),
            // beard mj (16), mK (13), mW (17), hair md (1 to 26), me (23); mJ the second variant.
            public int mG, mi, mb, mc, ml, mN, mQ, mr, mj, mK, mW, me, md = 1;
            public bool mJ;
            // Sizes and places of the parts, 1 the usual.
            public float Mz = 1f, mg = 1f, mf = 1f, mP = 1f, mp = 1f, mo = 1f, mq = 1f, mR = 1f, mS = 1f, ms = 1f, mT = 1f, mU = 1f, mu = 1f, mV = 1f, mv = 1f, mx = 1f;

            /// <summary>The look as text (protobuf, base 64). The argument is not used (every caller passes null).</summary>
            public string Save(int? unused = null)
            {
                return Convert.ToBase64String(CoreHelpers.ProtoSerialize(this));
            }
            public string A(int? unused) => Save(unused);

            /// <summary>Takes the look from text made by Save; false (and the look unchanged) when it doesn't read.</summary>
            public bool Load(string text)
            {
                if (CardUtil.IsNullOrEmpty(text))
                    return false;
                Look read;
                try { read = CoreHelpers.ProtoTryDeserialize<Look>(Convert.FromBase64String(text), out bool ok); if (!ok) return false; }
                catch (FormatException) { return false; }
                this.CopyMembersFrom(read);
                return true;
            }
            public bool A(string text) => Load(text);
        }

        private const float TurnStep = 30f, TurnSpeed = 180f;

        /// <summary>The parts of the look the worked-out colours come from.</summary>
        public enum Area { Skin, Hair, Clothes }

        public Look Content;
        public Look Mi => Content;
        /// <summary>Edited since it was loaded or saved.</summary>
        public bool MI;
        public ColourRGB Skin, Hair, Brows, Beard, Eyes, Clothes;

        private readonly DeviceProfile device;
        private readonly SpriteAtlas atlas;
        private readonly Random random = new Random();
        private string opened;
        private float angle, targetAngle;

        /// <summary>An avatar with look (null: the default look), drawn with the part pictures of atlas (may be null).</summary>
        public Presenter(DeviceProfile device, Look look, SpriteAtlas atlas)
        {
            this.device = device;
            this.atlas = atlas;
            Content = look ?? new Look();
            Refresh(null);
        }

        /// <summary>At start-up: the palettes must offer something to pick (a look's indexes point into them).</summary>
        public static void CheckPalettes()
        {
            Logger.Assert(X.MX.Length > 0 && X.Mx.Length > 0 && X.MY.Length > 0 && X.My.Length > 0, null);
        }
        public static void N() => CheckPalettes();

        /// <summary>The palette colour lit by light (0.5 as it is) and saturated by saturation (1 as it is).</summary>
        private static ColourRGB Tint(ColourRGB colour, float light, float saturation)
        {
            float grey = (colour.Red + colour.Green + colour.Blue) / 3f;
            float f = 0.5f + light;
            float Channel(float c) => Math.Clamp((grey + (c - grey) * saturation) * f, 0f, 1f);
            return new ColourRGB(Channel(colour.Red), Channel(colour.Green), Channel(colour.Blue));
        }

        private static T Pick<T>(T[] palette, int index) => palette[Math.Clamp(index, 0, palette.Length - 1)];

        /// <summary>
        /// Works the colours of one area out again from the look (after a choice there changed),
        /// or with null every colour (after the whole look changed).
        /// </summary>
        public void Refresh(Area? area)
        {
            if (area == null || area == Area.Skin)
                Skin = Tint(Pick(X.MX, Mi.mA), Mi.ma, Mi.mB);
            if (area == null || area == Area.Hair)
            {
                ColourRGB hair = X.Mx[Math.Max(0, Array.FindIndex(X.Mx, h => h.Id == Mi.mH))].Colour;
                Hair = Tint(hair, Mi.mh, Mi.mI);
                Brows = Tint(hair, Mi.mn, Mi.mO);
                Beard = Tint(hair, Mi.mk, Mi.mL);
            }
            if (area == null || area == Area.Clothes)
                Clothes = Tint(Pick(X.My, Mi.mw), Mi.mX, 1f);
            Eyes = Pick(X.MY, Mi.mm);
        }
        public void L() => Refresh(Area.Skin);
        public void l() => Refresh(Area.Hair);
        public void M() => Refresh(Area.Clothes);
        public void k() => Refresh(null);

        /// <summary>Marks the look as edited (or not); the eye colour follows the look at once.</summary>
        public void SetModified(bool modified)
        {
            MI = modified;
            Eyes = Pick(X.MY, Mi.mm);
        }
        public void A(bool modified) => SetModified(modified);

        /// <summary>The editor opens on this look: Reload goes back to it; it faces front, not yet edited.</summary>
        public void BeginEdit()
        {
            opened = Mi.Save();
            MI = false;
            angle = targetAngle = 0f;
            Refresh(null);
        }
        public void I() => BeginEdit();

        /// <summary>Back to the look the editor opened on.</summary>
        public void Reload()
        {
            Mi.Load(opened);
            MI = false;
            Refresh(null);
        }
        public void j() => Reload();

        /// <summary>A random look (every choice within its range).</summary>
        public void Randomize()
        {
            float Unit() => random.NextSingle();
            float Size() => random.NextSingle() * 2f;
            ColourRGB Any() => new ColourRGB(Unit(), Unit(), Unit());
            Look look = new Look
            {
                mA = random.Next(X.MX.Length), mm = random.Next(X.MY.Length), mH = X.Mx[random.Next(X.Mx.Length)].Id, mw = random.Next(X.My.Length),
                ma = Unit(), mB = Unit(), mC = Unit(), mD = Unit(), mh = Unit(), mI = Unit(), mn = Unit(), mO = Unit(), mk = Unit(), mL = Unit(), mX = Unit(), mE = Any(), mF = Any(),
                mG = random.Next(5), mi = random.Next(77), mb = random.Next(5), mc = random.Next(5), ml = random.Next(5), mN = random.Next(8), mQ = random.Next(3),
                mr = random.Next(6), mj = random.Next(16), mK = random.Next(13), mW = random.Next(17), me = random.Next(23), md = 1 + random.Next(26), mJ = random.Next(2) == 1,
                Mz = Size(), mg = Size(), mf = Size(), mP = Size(), mp = Size(), mo = Size(), mq = Size(), mR = Size(), mS = Size(), ms = Size(), mT = Size(), mU = Size(), mu = Size(), mV = Size(), mv = Size(), mx = Size(),
            };
            Mi.CopyMembersFrom(look);
            MI = true;
            Refresh(null);
        }
        public void i() => Randomize();

        /// <summary>Turns the picture a step to the left (Update turns it there).</summary>
        public void TurnLeft() => targetAngle -= TurnStep;
        public void A() => TurnLeft();
        public void TurnRight() => targetAngle += TurnStep;
        public void a() => TurnRight();

        /// <summary>Once a frame while shown: the picture turns towards where it was turned to.</summary>
        public void Update()
        {
            float step = TurnSpeed * (device?.Yv ?? 0f);
            angle = Math.Abs(targetAngle - angle) <= step ? targetAngle : angle + Math.Sign(targetAngle - angle) * step;
        }
        public void K() => Update();
        public void Control() => Update();

        /// <summary>Which way a seated avatar looks: toward the next seat or the previous one.</summary>
        public enum cmp { TowardNext, TowardPrevious, BjY = TowardNext, Bjy = TowardPrevious }
        public void SetFacing(cmp facing) => targetAngle = facing == cmp.TowardNext ? TurnStep : -TurnStep;
        public void A(cmp facing) => SetFacing(facing);

        /// <summary>The size the avatar is drawn at, 1 being its plain size.</summary>
        public float Scale = 1f;
        public void SetScale(float scale) => Scale = scale;
        public void B(float scale) => SetScale(scale);

        /// <summary>The picture stops turning and faces front.</summary>
        public void Stop() => angle = targetAngle = 0f;

        /// <summary>
        /// Draws the avatar over area (canvas units; the renderer's batch must be open): the body in
        /// the clothes colour, the head in the skin colour with hair, eyes, brows, a beard (beard
        /// choice above 0) and (unless compact) the face and hair pictures of the atlas. compact adds
        /// a backdrop (a thumbnail in a list); turning narrows the head as it is turned; portrait
        /// shows the head larger, over the body.
        /// </summary>
        public void Draw(in Dimension area, bool compact, bool withBody, bool turning, bool portrait)
        {
            App.Display.aZ renderer = device?.Yo;
            if (renderer == null)
                return;
            if (compact)
                renderer.DrawRectangle(in area, ColourConverter.ToXna(Colour.Gray4));
            float turn = turning ? (float)Math.Cos(angle * Math.PI / 180.0) : 1f;
            float size = (portrait ? 0.8f : 0.5f) * Scale;
            float width = area.W * size * Math.Max(0.3f, Math.Abs(turn)) * Mi.Mz;
            float centre = area.X + area.W / 2f;
            if (withBody)
                renderer.DrawRectangle(new Dimension(centre - area.W * 0.35f, area.Y + area.H * 0.65f, area.W * 0.7f, area.H * 0.35f), ColourConverter.ToXna(Clothes));
            Dimension face = new Dimension(centre - width / 2f, area.Y + area.H * 0.15f, width, area.H * size);
            renderer.DrawRectangle(in face, ColourConverter.ToXna(Skin));
            renderer.DrawRectangle(new Dimension(face.X, face.Y - area.H * 0.05f, face.W, face.H * 0.25f), ColourConverter.ToXna(Hair));
            if (turn > 0f)
            {
                float eye = face.W * 0.12f;
                renderer.DrawRectangle(new Dimension(face.X + face.W * 0.25f, face.Y + face.H * 0.4f, eye, eye), ColourConverter.ToXna(Eyes));
                renderer.DrawRectangle(new Dimension(face.X + face.W * 0.63f, face.Y + face.H * 0.4f, eye, eye), ColourConverter.ToXna(Eyes));
                renderer.DrawRectangle(new Dimension(face.X + face.W * 0.2f, face.Y + face.H * 0.33f, face.W * 0.6f, eye * 0.4f), ColourConverter.ToXna(Brows));
                if (Mi.mj > 0)
                    renderer.DrawRectangle(new Dimension(face.X, face.Y + face.H * 0.7f, face.W, face.H * 0.3f), ColourConverter.ToXna(Beard));
                if (!compact)
                    atlas?.DrawCounter(Mi.mi + 1, face);
            }
            if (!compact)
                atlas?.DrawTile(Mi.md, true, false, new Dimension(face.X, face.Y - area.H * 0.1f, face.W, face.H * 0.5f));
        }
        public void A(in Dimension area, bool compact, bool withBody, bool turning, bool portrait) => Draw(in area, compact, withBody, turning, portrait);
        public void SetDimension(in Dimension area, bool compact, bool withBody, bool turning, bool portrait) => Draw(in area, compact, withBody, turning, portrait);
    }
}
