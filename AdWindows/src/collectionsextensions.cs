/*
 * Helpers for comparers and dictionaries: a comparer that reverses another comparer's order, and
 * lookups that return a fallback instead of throwing on a missing key.
 */
using System.Collections.Generic;

namespace Autodesk.Windows
{
	internal sealed class ReverseComparer<T> : Comparer<T>
	{
		public ReverseComparer(IComparer<T> comparer)
		{
			// A null comparer falls back to the default ordering for T.
			Comparer = comparer ?? Comparer<T>.Default;
		}

		public IComparer<T> Comparer { get; }

		public override int Compare(T x, T y)
		{
			// Swapping the arguments reverses the order. For example, Compare(1, 2) returns the
			// inner Compare(2, 1), which is positive.
			return Comparer.Compare(y, x);
		}
	}

	public static class CollectionsExtensions
	{
		public static Comparer<T> ToReverse<T>(this IComparer<T> comparer) => new ReverseComparer<T>(comparer);

		public static TValue TryGetValueOrDefault<TKey, TValue>( this IDictionary<TKey, TValue> dictionary, TKey key )
			=> dictionary.TryGetValueOrDefault( key, default );

		public static TValue TryGetValueOrDefault<TKey, TValue>( this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue )
			=> dictionary.TryGetValue( key, out TValue item ) ? item : defaultValue;
	}
}
