/*
 * Looks up weapon awakening rows, either every row for one weapon or the single row for a weapon
 * at one awaken level. The list lookup scans the inherited m_dataArr for a weapon id and keeps the
 * matches in _data_map. The level lookup is built on the list lookup, so both share that cache.
 */
using System.Collections.Generic;
class ConfigWeaponAwaken : ConfigBase<TDWeaponAwaken>
{
    /// <summary>
    /// Cache keyed by weapon id; a weapon with no matching rows is never stored, so each call for
    /// it scans the array again.
    /// </summary>
    Dictionary<int, List<TDWeaponAwaken>> _data_map = new Dictionary<int, List<TDWeaponAwaken>>();
    public ConfigWeaponAwaken() : base("Id") { }

    /// <summary>
    /// Returns a new array copied from the cached list, so callers cannot change the cache; returns
    /// null for a non-positive id or when no row matches.
    /// </summary>
    public TDWeaponAwaken[] 获取(int weaponId)
    {
        List<TDWeaponAwaken> data_arr = null;
        if(weaponId > 0)
        {
            if (_data_map.ContainsKey(weaponId))
            {
                data_arr = _data_map[weaponId];
            }
            else if (m_dataArr != null && m_dataArr.Length > 0)
            {
                for (int i = 0; i < m_dataArr.Length; i++)
                {
                    if (m_dataArr[i].WeaponId == weaponId)
                    {
                        if(data_arr == null)
                        {
                            data_arr = new List<TDWeaponAwaken>();
                            _data_map[weaponId] = data_arr;
                        }
                        data_arr.Add(m_dataArr[i]);
                    }
                }
            }
        }
        if(data_arr == null) return null;
        return data_arr.ToArray();
    }

    /// <summary>
    /// Returns the first row, in table order, whose AwakenLevel matches, or null when the weapon
    /// has no rows or none at that level.
    /// </summary>
    public TDWeaponAwaken 获取(int weaponId, int awakenLevel)
    {
        TDWeaponAwaken data = null;
        TDWeaponAwaken[] arr = 获取(weaponId);
        for (int i = 0; arr != null && i < arr.Length; i++)
        {
            if (arr[i].AwakenLevel == awakenLevel)
            {
                data = arr[i];
                break;
            }
        }
        return data;
    }

}
