using System;
using UnityEngine;

/// <summary>
/// 子弹击中材质效果表
/// </summary>
[Serializable]
public class ConfigBulletHitMaterialEffLine
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 视角击中效果列表
    /// </summary>
    public string[] HitEffect;
    /// <summary>
    /// 非视角击中效果列表
    /// </summary>
    public string[] HitEffectOP;
    /// <summary>
    /// 击中的音效
    /// </summary>
    public string[] HitSound;
    /// <summary>
    /// 是否子弹打中视角友方的队友时，不显示打中的效果
    /// </summary>
    public bool FVFriendNoShow;
}


public class ConfigBulletHitMaterialEff : ConfigBase<ConfigBulletHitMaterialEffLine>
{
	private ConfigBulletHitMaterialEff()
		: base("ID")
	{

	}
}
