/*
 * Declares rank list filter rows and a table keyed by "FliterName". The table selects filters by
 * FliterMode and can narrow them further by ShowMode.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigRankListFliterLine
{
    public string FliterName;
    public int FliterMode;
    public string FliterDisplayName;
    public bool NeedFliter1;
    public bool NeedFliter2;
    public int ShowMode;
}

public class ConfigRankListFliter : ConfigBase<ConfigRankListFliterLine> {
    private ConfigRankListFliter() : base("FliterName")
    {
    }

    /// <summary>
    /// Returns every row whose FliterMode equals mode, in array order, or an empty array if there
    /// are none.
    /// </summary>
    public ConfigRankListFliterLine[] GetConfigByMode(int mode)
    {
        List<ConfigRankListFliterLine> list = new List<ConfigRankListFliterLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].FliterMode == mode)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Adds a show filter in which ShowMode 0 matches any show. Example: for mode 1 and show 2,
    /// rows with ShowMode 2 or 0 are kept and a row with ShowMode 3 is dropped.
    /// </summary>
    public ConfigRankListFliterLine[] GetConfigByModeByShow(int mode, int show)
    {
        List<ConfigRankListFliterLine> list = new List<ConfigRankListFliterLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].FliterMode == mode && ((this.m_dataArr[i].ShowMode == show) || (this.m_dataArr[i].ShowMode == 0)))
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list.ToArray();
    }
}
