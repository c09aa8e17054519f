using System;
using System.Collections.Generic;
using System.Linq;
using StringResources;

namespace App.Packing
{
	/// <summary>
	/// Array copies and the array checks of the CardRules IsEqualTo methods. warnNull logs a null
	/// source; nullMatchesEmpty lets a null array equal an empty one; log reports a mismatch under
	/// the given name.
	/// </summary>
	public static class ArrayCopier
	{
		public static T[] Copy<T>(IEnumerable<T> source, bool warnNull)
		{
			if (source == null)
			{
				if (warnNull)
					Logger.Warn(null);
				return null;
			}
			return source.ToArray();
		}
		/// <summary>Copies length items from offset into a new array, after prefix empty leading slots.</summary>
		public static T[] Copy<T>(T[] source, int offset, int length, bool warnNull, int prefix)
		{
			if (source == null)
			{
				if (warnNull)
					Logger.Warn(null);
				return null;
			}
			T[] copy = new T[prefix + length];
			Array.Copy(source, offset, copy, prefix, length);
			return copy;
		}
		public static string ToText<T>(IEnumerable<T> items) => items == null ? null : string.Join(", ", items);
		public static bool SameLength<T>(T[] first, T[] second, string name, bool nullMatchesEmpty, bool log)
		{
			int firstLength = first?.Length ?? (nullMatchesEmpty ? 0 : -1);
			int secondLength = second?.Length ?? (nullMatchesEmpty ? 0 : -1);
			if (firstLength == secondLength)
				return true;
			if (log)
				Logger.Error(string.Format(StringTable.BJO(), name, firstLength, secondLength));
			return false;
		}
		public static bool SameItems<T>(T[] first, T[] second, string name, bool nullMatchesEmpty, bool log)
		{
			if (!SameLength(first, second, name, nullMatchesEmpty, log))
				return false;
			for (int i = 0; i < (first?.Length ?? 0); i++)
			{
				if (!EqualityComparer<T>.Default.Equals(first[i], second[i]))
				{
					if (log)
						Logger.Error(string.Format(StringTable.BJO(), name, first[i], second[i]));
					return false;
				}
			}
			return true;
		}

		public static T[] A<T>(IEnumerable<T> source, bool warnNull) => Copy(source, warnNull);
		public static string A<T>(IEnumerable<T> items) => ToText(items);
		public static bool A<T>(T[] first, T[] second, string name, bool nullMatchesEmpty, bool log) => SameLength(first, second, name, nullMatchesEmpty, log);
		public static bool a<T>(T[] first, T[] second, string name, bool nullMatchesEmpty, bool log) => SameItems(first, second, name, nullMatchesEmpty, log);
		public static bool B<T>(T[] first, T[] second, string name, bool nullMatchesEmpty, bool log) => SameItems(first, second, name, nullMatchesEmpty, log);
	}
}
