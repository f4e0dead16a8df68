using System;

[Serializable]
public class ConfigGameRuleLine
{
    public string Type;
    public string GameType;
    public string Mode_Name;
    public string BonusTimeType;
    public int CampPlayersMax;
    public int MaxRound;
    public int WinRound;
    public int WinParam;
    public float CDPer;
    public float SpeedPer;
    public int HeroCountLimit;
    public string HeroLimit;
    public int HeroRandom;
    public float Time_ready;
    public float Time_begin;
    public float Time_done;
    public float ReviveTime;
    public int RescueWaitTime;
    public string[] Music;
    public string[] PreloadRes;

    /// <summary>
    /// Room size over both camps (side 1 and side 2).
    /// </summary>
    public int AllPlayersMax()
    {
        return CampPlayersMax * 2;
    }
}
