// Stand-in for the host IDE platform: adds many items to a collection at once.
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }
    }
}
