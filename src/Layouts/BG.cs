using App.Display;
using App.Packing;
using Engine;
using Microsoft.Xna.Framework;

namespace Layouts
{
    /// <summary>
    /// A short message over the game (a toast): shown for some seconds and fading out over the
    /// last half second, on a dark box at the top, centre or bottom of the canvas. The host draws
    /// the current one over every frame (DeviceProfile.ShowToast).
    /// </summary>
    public class BG
    {
        public enum cwb { Top, Centre, Bottom, bCi = Top, bCh = Centre }

        public readonly string Text;
        public readonly cwb Position;
        public readonly float Scale;
        public readonly double End;

        /// <param name="now">The host's clock (DeviceProfile.TotalSeconds).</param>
        public BG(string text, double seconds, cwb position, float scale, double now)
        {
            Text = text;
            Position = position;
            Scale = scale;
            End = now + seconds;
        }

        public bool IsOver(double now) => now >= End;

        public void Draw(DeviceProfile device)
        {
            float alpha = (float)System.Math.Clamp((End - device.TotalSeconds) / 0.5, 0.0, 1.0);
            Dimension screen = device.GetScreenArea();
            Font font = device.YN;
            font.SetScale(Scale, false);
            font.SetColour(1f, 1f, 1f, alpha);
            float w = font.MeasureString(Text, true, true) + 20f, h = font.GetLineHeight() + 10f;
            float y = Position == cwb.Top ? 20f : Position == cwb.Bottom ? screen.H - 20f - h : (screen.H - h) / 2f;
            Dimension box = new Dimension(screen.COE - w / 2f, y, w, h);
            device.Yo?.DrawRectangle(in box, new Color(0f, 0f, 0f, 0.7f) * alpha);
            font.DrawSimpleText2D(box.COE, box.Y + 5f, Font.Palette.Center, Font.Alignment.Top, new TextLine(Text), false);
            font.ResetFontSettings();
        }
    }
}
