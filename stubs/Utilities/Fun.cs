// Stand-in for the host IDE platform: functional helpers over sequences.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.Utilities
{
    public static class Fun
    {
        public static IList<T> Tuple<T>(params T[] items)
        {
            return items;
        }

        public static IEnumerable<T> Cast<T>(IEnumerable items)
        {
            return items.Cast<T>();
        }

        public static IEnumerable<T> Filter<T>(Predicate<T> predicate, IEnumerable<T> items)
        {
            return items.Where(x => predicate(x));
        }

        public static int Count<T>(IEnumerable<T> items)
        {
            return items.Count();
        }

        public static bool Exists<T>(IEnumerable<T> items, Predicate<T> predicate)
        {
            return items.Any(x => predicate(x));
        }

        public static IEnumerable<T> Join<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            return first.Concat(second);
        }

        public static T[] ToArr<T>(IEnumerable<T> items)
        {
            return items.ToArray();
        }

        public static Pair<T1, T2> Pair<T1, T2>(T1 first, T2 second)
        {
            return new Pair<T1, T2>(first, second);
        }

        public static IList<T> Sorted<T>(Comparison<T> comparison, IEnumerable<T> items)
        {
            var sorted = new List<T>(items);
            sorted.Sort(comparison);
            return sorted;
        }

        public static T Find<T>(Predicate<T> predicate, IEnumerable<T> items)
        {
            return items.FirstOrDefault(x => predicate(x));
        }
    }
}
