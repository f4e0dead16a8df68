using System;

[Serializable]
public class ConfigTimerBoxTypeLine
{
	public int				ID;							    //序号
	public string			BoxType;						//宝箱类型	
	public int				OpenTimeNeeded;					//开启本类型计时宝箱需要时间(单位：分钟)		
	public string			Icon;						    //宝箱封面资源	
}

/// <summary>
/// Rows are keyed by ID; OpenTimeNeeded is in hours, as the win box screens show it.
/// </summary>
public class ConfigTimerBoxType : ConfigBase<ConfigTimerBoxTypeLine>
{
	private ConfigTimerBoxType():base("ID"){}
}
