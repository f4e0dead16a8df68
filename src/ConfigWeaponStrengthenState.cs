/*
 * Defines a weapon strengthening state row with its consume items, and a table that finds a
 * weapon's row for a state. When no row has that exact state, the lookup falls back to the
 * weapon's row for the previous state.
 */
using System;
using UnityEngine;

using System.Xml.Serialization;

[Serializable]
class ConfigWeaponStrengthenStateLine
{
    public int ID;
    public int Weapon;
    public int State;
    public int DisplayStuff;
    public ItemInfo[] Consume;
}

class ConfigWeaponStrengthenState : ConfigBase<ConfigWeaponStrengthenStateLine>
{
    public ConfigWeaponStrengthenState() : base("ID") { }

    public ConfigWeaponStrengthenStateLine 获取(int weaponId, int state)
    {
        ConfigWeaponStrengthenStateLine currentLine = null;
        ConfigWeaponStrengthenStateLine lastLine = null;

        // Stops at the first exact match; otherwise the fallback is the last state - 1 row seen.
        // E.g. asking for state 3 when the weapon lists only states 1 and 2 returns the state 2
        // row, and null if neither exists.
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Weapon == weaponId)
            {
                if (m_dataArr[i].State == state)
                {
                    currentLine = m_dataArr[i];
                    break;
                }
                else if (m_dataArr[i].State == state - 1)
                {
                    lastLine = m_dataArr[i];
                }
            }
        }

        if (currentLine != null)
            return currentLine;
        else
            return lastLine;
    }
}
