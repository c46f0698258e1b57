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

        public static IEnumerable<T> Join<T>(IEnumerable<IEnumerable<T>> sequences)
        {
            return sequences.SelectMany(s => s);
        }

        public static IEnumerable<T> Join<T>(params IEnumerable<T>[] sequences)
        {
            return sequences.SelectMany(s => s);
        }

        public static T Find<T>(Predicate<T> predicate, IEnumerable<T> items)
        {
            return items.FirstOrDefault(x => predicate(x));
        }

        public static IEnumerable<TOut> Map<TIn, TOut>(Func<TIn, TOut> function, IEnumerable<TIn> items)
        {
            return items.Select(function);
        }

        public static Func<T2, TResult> Bind1st<T1, T2, TResult>(Func<T1, T2, TResult> function, T1 first)
        {
            return second => function(first, second);
        }

        public enum DFSOrder
        {
            Pre,
            Post,
        }

        public static IEnumerable<T> DFS<T>(T root, Func<T, IEnumerable<T>> children, DFSOrder order)
        {
            if (order == DFSOrder.Pre)
            {
                yield return root;
            }
            foreach (T child in children(root))
            {
                foreach (T item in DFS(child, children, order))
                {
                    yield return item;
                }
            }
            if (order == DFSOrder.Post)
            {
                yield return root;
            }
        }

        public static bool IsEmpty<T>(IEnumerable<T> items)
        {
            return !items.Any();
        }

        public static T First<T>(IEnumerable<T> items)
        {
            return items.First();
        }

        public static T Foldl1<T>(IEnumerable<T> items, Func<T, T, T> function)
        {
            return items.Aggregate(function);
        }

        public static IEnumerable<T> Reversed<T>(IEnumerable<T> items)
        {
            return items.Reverse();
        }

        public static List<T> ToList<T>(IEnumerable<T> items)
        {
            return items.ToList();
        }
    }
}
