/*
 * Declares rank seasons as start and end timestamps, and finds the season that contains the
 * current time.
 */
using System;

[Serializable]
public class ConfigRankSeasonLine
{
    public int Season;
    public int StartTime;
    public int EndTime;
}

public class ConfigRankSeason : ConfigBase<ConfigRankSeasonLine> {
    private ConfigRankSeason() : base("Season")
    {
    }

    /// <summary>
    /// Reads the loaded table through ConfigManager and returns the first season where StartTime
    /// &lt;= now &lt;= EndTime, with both bounds inclusive. Returns null when the current time lies
    /// outside every season. If seasons overlap, the earlier row wins.
    /// </summary>
    public static ConfigRankSeasonLine GetNowSeason()
    {
        int nowTimeStamp = TimeUtil.GetNowTimeStamp();
        ConfigRankSeasonLine[] lineArray = ConfigManager.GetConfig<ConfigRankSeason>().m_dataArr;
        for (int i = 0; i < lineArray.Length; i++)
        {
            ConfigRankSeasonLine line = lineArray[i];
            if ((nowTimeStamp <= line.EndTime) && (nowTimeStamp >= line.StartTime))
            {
                return line;
            }
        }
        return null;
    }
}
