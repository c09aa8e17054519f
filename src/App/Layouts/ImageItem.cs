using System.Collections.Generic;
using App.Display;
using App.Packing;
using CardGame;

namespace App.Layouts
{
	/// <summary>
	/// A block of wrapped text (the documentation and rule summaries) drawn with up to two shadows
	/// under it, each offset by its level, in its own colour and scale.
	/// </summary>
	public class ImageItem : CardGame.TextBox
	{
		public struct Shadow
		{
			public Engine.ColourRGB Colour;
			public float Alpha;
			public float Scale;
		}

		public readonly SortedDictionary<int, Shadow> Shadows = new SortedDictionary<int, Shadow>();
		public Engine.ColourRGBA Background;

		public ImageItem(Panel panel, string name, string style, Engine.Dimension bounds)
			: base(panel, name, Slot.NoSlot, style, "", bounds)
		{
			SetWordWrap(true);
		}

		/// <summary>The shadow drawn level units down and right of the text.</summary>
		public void SetShadow(int level, Engine.ColourRGB colour, float alpha, float scale)
		{
			Shadows[level] = new Shadow { Colour = colour, Alpha = alpha, Scale = scale };
		}
		public void A(int level, Engine.ColourRGB colour, float alpha, float scale) => SetShadow(level, colour, alpha, scale);

		/// <summary>The colour filled behind the text.</summary>
		public void SetBackground(Engine.ColourRGB colour, float alpha) => Background = new Engine.ColourRGBA(in colour, alpha);
		public void A(Engine.ColourRGB colour, float alpha) => SetBackground(colour, alpha);

		public void SetScale(float scale) => SetScale(scale, scale);

		public void Clear()
		{
			SetText("");
			Layout.Scroll = 0f;
		}

		/// <summary>The background, the shadows from the deepest up, then the box and its text.</summary>
		public override void Draw(HudRenderer skin, float originX, float originY)
		{
			if (!IsVisible)
				return;
			if (Layout.Dirty)
				RefreshLayout();
			float alpha = GetDrawAlpha();
			Engine.Dimension area = new Engine.Dimension(Bounds.X + originX, Bounds.Y + originY, Bounds.W, Bounds.H);
			if (Background.Alpha > 0f)
				skin?.DrawRectangle(in area, new Engine.ColourRGBA(Background.Red, Background.Green, Background.Blue, Background.Alpha * alpha));
			string[] lines = Layout.LineTexts;
			if (lines != null)
			{
				Font font = GetFont().Apply();
				float lineHeight = font.GetLineHeight();
				foreach (KeyValuePair<int, Shadow> shadow in System.Linq.Enumerable.Reverse(Shadows))
				{
					font.SetScale(ScaleX * shadow.Value.Scale, false);
					font.SetColour(shadow.Value.Colour, shadow.Value.Alpha * alpha);
					for (int n = 0; n < lines.Length; n++)
						font.DrawSimpleText2D(area.X + shadow.Key, area.Y + shadow.Key + n * lineHeight, Font.Palette.Left, Font.Alignment.Top, new TextLine(lines[n]), false);
				}
			}
			base.Draw(skin, originX, originY);
		}
	}
}
