using System;
/// <summary>
/// 英雄训练
/// </summary>
[Serializable]
public class ConfigHeroTrainLine
{
    public int ID;

    public int HeroID;

    public string GameRule;

    public int MapGroup;

    public string TrainIcon;
    /// <summary>
    /// 任务ID
    /// </summary>
    public int MissionId;
    /// <summary>
    /// 英雄训练地图的关卡Dummy类名
    /// </summary>
    public string ChapterName;
}
/// <summary>
/// 英雄训练 配置
/// </summary>
public class ConfigHeroTrain : ConfigBase<ConfigHeroTrainLine> {

    /// <summary>
    /// Rows are keyed by ID.
    /// </summary>
    private ConfigHeroTrain() : base("ID") { }
}
