namespace App.Packing
{
	public static class StringGuard
	{
		public static bool IsNullOrEmpty(string text)
		{
			return string.IsNullOrEmpty(text);
		}
	}

	public static class ArrayGuard
	{
		/// <summary>
		/// With report set, a missing array is also logged; callers that log their own message pass false.
		/// </summary>
		public static bool IsNullOrEmpty<T>(T[] array, bool report)
		{
			bool missing = array == null || array.Length == 0;
			if (missing && report)
				Logger.LogInvalidArgument(null);
			return missing;
		}
	}
}
