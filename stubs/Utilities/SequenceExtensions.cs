// Stand-in for the host IDE platform: the functional helpers over sequences, written as extension methods.
using System;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.Utilities
{
    public static class SequenceExtensions
    {
        public static IEnumerable<TResult> Map<T, TResult>(this IEnumerable<T> items, Func<T, TResult> function)
        {
            return items.Select(function);
        }

        public static IEnumerable<T> Filter<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            return items.Where(predicate);
        }

        public static TAccumulate Foldl<T, TAccumulate>(this IEnumerable<T> items, TAccumulate seed, Func<TAccumulate, T, TAccumulate> function)
        {
            return items.Aggregate(seed, function);
        }
    }
}
