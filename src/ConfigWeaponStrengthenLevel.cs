/*
 * Holds weapon strengthening level rows, grouped by Group and State, and finds the row for a
 * level. Each row parses its Consume text into key/value cost pairs on first use and keeps the
 * result. The level lookup filters rows by state and group. A level past the last one of a state
 * rolls over to level 1 of the next state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[System.Serializable]
class TDStrengthenLevel
{
    public int ID;
    public int Group;
    public int State;
    public int Level;
    public int NeedExp;
    public string Consume;
    public int DispDamage;
    public int DispShootSpeed;
    public int DispWeight;
    public int DispAccuracy;
    public int DispRecoil;
    public int DispFireRange;
    public int DispPierce;
    public int DispClipCap;
    /// <summary>
    /// Parse result of Consume; filled by the first GetCost call and returned unchanged by every
    /// later call.
    /// </summary>
    KeyValue<int, int>[] _wakeup_conds;
    public KeyValue<int, int>[] GetCost()
    {
        if(_wakeup_conds == null && !string.IsNullOrEmpty(Consume))
        {
            // Consume holds ';'-separated 'key#value' entries, e.g. "1001#5;1002#3" yields (1001,
            // 5) and (1002, 3); int.Parse throws on a non-numeric part. An empty Consume leaves
            // the result null.
            string[] conds = Consume.Split(new char[] { ';' });
            _wakeup_conds = new KeyValue<int, int>[conds.Length];
            for(int i = 0; i < conds.Length; i++)
            {
                string[] keyvalues = conds[i].Split(new char[] { '#' });
                _wakeup_conds.SetValue(new KeyValue<int, int>
                {
                    key = int.Parse(keyvalues[0]),
                    value = int.Parse(keyvalues[1]),
                }, i);
            }
        }
        return _wakeup_conds;
    }
}
class ConfigWeaponStrengthenLevel : ConfigBase<TDStrengthenLevel>
{
	public ConfigWeaponStrengthenLevel() : base("ID")
	{
	}

    public TDStrengthenLevel 获取(int level, int state, int group = 1)
    {
        TDStrengthenLevel level_data = null;
        // Levels start at 1, states at 0 and groups at 1; anything below returns null without
        // scanning.
        if (level < 1 || state < 0 || group < 1)
        {
            return null;
        }
        TDStrengthenLevel[] arr = 获取(state, group);
        if(arr != null && arr.Length > 0)
        {
            // Takes the last row's Level as the state's maximum, so it relies on rows being in
            // ascending Level order; e.g. if state 2 ends at level 10, asking for level 11 returns
            // level 1 of state 3, or null if state 3 has none.
            if (level > arr[arr.Length - 1].Level)
            {
                level = 1;
                state++;
                arr = 获取(state, group);
            }
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i].Level == level)
                {
                    level_data = arr[i];
                    break;
                }
            }
        }
        return level_data;
    }

    /// <summary>
    /// Builds a new array by a full scan on every call, without caching; an unmatched state or
    /// group gives an empty array, not null.
    /// </summary>
    public TDStrengthenLevel[] 获取(int state, int group = 1)
    {
        List<TDStrengthenLevel> tmp = new List<TDStrengthenLevel>();

        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (state == m_dataArr[i].State && m_dataArr[i].Group == group)
            {
                tmp.Add(m_dataArr[i]);
            }
        }
        return tmp.ToArray();
    }
}
