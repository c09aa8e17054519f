using System.Collections.Generic;
using Layouts;

namespace CardGame
{
	/// <summary>
	/// The text view of a box: the key event a box is handed (KeyEvent), the hooks a box can be given
	/// (KeyMap vets a whole new text, KeyFilter a key), the lines its text is laid out in (Layout2)
	/// and what it draws with (Renderer).
	/// </summary>
	public class BoardView
	{
		/// <summary>An input action, pressed or released.</summary>
		public struct KeyEvent
		{
			public PageRequest.InputAction Action;
			public bool IsPressed;

			public KeyEvent(PageRequest.InputAction action, bool pressed)
			{
				Action = action;
				IsPressed = pressed;
			}
		}

		/// <summary>Vets the text a box is about to hold; false keeps the old text.</summary>
		public delegate bool KeyMap(string text);

		/// <summary>Sees a key before the box does; true when it consumed the key.</summary>
		public delegate bool KeyFilter(InputKey key);

		/// <summary>A text broken into lines no wider than a width (at spaces when wrapping).</summary>
		public class Layout2
		{
			public readonly List<string> Lines = new List<string>();
			public readonly List<float> Widths = new List<float>();
			public float LineHeight;

			public float Height => Lines.Count * LineHeight;

			public void Build(FontFace font, string text, float width, bool wrap)
			{
				Lines.Clear();
				Widths.Clear();
				LineHeight = font.LineHeight;
				foreach (string paragraph in (text ?? "").Split('\n'))
				{
					string line = paragraph;
					while (wrap && line.Length > 1 && font.MeasureString(line) > width)
					{
						int cut = line.Length - 1;
						while (cut > 1 && font.MeasureString(line.Substring(0, cut)) > width)
							cut--;
						int space = line.LastIndexOf(' ', cut - 1);
						if (space > 0)
							cut = space;
						Add(font, line.Substring(0, cut));
						line = line.Substring(cut).TrimStart(' ');
					}
					Add(font, line);
				}
			}

			private void Add(FontFace font, string line)
			{
				Lines.Add(line);
				Widths.Add(font.MeasureString(line));
			}
		}

		/// <summary>What a control was last drawn with: the skin and the canvas position of its panel's origin.</summary>
		public class Renderer
		{
			public HudRenderer Skin;
			public float OriginX;
			public float OriginY;
		}
	}
}
