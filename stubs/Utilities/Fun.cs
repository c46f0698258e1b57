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
    }
}
