/*
 * Adds every element of a sequence to a concurrent bag, one Add at a time, so other threads' adds
 * can interleave with them.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Ixlalix.Shared.Extensions
{
    public static class ConcurrentBagExtensions
    {
        public static void AddRange<T>(this ConcurrentBag<T> bag, IEnumerable<T> list)
        {
            foreach (T item in list)
            {
                bag.Add(item);
            }
        }
    }
}
