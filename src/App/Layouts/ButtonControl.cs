using System;
using CardGame;

namespace App.Layouts
{
	/// <summary>
	/// A colour button: either a row of swatches, one of which is picked, or a free colour picked
	/// from a hue band along the button.
	/// </summary>
	public class ButtonControl : CardGame.TextBox
	{
		/// <summary>A swatch was picked; index is its place in the row.</summary>
		public delegate void dby(int index);
		/// <summary>The free colour changed; read it with GetColour.</summary>
		public delegate void dca(ButtonControl button);

		private Engine.ColourRGB[] swatches;
		private dby swatchPicked;
		private dca colourPicked;
		public Engine.ColourRGB Picked;

		public ButtonControl(Panel panel, string name, string style, string text, Engine.Dimension bounds)
			: base(panel, name, Slot.NoSlot, style, text, bounds)
		{
		}

		public void SetSwatches(Engine.ColourRGB[] colours, int? selected, dby handler)
		{
			swatches = colours;
			Selected = selected ?? -1;
			swatchPicked = handler;
		}
		public void A(Engine.ColourRGB[] colours, int? selected, dby handler) => SetSwatches(colours, selected, handler);

		/// <summary>Makes the button a free colour picker showing value (a ColourRGB).</summary>
		public void BindColour<T>(T value, dca handler)
		{
			swatches = null;
			colourPicked = handler;
			if (value is Engine.ColourRGB colour)
				Picked = colour;
		}
		public void A<T>(T value, dca handler) => BindColour(value, handler);

		public void GetColour(out Engine.ColourRGB colour) => colour = Picked;
		public void A(out Engine.ColourRGB colour) => GetColour(out colour);

		public override bool PressAt(float x, float y)
		{
			if (!IsEnabled || !IsVisible || Bounds.W <= 0f)
				return false;
			float along = Math.Clamp((x - Bounds.X) / Bounds.W, 0f, 0.9999f);
			if (swatches != null && swatches.Length > 0)
			{
				Selected = (int)(along * swatches.Length);
				swatchPicked?.Invoke(Selected);
				return true;
			}
			if (colourPicked != null)
			{
				Picked = FromHue(along);
				colourPicked(this);
				return true;
			}
			return base.PressAt(x, y);
		}

		/// <summary>The fully saturated colour at a hue from 0 to 1.</summary>
		private static Engine.ColourRGB FromHue(float hue)
		{
			float h = hue * 6f;
			float x = 1f - Math.Abs(h % 2f - 1f);
			switch ((int)h)
			{
				case 0: return new Engine.ColourRGB(1f, x, 0f);
				case 1: return new Engine.ColourRGB(x, 1f, 0f);
				case 2: return new Engine.ColourRGB(0f, 1f, x);
				case 3: return new Engine.ColourRGB(0f, x, 1f);
				case 4: return new Engine.ColourRGB(x, 0f, 1f);
				default: return new Engine.ColourRGB(1f, 0f, x);
			}
		}

		/// <summary>The button, then the swatches side by side (the picked one raised), or the picked colour.</summary>
		public override void Draw(HudRenderer skin, float originX, float originY)
		{
			base.Draw(skin, originX, originY);
			if (!IsVisible || skin == null)
				return;
			float alpha = GetDrawAlpha();
			if (swatches == null || swatches.Length == 0)
			{
				skin.DrawRectangle(new Engine.Dimension(Bounds.X + originX + 2f, Bounds.Y + originY + 2f, Bounds.W - 4f, Bounds.H - 4f), new Engine.ColourRGBA(in Picked, alpha));
				return;
			}
			float width = Bounds.W / swatches.Length;
			for (int n = 0; n < swatches.Length; n++)
			{
				float inset = n == Selected ? 0f : 2f;
				skin.DrawRectangle(new Engine.Dimension(Bounds.X + originX + n * width + inset, Bounds.Y + originY + inset, width - inset * 2f, Bounds.H - inset * 2f), new Engine.ColourRGBA(in swatches[n], alpha));
			}
		}
	}
}
