/*
 * Defines training quicken rows, holding times, diamond cost and required VIP level, keyed by
 * Times. The table answers per-VIP questions by scanning the inherited rows in table order.
 */
using UnityEngine;
using System;
using Cross;

[System.Serializable]
class TDStrengthenTrainQuicken
{
    public int Times;
    public int Diamond;
    public int ReqVip;
}

class ConfigWeaponTrainQuicken : ConfigBase<TDStrengthenTrainQuicken>
{
    public ConfigWeaponTrainQuicken() : base("Times") { }

    /// <summary>
    /// Returns the first row in table order whose ReqVip equals the level, not the one with the
    /// highest Times; null if none match.
    /// </summary>
    public TDStrengthenTrainQuicken GetLastQuicken(int vipLevel = 0)
    {
        TDStrengthenTrainQuicken line = null;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (vipLevel == m_dataArr[i].ReqVip)
            {
                line = m_dataArr[i];
                break;
            }
        }
        return line;
    }

    public int GetFreeQuickenTimes(int vipLevel = 0)
    {
        // Stops at the first matching row that costs no diamonds, so the result is only ever 0 or
        // 1.
        int count = 0;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (vipLevel == m_dataArr[i].ReqVip && m_dataArr[i].Diamond == 0)
            {
                count++;
                break;
            }
        }
        return count;
    }

    public int GetTotalQuickenTimes(int vipLevel)
    {
        int times = 0;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Times > times && m_dataArr[i].ReqVip == vipLevel)
            {
                times = m_dataArr[i].Times;
            }
        }
        // Adds 2 to the highest Times found for the VIP level; e.g. rows with Times 1 to 5 give 7,
        // and no matching rows give 2.
        times += 2;
        return times;
    }
}
