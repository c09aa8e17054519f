using System;

namespace App.Packing
{
	/// <summary>
	/// Null-safe string tests. Equality and containment are ordinal; D is the case-insensitive
	/// containment used for the blocked-word check.
	/// </summary>
	public static class CardUtil
	{
		public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);
		public static bool HasText(string text) => !string.IsNullOrEmpty(text);
		public static bool AreEqual(string first, string second) => string.Equals(first, second);
		public static bool Contains(string text, string part) => text != null && part != null && text.Contains(part);
		public static bool ContainsIgnoreCase(string text, string part) => text != null && part != null && text.Contains(part, StringComparison.OrdinalIgnoreCase);
		public static int Compare(string first, string second) => string.CompareOrdinal(first, second);

		public static bool A(string text) => IsNullOrEmpty(text);
		public static bool IsEmpty(string text) => IsNullOrEmpty(text);
		public static bool a(string text) => HasText(text);
		public static bool HasValue(string text) => HasText(text);
		public static bool IsNotEmpty(string text) => HasText(text);
		public static bool A(string first, string second) => AreEqual(first, second);
		public static bool SameText(string first, string second) => AreEqual(first, second);
		public static bool B(string text, string part) => Contains(text, part);
		public static int C(string first, string second) => Compare(first, second);
		public static bool D(string text, string part) => ContainsIgnoreCase(text, part);
	}
}
