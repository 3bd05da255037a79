/*
 * Keeps a two-way mapping between TFirst and TSecond values. Each pair is stored in two
 * dictionaries, one keyed each way, so a lookup works from either side, and enumeration yields the
 * pairs from the first-to-second dictionary.
 */
using System.Collections.Generic;

namespace Autodesk.Windows
{
    class BiDictionary<TFirst, TSecond> : IEnumerable<KeyValuePair<TFirst, TSecond>>
    {
        Dictionary<TFirst, TSecond> _firstSecond = new Dictionary<TFirst, TSecond>();
        Dictionary<TSecond, TFirst> _secondFirst = new Dictionary<TSecond, TFirst>();

        /// <summary>
        /// Each value must be unique on its own side, because Dictionary.Add throws on a repeated
        /// key. A repeated first value throws before anything is stored.
        /// </summary>
        public void Add(TFirst first, TSecond second)
        {
            _firstSecond.Add(first, second);
            _secondFirst.Add(second, first);
        }

        public IEnumerator<KeyValuePair<TFirst, TSecond>> GetEnumerator()
        {
            return _firstSecond.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Looks the value up in the reverse dictionary and returns defaultFirst when the second
        /// value has no pair.
        /// </summary>
        public TFirst TryGetFirstOrDefault(TSecond second, TFirst defaultFirst = default(TFirst))
        {
            TFirst first;
            return _secondFirst.TryGetValue(second, out first) ? first : defaultFirst;
        }

        public TSecond TryGetSecondOrDefault(TFirst first, TSecond defaultSecond = default(TSecond))
        {
            TSecond second;
            return _firstSecond.TryGetValue(first, out second) ? second : defaultSecond;
        }
    }
}
