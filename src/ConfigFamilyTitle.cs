using System;
/// <summary>
/// 家族职位配置行
/// </summary>
[Serializable]
class ConfigFamilyTitleLine
{
    public int ID;
    /// <summary>
    /// 职位名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 开始允许改变此状态的称谓职位
    /// </summary>
    public string FromTitle;
    /// <summary>
    /// 允许变成目标称谓职位
    /// </summary>
    public string ToTitle;
}
/// <summary>
/// 联盟的职位权限
/// </summary>
class ConfigFamilyTitle : ConfigBase<ConfigFamilyTitleLine>
{
	/// <summary>
	/// Rows are keyed by ID; the class has internal access and a public constructor.
	/// </summary>
	public ConfigFamilyTitle() : base("ID") {}
}
