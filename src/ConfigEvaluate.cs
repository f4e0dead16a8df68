/*
 * Rating rows keyed by Type, each with Best, Better and Good thresholds, a Group, a rank key and a
 * description.
 */
using System;
/// <summary>
/// 评价配置行
/// </summary>
[Serializable]
public class ConfigEvaluateLine {

    public string Type;
    public float Best;
    public float Better;
    public float Good;
    public int Group;

    public string RankKey;
    public string Description;
}
public class ConfigEvaluate : ConfigBase<ConfigEvaluateLine> {

    public ConfigEvaluate() : base("Type") {}
}
