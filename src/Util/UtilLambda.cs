/*
 * Loop and list-sync helpers driven by delegates. The Foreach and LoopRun overloads call the
 * delegate for each index in order, x outer and y inner, and do nothing for counts of zero or
 * less.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Util
{
    public static class UtilLambda
    {
        public static void Foreach(int end, Action<int> fun)
        {
            for (int i = 0; i < end; i++)
            {
                fun(i);
            }
        }

        public static void Foreach(int x_end, int y_end, Action<int, int> fun)
        {
            for (int x = 0; x < x_end; x++)
            {
                for (int y = 0; y < y_end; y++)
                {
                    fun(x, y);
                }
            }
        }

        public static void LoopRun(Action fun, int count)
        {
            for (var i = 0; i < count; i++)
            {
                fun();
            }
        }

        public static void Add<T1, T2>(ref List<T1> list1, List<T2> list2, Func<T1, T2, bool> eq, Func<T2, T1> to)
        {
            foreach (var e2 in list2)
            {
                if (!list1.Exists(ee1 => eq(ee1, e2)))
                {
                    list1.Add(to(e2));
                }
            }
        }

        public static void Remove<T1, T2>(ref List<T1> list1, List<T2> list2, Func<T1, T2, bool> eq)
        {
            // Drops every item of list1 that matches nothing in list2, so list1 keeps only its
            // matched items.
            list1.RemoveAll(it => !list2.Exists(it2 => eq(it, it2)));
        }

        /// <summary>
        /// Runs that filter, then appends a converted copy of each unmatched list2 item; matched
        /// list1 items stay as they are and are not replaced.
        /// </summary>
        public static void SyncList<T1, T2>(ref List<T1> list1, List<T2> list2, Func<T1, T2, bool> eq, Func<T2, T1> to)
        {
            list1.RemoveAll(it => !list2.Exists(it2 => eq(it, it2)));

            foreach (var e2 in list2)
            {
                if (!list1.Exists(ee1 => eq(ee1, e2)))
                {
                    list1.Add(to(e2));
                }
            }
        }
    }
}
