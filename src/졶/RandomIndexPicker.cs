/*
 * Picks random distinct character positions from a string. Only the string's length is used, and
 * the result maps slot numbers to positions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace 졶
{
    class RandomIndexPicker
    {
        public Dictionary<int, int> m_indexMap = null;
        public Dictionary<int, char> m_charMap = null;
        public int m_count = 0;

        public static Dictionary<int, int> PickIndices(string type)
        {
            int length = type.Length;
            Dictionary<int, int> retIndex = new Dictionary<int, int>();
            for (int i = 0; i < length; ++i)
            {
                retIndex.Add(i, i);
            }
            // Strings longer than three are partly shuffled and three distinct positions are
            // returned. For "abcde", swapping slot 0 with 4, slot 1 with 1 and slot 2 with 0 gives
            // {0:2, 1:1, 2:4}.
            if (length > 3)
            {
                int slot, n,temp;
                for (slot =0;slot<3;++slot)
                {                    
                    // Range with int arguments excludes the upper bound, so n stays within 0 to
                    // length-1.
                    n = UnityEngine.Random.Range(0, length);
                    temp = retIndex[slot];
                    retIndex[slot] = retIndex[n];
                    retIndex[n] = temp;
                }
                Dictionary<int, int> dic = new Dictionary<int, int>();
                for (int i = 0; i < 3; ++i)
                {
                    dic.Add(i, retIndex[i]);
                }
                return dic;

            }
            else
            {
                // Strings of length three or less get the unshuffled identity map. An empty string
                // gets an empty map.
                return retIndex;
            }
        }
    }
}
