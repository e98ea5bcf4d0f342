/*
 * List helpers: Release hands a list back to ListPool, and RandomDrawing picks an element at
 * random with odds proportional to its Weight.
 */
using System;
using System.Collections.Generic;

namespace VELBEVEX
{
    internal static class ExtendMethod
    {
        /// <summary>
        /// 释放列表Pool
        /// </summary>
        /// <param name="list"></param>
        public static void Release<T>(this List<T> list)
        {
            ListPool<T>.Release(list);
        }

        /// <summary>
        /// Weights 3 and 1 give a draw from 0 to 3; draws 0 to 2 return the first item and draw 3
        /// returns the second. If every weight is zero, the draw is any non-negative int and the
        /// method returns null.
        /// </summary>
        public static T RandomDrawing<T>(this List<T> list) where T : class, IWeight
        {
            if (list == null || list.Count == 0) return null;
            int weight = 0;
            for (int i = 0; i < list.Count; i++)
                weight += list[i].Weight;
            weight = Common.Random(weight);
            int acc = 0;
            for (int i = 0; i < list.Count; i++)
            {
                acc += list[i].Weight;
                if (acc > weight)
                    return list[i];
            }
            return null;
        }

    }
}
