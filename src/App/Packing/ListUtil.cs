using System.Collections.Generic;

namespace App.Packing
{
	/// <summary>
	/// Null-safe list access. warnNull logs when the list is null, warnRange when the index is
	/// outside it (or the list is empty).
	/// </summary>
	public static class ListUtil
	{
		public static bool IsNullOrEmpty<T>(IList<T> list, bool warnNull = false)
		{
			if (list == null && warnNull)
				Logger.Warn(null);
			return list == null || list.Count == 0;
		}
		public static bool HasItems<T>(IList<T> list, bool warnNull = false) => !IsNullOrEmpty(list, warnNull);
		public static int Count<T>(IList<T> list, bool warnNull = false) => IsNullOrEmpty(list, warnNull) ? 0 : list.Count;
		public static bool IsValidIndex<T>(IList<T> list, int index, bool warnNull = false, bool warnRange = true)
		{
			if (list == null)
			{
				if (warnNull)
					Logger.Warn(null);
				return false;
			}
			if (index >= 0 && index < list.Count)
				return true;
			if (warnRange)
				Logger.Warn(null);
			return false;
		}
		public static T GetAt<T>(IList<T> list, int index, bool warnNull = true, bool warnRange = true) => IsValidIndex(list, index, warnNull, warnRange) ? list[index] : default(T);
		public static T Last<T>(IList<T> list, bool warnNull = true, bool warnRange = true) => GetAt(list, Count(list) - 1, warnNull, warnRange);

		public static bool A<T>(IList<T> list) => IsNullOrEmpty(list);
		public static bool IsEmpty<T>(IList<T> list) => IsNullOrEmpty(list);
		public static bool a<T>(IList<T> list) => HasItems(list);
		public static bool Exists<T>(IList<T> list) => HasItems(list);
		public static int B<T>(IList<T> list, bool warnNull = false) => Count(list, warnNull);
		public static bool A<T>(IList<T> list, int index) => IsValidIndex(list, index);
		public static T A<T>(IList<T> list, bool warn) => GetAt(list, 0, warn, warn);
		public static T a<T>(IList<T> list, bool warn) => Last(list, warn, warn);
	}
}
