/*
 * Hero lineup rules; GetLineupRuleTips checks per-hero-type counts against every active rule and
 * joins the resulting warnings, one per line.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 英雄位置规则
/// </summary>
[System.Serializable]
public class ConfigLineupRuleLine
{
    public int ID;
    public int HeroType;
    public int ShowCount;
    public int MinCount;
    public int MaxCount;
    public string TooLittleSuggest;
    public string TooMuchSuggest;
}

public class ConfigLineupRule : ConfigBase<ConfigLineupRuleLine>
{
    private ConfigLineupRule() : base("ID") { }

    public string GetLineupRuleTips(int teamMemberCount, Dictionary<int, int> heroTypeCountDict)
    {
        // A null count map yields an empty string; an empty map makes every active rule report too
        // few.
        if (heroTypeCountDict == null)
            return string.Empty;
        StringBuilder sb = new StringBuilder();
        int count = 0;
        ConfigLineupRuleLine cfg = null;
        for (int i = 0, imax = m_dataArr.Length; i < imax; i++)
        {
            cfg = m_dataArr[i];
            // A rule applies only once the team has at least ShowCount members.
            if (teamMemberCount >= cfg.ShowCount)
            {
                if (heroTypeCountDict.TryGetValue(cfg.HeroType, out count))
                {
                    // Example: MinCount 1, MaxCount 2 and a count of 3 appends TooMuchSuggest; a
                    // count within the range adds nothing.
                    if (count < cfg.MinCount)
                        sb.AppendLine(cfg.TooLittleSuggest);
                    else if (count > cfg.MaxCount)
                        sb.AppendLine(cfg.TooMuchSuggest);
                }
                else
                {
                    // A hero type missing from the map counts as too few, even when MinCount is 0.
                    sb.AppendLine(cfg.TooLittleSuggest);
                }
            }
        }
        return sb.ToString();
    }
}
