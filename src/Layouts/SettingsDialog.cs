using System;
using App.Packing;
using Engine;
using Microsoft.Xna.Framework;

namespace Layouts
{
    /// <summary>
    /// The game's system messages: a message shown without a window (ShowMessage), a message
    /// shown over the game until a key or click closes it (the dialog the host draws as Yt), and
    /// leaving the game with an exit code.
    /// </summary>
    public class SettingsDialog
    {
        public enum MessageKind { Information, Warning, Error }
        public delegate void cwa();

        public readonly MessageKind Kind;
        public readonly string Title;
        public readonly string Text;
        readonly DeviceProfile device;
        readonly cwa closed;

        SettingsDialog(DeviceProfile device, MessageKind kind, string title, string text, cwa closed)
        {
            this.device = device;
            Kind = kind;
            Title = title;
            Text = text;
            this.closed = closed;
        }

        /// <summary>Writes a message to the error stream, for when there is no window to show it in.</summary>
        public static void ShowMessage(MessageKind kind, string title, string text)
        {
            Console.Error.WriteLine(kind + ": " + title + Environment.NewLine + text);
        }

        /// <summary>Shows a message over the game; closed runs when a key or click dismisses it.</summary>
        public static void Show(DeviceProfile device, MessageKind kind, string title, string text, cwa closed)
        {
            Logger.Info(kind + ": " + title + " " + text);
            device.Yt = new SettingsDialog(device, kind, title, text, closed);
        }
        public static void A(DeviceProfile device, MessageKind kind, string title, string text, cwa closed) => Show(device, kind, title, text, closed);

        /// <summary>Ends the game: runs beforeExit, records the exit code and closes the window.</summary>
        public static void Quit(DeviceProfile device, int exitCode, cwa beforeExit = null)
        {
            beforeExit?.Invoke();
            DeviceProfile.ExitCode = exitCode;
            device.Exit();
        }
        public static void A(DeviceProfile device, int exitCode, cwa beforeExit = null) => Quit(device, exitCode, beforeExit);

        public void Close()
        {
            if (device.Yt == this)
                device.Yt = null;
            closed?.Invoke();
        }

        /// <summary>Draws the dimmed screen and the message box (the text with the device's font).</summary>
        public void Draw()
        {
            if (device.Yo == null)
                return;
            Dimension screen = device.M();
            device.Yo.DrawRectangle(in screen, new Color(0f, 0f, 0f, 0.6f));
            Dimension box = new Dimension(screen.W * 0.15f, screen.H * 0.3f, screen.W * 0.7f, screen.H * 0.4f);
            device.Yo.DrawRectangle(in box, Kind == MessageKind.Error ? new Color(0.45f, 0.1f, 0.1f) : new Color(0.15f, 0.15f, 0.2f));
            device.YN.DrawSimpleText2D(box.COE, box.Y + 10f, App.Display.Font.Palette.Center, App.Display.Font.Alignment.Top, new TextLine(Title), false);
            device.YN.DrawSimpleText2D(box.COE, box.Y + box.H / 2f, App.Display.Font.Palette.Center, App.Display.Font.Alignment.Middle, new TextLine(Text), false);
        }
        public void i() => Draw();
    }
}
