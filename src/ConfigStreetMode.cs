/*
 * Defines street mode rows with display, rule, group and week, level and time limit data, in a
 * ConfigBase table keyed by ModeId.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigStreetModeLine
{
    public int ModeId;
    public string DisplayName;
    public string ModeNum;
    public string ModeBg;
    public string[] GameRule;
    public bool IsInGrid;
    public string ModeRule;
    public int Group;
    public string OpenTips;
    public int[] WeekLimit;
    public int[] LevelLimit;
    public string TimeLimit;
}

public class ConfigStreetMode : ConfigBase<ConfigStreetModeLine>
{
    public ConfigStreetMode() : base("ModeId") { }

    /// <summary>
    /// Returns a new array of the IsInGrid rows in table order on each call; it is empty when no
    /// row is flagged.
    /// </summary>
    public ConfigStreetModeLine[] GetConfigShowInGrid()
    {
        List<ConfigStreetModeLine> list = new List<ConfigStreetModeLine>();
        for (int i = 0; i < m_dataArr.Length; i ++) {
            if (m_dataArr[i].IsInGrid) {
                list.Add(m_dataArr[i]);
            }
        }
        return list.ToArray();
    }

}
