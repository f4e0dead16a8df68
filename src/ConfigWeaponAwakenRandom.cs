/*
 * Holds awakening random rows, each with an array of per-attempt values, and a table that gathers
 * rows by GroupId and then picks one by awaken level. A group lookup scans the inherited m_dataArr
 * the first time a positive group id is asked for and caches the array it builds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TDWeaponAwakenRandom
{
    public int Id;
    public int GroupId;
    public int AwakenLevel;
    public int[] Random;
    /// <summary>
    /// Number of listed attempts; with a null or empty Random array it returns int.MaxValue instead
    /// of 0.
    /// </summary>
    public int upper_times
    {
        get
        {
            if(Random == null || Random.Length <= 0) return int.MaxValue;
            return Random.Length;
        }
    }
    /// <summary>
    /// Highest valid index into Random; an empty or null array also gives 0, the same as a
    /// one-element array.
    /// </summary>
    public int GetMaxRandom()
    {
        if (Random == null || Random.Length <= 0) return 0;
        return Random.Length - 1;
    }
    public int GetRandomValue(int times)
    {
        int value = 0;
        if (Random != null && Random.Length > 0)
        {
            // Past the last entry the value is 100; e.g. Random {10, 30} gives 10 for times 0, 30
            // for times 1, and 100 for times 2 or more. A null or empty array gives 0.
            value = times < Random.Length ? Random[times] : 100;
        }
        return value;
    }
}
class ConfigWeaponAwakenRandom : ConfigBase<TDWeaponAwakenRandom>
{
    Dictionary<int, TDWeaponAwakenRandom[]> _data_map = new Dictionary<int, TDWeaponAwakenRandom[]>();
    public ConfigWeaponAwakenRandom() : base("Id") { }

    public TDWeaponAwakenRandom[] 获取(int groupId)
    {
        TDWeaponAwakenRandom[] arr = null;
        if(groupId > 0)
        {
            if (!_data_map.ContainsKey(groupId))
            {
                List<TDWeaponAwakenRandom> tmp_arr = new List<TDWeaponAwakenRandom>();
                for (int i = 0; m_dataArr != null && i < m_dataArr.Length; i++)
                {
                    if (m_dataArr[i].GroupId == groupId)
                    {
                        tmp_arr.Add(m_dataArr[i]);
                    }
                }
                // Stores the array even when it is empty, so a group with no rows is not scanned
                // again on later calls.
                arr = _data_map[groupId] = tmp_arr.ToArray();
            }
            else
            {
                arr = _data_map[groupId];
            }
        }
        return arr;
    }

    /// <summary>
    /// Returns the first row of the group whose AwakenLevel matches, or null when the group is
    /// empty or has no such level.
    /// </summary>
    public TDWeaponAwakenRandom 获取(int groupId, int awakenLevel)
    {
        TDWeaponAwakenRandom data = null;
        TDWeaponAwakenRandom[] arr = 获取(groupId);
        if(arr != null && arr.Length > 0)
        {
            foreach(TDWeaponAwakenRandom item in arr)
            {
                if(item.AwakenLevel == awakenLevel)
                {
                    data = item;
                    break;
                }
            }
        }
        return data;
    }
}
