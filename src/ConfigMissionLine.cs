using System;

/// <summary>
/// Fields have no initializers, so any the loader leaves unset stay 0 or null.
/// </summary>
[Serializable]
public class ConfigMissionLine
{
    public int ID;
    public int Type;
    public int GroupId;
    public int Index;
    public int HeroId;
    public string Cond;
    public string[] Params;
    public int Count;
    public string Desc;
    public string Icon;
    public string[] ClientParams;
    public string GoSystem;
    public string RewardId;
    public int ActivityAdd;
    public int EVENT;
    /// <summary>
    /// The take times are ints, while Timelimit is a string array.
    /// </summary>
    public int TakeStartTime;
    public int TakeEndTime;
    public string[] Timelimit;
}
