using System;
using System.Collections.Generic;

namespace Eldeto.Util
{
    public static class ExtensionList
    {
        /// <summary>
        /// 关联-类似ActionScript的Map函数
        /// stones.Map( getArmy );
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="R"></typeparam>
        /// <param name="list"></param>
        /// <param name="fun"></param>
        /// <returns></returns>
        public static List<R> Map<T, R>(this IList<T> list, Func<T, R> fun)
        {
            List<R> result = new List<R>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(fun(list[i]));
            }
            return result;
        }
    }
}
