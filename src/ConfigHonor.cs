/*
 * Honor table rows with a runtime currentTime value; both lookups write into the shared rows, so
 * one call's result carries state into the next.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 荣誉表
/// </summary>
[System.Serializable]
public class ConfigHonorLine
{
    public int ID;
    public string Name;
    public string Reason;
    public int Level;
    public int MaxTime;
    public string Icon;
    public string SmallIcon;
    public string Desc;
    public int currentTime;
}

public class ConfigHonor : ConfigBase<ConfigHonorLine>
{
    private ConfigHonor() : base("ID") { }

    public ConfigHonorLine[] GetLinesDefault()
    {
        // Keeps the first row of each run of equal Reason values and resets its currentTime to 0,
        // so Reasons A,A,B,A yield rows 0, 2 and 3.
        List<ConfigHonorLine> lines = new List<ConfigHonorLine>();
        int i = 0;
        // Indexing row zero throws on an empty table.
        m_dataArr[0].currentTime = 0;
        lines.Add(m_dataArr[0]);
        for (int j = 0; j < m_dataArr.Length; j++)
        {
            if (lines[i].Reason != m_dataArr[j].Reason)
            {
                m_dataArr[j].currentTime = 0;
                lines.Add(m_dataArr[j]);
                i++;
            }
        }
        return lines.ToArray();
    }

    public ConfigHonorLine GetCfg(string reason, int time)
    {
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            // Returns the first row in table order with this reason and MaxTime at most time,
            // storing time on it; no match returns null.
            if (reason == m_dataArr[i].Reason && time >= m_dataArr[i].MaxTime)
            {
                m_dataArr[i].currentTime = time;
                return m_dataArr[i];
            }
        }
        return null;
    }
}
