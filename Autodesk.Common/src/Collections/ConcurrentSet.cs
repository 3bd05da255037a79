using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Autodesk.Common.Collections
{
    /// <summary>
    /// This is a thread safe HashSet (<see cref="ISet{T}"/>).
    /// </summary>
    /// <typeparam name="T">The type of items in the set.</typeparam>
    [SuppressMessage("Style", "IDE0058:Expression value is never used", Justification = "Showing Parallel usage definitely adds missing line coverage. Not sure why it isn't flagged as executed.")]
    public sealed class ConcurrentSet<T> : ISet<T>
    {
        #region Fields

        /// <summary>
        /// The backing data source. It is not desirable to make this field public. See <see cref="Values"/>
        /// </summary>
        private readonly ConcurrentDictionary<T, byte> _dictionary; //backing

        /// <summary>
        /// Get's used in methods that enumerate (i.e. Parallel.ForEach(this...) over the Set (e.g. does not
        /// use _dictionary.Comparer) and then would define a custom comparer that is NOT the default. For example
        /// consumers wanting a case insensitive dictionary.
        /// </summary>
        private readonly IEqualityComparer<T> _comparer;
        #endregion

        #region Constructors
        /// <summary>
        /// Uses the default comparer and starts empty.
        /// </summary>
        public ConcurrentSet()
            : this(Enumerable.Empty<T>())
        {
        }

        public ConcurrentSet(IEnumerable<T> collection)
            : this(collection, EqualityComparer<T>.Default)
        {
        }

        public ConcurrentSet(IEqualityComparer<T> comparer)
            : this(Enumerable.Empty<T>(), comparer)
        {
        }

        public ConcurrentSet(IEnumerable<T> collection, IEqualityComparer<T> comparer)
        {
            if (collection == null) { throw new ArgumentNullException(nameof(collection)); }

            // Distinct runs before the dictionary is built because its constructor throws on
            // duplicate keys.
            var keyValuePairs = CollectionAsKeyValuePairs(collection.Distinct(comparer));
            _dictionary = new ConcurrentDictionary<T, byte>(keyValuePairs, comparer);
            // This null check runs after the comparer has already been used above.
            _comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
        }

        public ConcurrentSet(int concurrencyLevel, int capacity)
            : this(concurrencyLevel, capacity, EqualityComparer<T>.Default)
        { }

        public ConcurrentSet(int concurrencyLevel, IEnumerable<T> collection, IEqualityComparer<T> comparer)
        {
            var keyValuePairs = CollectionAsKeyValuePairs(collection.Distinct(comparer));
            _dictionary = new ConcurrentDictionary<T, byte>(concurrencyLevel, keyValuePairs, comparer);
            _comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
        }

        public ConcurrentSet(int concurrencyLevel, int capacity, IEqualityComparer<T> comparer)
        {
            _dictionary = new ConcurrentDictionary<T, byte>(concurrencyLevel, capacity, comparer);
            _comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
        }

        private static IEnumerable<KeyValuePair<T, byte>> CollectionAsKeyValuePairs(IEnumerable<T> collection)
        {
            return collection.Select(i => new KeyValuePair<T, byte>(i, default(byte)));
        }
        #endregion

        #region ISet<T> Implementation
        /// <summary>
        /// Enumerates a snapshot of keys, so removing items while iterating is allowed.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => _dictionary.Keys.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The byte value carries no meaning; only key presence matters.
        /// </summary>
        public bool Remove(T item) => _dictionary.TryRemove(item, out byte dummy);
        /// <summary>
        /// Counting takes every internal lock, so frequent calls slow concurrent writers.
        /// </summary>
        public int Count => _dictionary.Count; //NOTE: This locks all the items up

        public bool IsReadOnly => false;
        #endregion

        #region Properties
        public bool IsEmpty => _dictionary.IsEmpty;
        public ICollection<T> Values => _dictionary.Keys;
        #endregion

        #region Methods
        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        /// <summary>
        /// Modifies the current set so that it contains all elements that are
        /// present in either the current set or the specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        public void UnionWith(IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                Add(item);
            }
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            // Materialized once so the lookups below do not enumerate a one-shot sequence again.
            var others = other as IList<T> ?? other.ToArray();
            foreach (var item in this)
            {
                // Linear search over other, so the cost is set size times other's size.
                if (!others.Contains(item, _comparer))
                {
                    Remove(item);
                }
            }
        }

        public void ExceptWith(IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                Remove(item);
            }
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            throw new NotSupportedException();
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            var others = other as IList<T> ?? other.ToArray();
            return this.AsParallel().All(i => others.Contains(i, _comparer));
        }

        /// <summary>
        /// Determines whether a set is a superset of a specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        /// <returns>true if the set is a superset of other; otherwise, false.</returns>
        public bool IsSupersetOf(IEnumerable<T> other)
        {
            // An empty other gives true.
            return other.AsParallel().All(Contains);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            var others = other as IList<T> ?? other.ToArray();
            // Counts the distinct items of other, so duplicates in other do not affect the result.
            return Count != others.Distinct(_comparer).Count() &&
                   IsSupersetOf(others);
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            var others = other as IList<T> ?? other.ToArray();
            return Count != others.Distinct(_comparer).Count() &&
                   IsSubsetOf(others);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            return other.AsParallel().Any(Contains);
        }

        /// <summary>
        /// Determines whether the current set and the specified collection contain
        /// the same elements.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        /// <returns>true if the current set is equal to other otherwise, false.</returns>
        public bool SetEquals(IEnumerable<T> other)
        {
            var others = other as IList<T> ?? other.ToArray();
            // A distinct count check followed by containment; duplicates in other do not change
            // the count, so {1,2} against [1,1,2] gives true.
            return (Count == others.Distinct(_comparer).Count()) && others.AsParallel().All(Contains);
        }

        /// <summary>
        /// Adds the specified item to the set.
        /// </summary>
        /// <param name="item">The item added to the set.</param>
        /// <returns>true if the item was not in the set; otherwise, false.</returns>
        public bool Add(T item)
        {
            // Returns false on a duplicate and leaves the set unchanged.
            return _dictionary.TryAdd(item, 0);
        }

        /// <summary>
        /// Empties the set.
        /// </summary>
        public void Clear() => _dictionary.Clear();

        /// <summary>
        /// Determines whether the set contains the specified item.
        /// </summary>
        /// <param name="item">The item to look for in the set.</param>
        /// <returns>True if the set contains the item; otherwise, false.</returns>
        public bool Contains(T item) => _dictionary.ContainsKey(item);

        /// <summary>
        /// Copies the elements of the set to an array, starting at the specified
        /// array index.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="arrayIndex">
        /// The zero-based index in the array at which copying begins.
        /// </param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies a snapshot; the array must have room for Count items from arrayIndex onward.
            Values.CopyTo(array, arrayIndex);
        }

        public T[] ToArray()
        {
            return _dictionary.Keys.ToArray();
        }
        #endregion



    }
}
