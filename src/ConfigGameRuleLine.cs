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
    /// <summary>Seconds the settlement screen lets players rate each other.</summary>
    public float Time_praise;
    /// <summary>Seconds the settlement screen shows the results after the rating.</summary>
    public float Time_settlement;
    /// <summary>Seconds a round is played.</summary>
    public float Time_play;
    /// <summary>How the battle is won ("playerkill": by one player's kills; otherwise by the camp).</summary>
    public string WinType;
    public float ReviveTime;
    /// <summary>Seconds to revive in 6v6 matches.</summary>
    public float OverReviveTime;
    public int RescueWaitTime;
    /// <summary>Seconds without input before the player is kicked; 0 turns the check off.</summary>
    public float KickOutTime;
    /// <summary>Seconds the killer's info stays on screen after the main hero dies.</summary>
    public float WatchTime;
    /// <summary>Milliseconds a revived hero is protected from damage.</summary>
    public float GodTime;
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
