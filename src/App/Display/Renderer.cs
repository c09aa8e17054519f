using System;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace App.Display
{
    public static class RenderStates
    {
        public enum BlendPreset { AlphaBlend, Additive, Opaque, NonPremultiplied, ByN = AlphaBlend }
    }

    /// <summary>
    /// The renderer (DeviceProfile.Yo): one SpriteBatch that the host opens around each frame's
    /// drawing, and plain texture and rectangle drawing on it in canvas units.
    /// </summary>
    public partial class aZ : IDisposable
    {
        readonly GraphicsDevice device;
        readonly RuleSet view;
        readonly SpriteBatch batch;
        readonly Texture2D white;
        BlendState blend = BlendState.AlphaBlend;
        DepthStencilState depth = DepthStencilState.None, savedDepth = DepthStencilState.None;
        bool active, canvasOpen;

        public aZ(GraphicsDevice device, RuleSet view)
        {
            this.device = device;
            this.view = view;
            batch = new SpriteBatch(device);
            white = new Texture2D(device, 1, 1);
            white.SetData(new[] { Color.White });
        }

        public BlendState GetBlendState(RenderStates.BlendPreset preset)
        {
            switch (preset)
            {
                case RenderStates.BlendPreset.Additive: return BlendState.Additive;
                case RenderStates.BlendPreset.Opaque: return BlendState.Opaque;
                case RenderStates.BlendPreset.NonPremultiplied: return BlendState.NonPremultiplied;
                default: return BlendState.AlphaBlend;
            }
        }
        public BlendState A(RenderStates.BlendPreset preset) => GetBlendState(preset);

        public bool IsDrawing => active;

        public void Begin(BlendState blendState = null)
        {
            blend = blendState ?? BlendState.AlphaBlend;
            batch.Begin(SpriteSortMode.Deferred, blend, SamplerState.LinearClamp, depth, RasterizerState.CullNone);
            active = true;
        }
        public void End()
        {
            if (!active)
                return;
            batch.End();
            active = false;
        }
        /// <summary>Ends the open batch so that other drawing can go first; true when one was open.</summary>
        public bool Suspend()
        {
            bool wasActive = active;
            End();
            return wasActive;
        }
        public bool aU() => Suspend();
        /// <summary>Opens the batch again after Suspend, with the same blending.</summary>
        public void Resume() => Begin(blend);
        public void au() => Resume();

        /// <summary>
        /// Opens the batch for drawing outside the frame's own (clearDepth also clears the depth
        /// buffer); true when it was not open, and then EndCanvas closes it again.
        /// </summary>
        public bool BeginCanvas(bool clearDepth)
        {
            if (clearDepth)
                device.Clear(ClearOptions.DepthBuffer, Color.Black, 1f, 0);
            if (active)
                return false;
            Begin(blend);
            canvasOpen = true;
            return true;
        }
        public bool f(bool clearDepth) => BeginCanvas(clearDepth);
        /// <summary>Draws what the open batch holds so far, so that what follows lands on top of it.</summary>
        public void Flush()
        {
            if (Suspend())
                Resume();
        }
        public void k() => Flush();
        /// <summary>Closes the batch that BeginCanvas opened; the frame's own batch stays open.</summary>
        public void EndCanvas()
        {
            if (!canvasOpen)
                return;
            canvasOpen = false;
            End();
        }
        public void aL() => EndCanvas();

        /// <summary>Draws what follows with depth testing and writing as given, until RestoreDepth; false when no batch is open.</summary>
        public bool SetDepth(bool test, bool write)
        {
            savedDepth = depth;
            ChangeDepth(test ? (write ? DepthStencilState.Default : DepthStencilState.DepthRead) : DepthStencilState.None);
            return active;
        }
        public bool A(bool test, bool write) => SetDepth(test, write);
        public void RestoreDepth() => ChangeDepth(savedDepth);
        public void p() => RestoreDepth();
        void ChangeDepth(DepthStencilState state)
        {
            if (state == depth)
                return;
            bool wasActive = Suspend();
            depth = state;
            if (wasActive)
                Resume();
        }

        /// <summary>Clears the window to black (what shows when there is no background).</summary>
        public void Clear() => device.Clear(Color.Black);
        public void H() => Clear();

        /// <summary>A canvas-unit area in window pixels.</summary>
        public Rectangle ToPixels(in Dimension area)
        {
            float s = view.GetScale();
            return new Rectangle((int)Math.Round(area.X * s), (int)Math.Round(area.Y * s), (int)Math.Round(area.W * s), (int)Math.Round(area.H * s));
        }

        /// <summary>
        /// Draws the part uv of texture (0 to 1 on each axis; a reversed pair mirrors that axis)
        /// over area.
        /// </summary>
        public void DrawTexture(Texture2D texture, in Dimension area, in TexCoords uv, Color colour)
        {
            if (!active || texture == null)
                return;
            SpriteEffects effects = (uv.TU1 > uv.TU2 ? SpriteEffects.FlipHorizontally : SpriteEffects.None) | (uv.TV1 > uv.TV2 ? SpriteEffects.FlipVertically : SpriteEffects.None);
            Rectangle source = new Rectangle((int)Math.Round(Math.Min(uv.TU1, uv.TU2) * texture.Width), (int)Math.Round(Math.Min(uv.TV1, uv.TV2) * texture.Height),
                (int)Math.Round(Math.Abs(uv.TU2 - uv.TU1) * texture.Width), (int)Math.Round(Math.Abs(uv.TV2 - uv.TV1) * texture.Height));
            batch.Draw(texture, ToPixels(in area), source, colour, 0f, Vector2.Zero, effects, 0f);
        }

        public void DrawRectangle(in Dimension area, Color colour)
        {
            if (active)
                batch.Draw(white, ToPixels(in area), colour);
        }

        /// <summary>The camera of the table's 3D drawing (the card view sets it each frame).</summary>
        public Matrix View = Matrix.Identity, Projection = Matrix.Identity;
        /// <summary>The whole back buffer as a viewport (pixels).</summary>
        public Viewport GetViewport() => device.Viewport;

        /// <summary>A table point seen by the camera through area (pixels; null: the back buffer), in canvas units; null behind the camera.</summary>
        public Vector2? Project(in Viewport? area, Vector3 world)
        {
            Viewport vp = area ?? device.Viewport;
            Vector4 clip = Vector4.Transform(new Vector4(world, 1f), View * Projection);
            if (clip.W <= 0f)
                return null;
            Vector2 pixel = new Vector2(vp.X + (clip.X / clip.W + 1f) * 0.5f * vp.Width, vp.Y + (1f - clip.Y / clip.W) * 0.5f * vp.Height);
            return pixel / view.GetScale();
        }

        /// <summary>Where the camera's ray through pixel (window pixels, in area; null: the back buffer) meets the plane Z = z; false when it runs parallel to it.</summary>
        public bool Unproject(in Viewport? area, in Vector2 pixel, float z, ref Vector3 world)
        {
            Viewport vp = area ?? device.Viewport;
            Vector3 near = vp.Unproject(new Vector3(pixel, 0f), Projection, View, Matrix.Identity);
            Vector3 ray = vp.Unproject(new Vector3(pixel, 1f), Projection, View, Matrix.Identity) - near;
            if (vp.Width <= 0 || vp.Height <= 0 || Math.Abs(ray.Z) < 1e-6f)
                return false;
            world = near + ray * ((z - near.Z) / ray.Z);
            return true;
        }
        public bool A(in Viewport? area, in Vector2 pixel, float z, ref Vector3 world) => Unproject(in area, in pixel, z, ref world);

        /// <summary>Draws texture stretched to size (canvas units) around centre, turned by rotation radians.</summary>
        public void DrawTexture(Texture2D texture, Vector2 centre, Vector2 size, float rotation, Color colour)
        {
            if (!active || texture == null)
                return;
            Vector2 texels = new Vector2(texture.Width, texture.Height);
            float s = view.GetScale();
            batch.Draw(texture, centre * s, null, colour, rotation, texels / 2f, size * s / texels, SpriteEffects.None, 0f);
        }

        public void Dispose()
        {
            batch.Dispose();
            white.Dispose();
        }
    }
}
