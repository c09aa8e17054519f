using System;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace App.Display
{
    /// <summary>
    /// The game's part of the renderer: sprites placed on the table (the table effects draw their
    /// bounds in table units around a world position, seen through the table camera View and
    /// Projection), and a clip rectangle for the score rows.
    /// </summary>
    public partial class aZ
    {
        /// <summary>Where sprites are placed on the table; null: they are drawn on the canvas.</summary>
        public Matrix? World;

        /// <summary>Sprites are drawn on the table, their bounds around position.</summary>
        public void SetWorldPosition(Vector3 position) => World = Matrix.CreateTranslation(position);
        public void B(Vector3 position) => SetWorldPosition(position);
        public void B(float x, float y, float z) => SetWorldPosition(new Vector3(x, y, z));

        /// <summary>Sprites are drawn on the table around position, turned by rotation (radians about X, Y and Z).</summary>
        public void SetWorldTransform(Vector3 position, Vector3 rotation)
        {
            World = Matrix.CreateRotationX(rotation.X) * Matrix.CreateRotationY(rotation.Y) * Matrix.CreateRotationZ(rotation.Z) * Matrix.CreateTranslation(position);
        }
        public void A(Vector3 position, Vector3 rotation) => SetWorldTransform(position, rotation);

        /// <summary>Sprites are drawn on the canvas again.</summary>
        public void EndWorld() => World = null;
        public void L() => EndWorld();

        /// <summary>
        /// Draws the part uv of texture over area (table units, in the World frame) as the table
        /// camera sees it: the outline's projected centre, width, height and turn, as cards are drawn.
        /// </summary>
        public void DrawWorldTexture(Texture2D texture, in Dimension area, in TexCoords uv, Color colour)
        {
            if (!active || texture == null || World == null)
                return;
            Matrix world = World.Value;
            Vector3 middle = new Vector3(area.X + area.W / 2f, area.Y + area.H / 2f, 0f);
            Vector2? centre = Project(null, Vector3.Transform(middle, world));
            Vector2? side = Project(null, Vector3.Transform(middle + new Vector3(area.W / 2f, 0f, 0f), world));
            Vector2? top = Project(null, Vector3.Transform(middle + new Vector3(0f, area.H / 2f, 0f), world));
            if (centre == null || side == null || top == null)
                return;
            SpriteEffects effects = (uv.TU1 > uv.TU2 ? SpriteEffects.FlipHorizontally : SpriteEffects.None) | (uv.TV1 > uv.TV2 ? SpriteEffects.FlipVertically : SpriteEffects.None);
            Rectangle source = new Rectangle((int)Math.Round(Math.Min(uv.TU1, uv.TU2) * texture.Width), (int)Math.Round(Math.Min(uv.TV1, uv.TV2) * texture.Height),
                Math.Max(1, (int)Math.Round(Math.Abs(uv.TU2 - uv.TU1) * texture.Width)), Math.Max(1, (int)Math.Round(Math.Abs(uv.TV2 - uv.TV1) * texture.Height)));
            Vector2 across = side.Value - centre.Value;
            Vector2 texels = new Vector2(source.Width, source.Height);
            float s = view.GetScale();
            Vector2 size = new Vector2(across.Length(), (top.Value - centre.Value).Length()) * 2f * s;
            batch.Draw(texture, centre.Value * s, source, colour, (float)Math.Atan2(across.Y, across.X), texels / 2f, size / texels, effects, 0f);
        }

        /// <summary>How drawing is limited to an area: not at all, or to the clip rectangle (SetClip).</summary>
        public enum cuc
        {
            None,
            Scissor,
            BZd = Scissor,
        }

        static readonly RasterizerState scissorState = new RasterizerState { CullMode = CullMode.None, ScissorTestEnable = true };
        cuc clipMode;
        Rectangle? clip;

        public void SetClipMode(cuc mode)
        {
            clipMode = mode;
            ApplyClip();
        }
        public void a(cuc mode) => SetClipMode(mode);

        /// <summary>With the Scissor mode, what follows is drawn only inside this area (canvas units).</summary>
        public void SetClip(float x, float y, float w, float h)
        {
            clip = ToPixels(new Dimension(x, y, w, h));
            ApplyClip();
        }
        public void a(float x, float y, float w, float h) => SetClip(x, y, w, h);

        /// <summary>Drawing is not limited any more.</summary>
        public void ClearClip()
        {
            clipMode = cuc.None;
            clip = null;
            ApplyClip();
        }
        public void n() => ClearClip();

        /// <summary>Draws what the batch holds so far, then opens it again with the clip as it is now.</summary>
        void ApplyClip()
        {
            if (!active)
                return;
            batch.End();
            bool scissor = clipMode == cuc.Scissor && clip.HasValue;
            if (scissor)
                device.ScissorRectangle = Rectangle.Intersect(clip.Value, device.Viewport.Bounds);
            batch.Begin(SpriteSortMode.Deferred, blend, SamplerState.LinearClamp, depth, scissor ? scissorState : RasterizerState.CullNone);
        }

        /// <summary>Begins the canvas (F is the name the score panels use).</summary>
        public bool F(bool clearDepth) => BeginCanvas(clearDepth);
    }
}
