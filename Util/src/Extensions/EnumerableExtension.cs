/*
 * Sequence helpers: a lowercase ToList alias, key-based de-duplication that streams elements and
 * keeps the first per key, and joining elements as text; distinctBy forwards to DistinctBy with a
 * null comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Util.Extensions
{
    public static class EnumerableExtension
    {
        /// <summary>
        /// Another spelling of ToList.
        /// </summary>
        public static List<TSource> toList<TSource>(this IEnumerable<TSource> source) => source.ToList();

        /// <summary>
        /// Keeps the first element per key, lazily, in source order.
        /// </summary>
        public static IEnumerable<TSource> distinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            return DistinctBy<TSource, TKey>(source, keySelector, null);
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            // Because DistinctBy is an iterator, these null checks run only when enumeration
            // starts, not when the method is called.
            if (source == null) throw new ArgumentNullException("source");
            if (keySelector == null) throw new ArgumentNullException("keySelector");

            // A null comparer uses the default equality for the key.
            var knownKeys = new HashSet<TKey>(comparer);
            foreach (var element in source)
            {
                // Add returns false for a key already seen, so keys 1, 2, 1 yield only the first
                // two elements.
                if (knownKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        public static string join<T>(this IEnumerable<T> self, string separator)
        {
            // A null element of a reference type throws here, since ToString is called on each
            // element.
            return string.Join(separator, self.Select(e => e.ToString()).ToArray());
        }
    }
}
