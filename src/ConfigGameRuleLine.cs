using System;

[Serializable]
public class ConfigGameRuleLine
{
    public string Type;
    public string GameType;
    public string Mode_Name;
    public string BonusTimeType;
    public int CampPlayersMax;
    /// <summary>Fewest players a camp needs for the battle to start.</summary>
    public int CampPlayersMin;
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
    /// <summary>Seconds a round is played.</summary>
    public float Time_play;
    /// <summary>How the battle is won ("playerkill": by one player's kills; otherwise by the camp).</summary>
    public string WinType;
    public float ReviveTime;
    public int RescueWaitTime;
    /// <summary>Seconds without input before the player is kicked; 0 turns the check off.</summary>
    public float KickOutTime;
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
