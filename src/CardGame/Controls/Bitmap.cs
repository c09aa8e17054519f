namespace CardGame
{
	/// <summary>
	/// An image cut from a skin sheet: the sheet's key in the skin (HudRenderer) and the rectangle
	/// on it as fractions of the sheet (left, top, right, bottom).
	/// </summary>
	public class Bitmap
	{
		public string Sheet;
		public Engine.TexCoords Coords;

		public Bitmap(string sheet, in Engine.TexCoords coords)
		{
			Sheet = sheet;
			Coords = coords;
		}
	}
}
