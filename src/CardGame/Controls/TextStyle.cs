namespace CardGame
{
	/// <summary>
	/// How a box shows its text: as typed, in capitals, or masked (each character drawn as the mask
	/// character, for secret fields). Measuring goes through Apply so widths match what is drawn.
	/// </summary>
	public class TextStyle
	{
		public bool UpperCase;
		public char? Mask;

		public string Apply(string text)
		{
			if (text == null)
				return null;
			if (Mask.HasValue)
				return new string(Mask.Value, text.Length);
			return UpperCase ? text.ToUpperInvariant() : text;
		}
	}
}
