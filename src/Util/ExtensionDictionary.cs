/*
 * Extension methods on Dictionary that run a callback on each entry, key or value, or collect the
 * results of a callback on the values into a List in the dictionary's enumeration order.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Util
{
    public static class ExtensionDictionary
    {
        public static void ForEach<K, V>(this Dictionary<K, V> dict, Action<KeyValuePair<K, V>> fun)
        {
            // If fun adds or removes entries, the enumerator throws InvalidOperationException on
            // the next step.
            foreach (KeyValuePair<K, V> kp in dict)
            {
                fun(kp);
            }
        }

        public static void ForEachKey<K, V>(this Dictionary<K, V> dict, Action<K> fun)
        {
            foreach (KeyValuePair<K, V> kp in dict)
            {
                fun(kp.Key);
            }
        }

        public static void ForEachValue<K, V>(this Dictionary<K, V> dict, Action<V> fun)
        {
            foreach (KeyValuePair<K, V> kp in dict)
            {
                fun(kp.Value);
            }
        }

        public static List<R> MapValue<K, V, R>(this Dictionary<K, V> dict, Func<V, R> fun)
        {
            // Capacity is set to Count up front, so the list never resizes while it is filled.
            List<R> list = new List<R>(dict.Count);
            foreach (KeyValuePair<K, V> kp in dict)
            {
                list.Add(fun(kp.Value));
            }
            return list;
        }
    }
}
