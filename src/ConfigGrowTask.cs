using System;
/// <summary>
/// 等级任务配置行
/// </summary>
[Serializable]
public class ConfigGrowTaskLine
{
    public int Level;
    public string[] OpenFunc;
    public int SortID;
}
/// <summary>
///  等级任务
/// </summary>
public class ConfigGrowTask : ConfigBase<ConfigGrowTaskLine>
{
    /// <summary>
    /// Rows are keyed by Level, one row per level.
    /// </summary>
    public ConfigGrowTask() : base("Level") { }
}
