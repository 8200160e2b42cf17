/*
 * Adds a sequence to a hash set through UnionWith, skipping elements already present.
 */
using System.Collections.Generic;

namespace Ixlalix.Shared.Extensions
{
    public static class HashSetExtensions
    {
        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> list)
        {
            set.UnionWith(list);
        }
    }
}
