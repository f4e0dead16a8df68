/*
 * Static helpers over any IEnumerable<T>: joining elements into text, null-or-empty checks,
 * element-wise comparison, random index selection and linear index lookup. Each method walks the
 * sequence again on its own, and none of them keeps state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class ArrayUtil
{
    /// <summary>
    /// 返回如： 1，2，3，4 格式的字符串
    /// </summary>
    public static string ToString<T>(IEnumerable<T> ary)
    {
        StringBuilder sb = new StringBuilder();
        // The separator goes before every element except the first, so [1,2,3] becomes "1, 2, 3"
        // and an empty sequence gives an empty string.
        bool first = true;
        foreach (T val in ary)
        {
            if (!first)
            {
                sb.Append(", ");
            }
            else
            {
                first = false;
            }

            sb.Append(val.ToString());
        }

        return sb.ToString();
    }

    /// <summary>
    /// 判断 array 是否为 null 或者 长度为 0
    /// </summary>
    public static bool IsNullOrEmpty<T>(IEnumerable<T> ary)
    {
        // Count() may enumerate the whole sequence just to compare its length with zero.
        return (ary == null || ary.Count() == 0);
    }

    /// <summary>
    /// 判断 ary0 与 ary1 所有元素是否相等
    /// </summary>
    public static bool Equals<T>(IEnumerable<T> ary0, IEnumerable<T> ary1)
    {
        // The same reference, or both null, counts as equal.
        if (ary0 == ary1)
        {
            return true;
        }
        if (ary0 == null || ary1 == null)
        {
            return false;
        }
        // Lengths are checked first, so the paired walk below only has to compare element by
        // element.
        if (ary0.Count() != ary1.Count())
        {
            return false;
        }
        IEnumerator<T> e0 = ary0.GetEnumerator();
        IEnumerator<T> e1 = ary1.GetEnumerator();
        while (e0.MoveNext() && e1.MoveNext())
        {
            // Each element is compared through the first sequence's Equals, position by position,
            // so order matters: [1,2] and [2,1] differ.
            if (!e0.Current.Equals(e1.Current))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary> 获取随机索引 </summary>
    public static int GetRandomIndex<T>(IEnumerable<T> ary)
    {
        // The integer Range excludes its upper bound, giving an index from 0 to Count()-1.
        return UnityEngine.Random.Range(0, ary.Count());
    }
    /// <summary>
    /// 获取指定元素在 array 中的索引
    /// </summary>
    public static int IndexOf<T>(IEnumerable<T> ary, T parrent)
    {
        int counter = 0;
        foreach (T val in ary)
        {
            // Returns the position of the first match, and -1 when nothing matches.
            if (val.Equals(parrent))
            {
                return counter;
            }
            counter++;
        }
        return -1;
    }
}
