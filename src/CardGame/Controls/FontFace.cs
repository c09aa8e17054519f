using App.Display;

namespace CardGame
{
	/// <summary>
	/// A font as a box uses it: the font, the face (0 regular, 1 bold) and the scale it is measured
	/// and drawn at.
	/// </summary>
	public class FontFace
	{
		public Font Font;
		public int Face;
		public float Scale = 1f;

		public FontFace(Font font, int face, float scale)
		{
			Font = font;
			Face = face;
			Scale = scale;
		}

		/// <summary>The font set to this face and scale, ready to measure or draw with.</summary>
		public Font Apply()
		{
			Font.SetFont(Face, false);
			Font.SetScale(Scale, false);
			return Font;
		}

		public float MeasureString(string text) => Apply().MeasureString(text, true, true);
		public float LineHeight => Apply().GetLineHeight();
	}
}
