namespace CardGame
{
	/// <summary>
	/// The game's own clipboard: copy and paste between text boxes of the running game. It does not
	/// reach the system clipboard.
	/// </summary>
	public static class Clipboard
	{
		private static string text;

		public static bool IsAvailable() => true;

		public static bool SetText(string value)
		{
			if (value == null)
				return false;
			text = value;
			return true;
		}

		/// <summary>The clipboard text cut to maxLength characters; a negative maxLength takes it all.</summary>
		public static string GetText(int maxLength)
		{
			if (text == null || maxLength < 0 || text.Length <= maxLength)
				return text;
			return text.Substring(0, maxLength);
		}
	}
}
