using System.Collections.Generic;

namespace App.Packing
{
	/// <summary>
	/// The array-side names of the ListUtil operations (arrays are ILists).
	/// </summary>
	public static class CardListUtil
	{
		public static bool A<T>(IList<T> items, bool warnNull = false) => ListUtil.IsNullOrEmpty(items, warnNull);
		public static bool IsEmpty<T>(IList<T> items, bool warnNull) => ListUtil.IsNullOrEmpty(items, warnNull);
		public static bool a<T>(IList<T> items, bool warnNull) => ListUtil.HasItems(items, warnNull);
		public static bool HasItems<T>(IList<T> items, bool warnNull) => ListUtil.HasItems(items, warnNull);
		public static int B<T>(IList<T> items, bool warnNull) => ListUtil.Count(items, warnNull);
		public static int Count<T>(IList<T> items, bool warnNull) => ListUtil.Count(items, warnNull);
		public static int Length<T>(IList<T> items, bool warnNull) => ListUtil.Count(items, warnNull);
		public static int LastIndex<T>(IList<T> items, bool warnNull) => ListUtil.Count(items, warnNull) - 1;
		public static T A<T>(IList<T> items, bool warnNull, bool warnRange) => ListUtil.Last(items, warnNull, warnRange);
		public static bool A<T>(IList<T> items, int index, bool warnNull, bool warnRange) => ListUtil.IsValidIndex(items, index, warnNull, warnRange);
		public static bool IsValidIndex<T>(IList<T> items, int index, bool warnNull, bool warnRange) => ListUtil.IsValidIndex(items, index, warnNull, warnRange);
		public static bool HasIndex<T>(IList<T> items, int index, bool warnNull, bool warnRange) => ListUtil.IsValidIndex(items, index, warnNull, warnRange);
		public static T a<T>(IList<T> items, int index, bool warnNull = true, bool warnRange = true) => ListUtil.GetAt(items, index, warnNull, warnRange);
		public static T GetAt<T>(IList<T> items, int index, bool warnNull, bool warnRange) => ListUtil.GetAt(items, index, warnNull, warnRange);
		public static T ElementOrDefault<T>(IList<T> items, int index, bool warnNull, bool warnRange) => ListUtil.GetAt(items, index, warnNull, warnRange);
	}
}
