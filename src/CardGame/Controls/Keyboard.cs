using System;
using Microsoft.Xna.Framework.Input;

namespace CardGame
{
	/// <summary>
	/// The modifier keys held this frame. The host copies them from MonoGame's keyboard state once a
	/// frame (Update); they are plain fields, so a control can also be driven without a window.
	/// </summary>
	public static class Keyboard
	{
		public static bool ControlDown;
		public static bool ShiftDown;
		public static bool AltDown;
		/// <summary>The Command (Super) key.</summary>
		public static bool SuperDown;

		public static void Update(in KeyboardState state)
		{
			ControlDown = state.IsKeyDown(Keys.LeftControl) || state.IsKeyDown(Keys.RightControl);
			ShiftDown = state.IsKeyDown(Keys.LeftShift) || state.IsKeyDown(Keys.RightShift);
			AltDown = state.IsKeyDown(Keys.LeftAlt) || state.IsKeyDown(Keys.RightAlt);
			SuperDown = state.IsKeyDown(Keys.LeftWindows) || state.IsKeyDown(Keys.RightWindows);
		}

		public static bool IsControlDown() => ControlDown;
		public static bool IsShiftDown() => ShiftDown;
		public static bool IsAltDown() => AltDown;
		/// <summary>The platform's shortcut key: Command on macOS, Control elsewhere.</summary>
		public static bool IsCommandDown() => OperatingSystem.IsMacOS() ? SuperDown : ControlDown;
		/// <summary>A modifier that makes a keystroke a shortcut; Shift only changes the case.</summary>
		public static bool IsModifierHeld() => ControlDown || AltDown || SuperDown;
	}
}
