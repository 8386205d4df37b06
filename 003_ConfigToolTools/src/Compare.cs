/*
 * Builds equality comparers that compare items by a key taken from each item, and uses one to drop
 * items whose key repeats an earlier item's key. By wraps the key selector in IdentityComparer,
 * and DistinctBy passes that comparer to LINQ Distinct, which keeps the first item seen for each
 * key.
 */
namespace ConfigTool_Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Compare
    {
        public static IEnumerable<T> DistinctBy<T, TIdentity>(this IEnumerable<T> source, Func<T, TIdentity> identitySelector)
        {
            return source.Distinct(By(identitySelector));
        }

        public static IEqualityComparer<TSource> By<TSource, TIdentity>(Func<TSource, TIdentity> identitySelector)
        {
            return new IdentityComparer<TSource, TIdentity>(identitySelector);
        }

        /// <summary>
        /// Both Equals and GetHashCode call the selector, so it should return the same key for the
        /// same item every time; items with equal keys then also hash alike.
        /// </summary>
        private sealed class IdentityComparer<T, TIdentity> : IEqualityComparer<T>
        {
            private readonly Func<T, TIdentity> selector;

            public IdentityComparer(Func<T, TIdentity> identitySelector)
            {
                this.selector = identitySelector;
            }

            /// <summary>
            /// Uses object.Equals so two null keys count as equal, and a null key hashes like any other.
            /// </summary>
            public bool Equals(T x, T y)
            {
                return object.Equals(selector(x), selector(y));
            }

            public int GetHashCode(T obj)
            {
                return EqualityComparer<TIdentity>.Default.GetHashCode(selector(obj));
            }
        }
    }
}
