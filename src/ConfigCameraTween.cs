using System;
using UnityEngine;

/// <summary>
/// 镜头摇摆配置表
/// </summary>
[Serializable]
public class ConfigCameraTweenLine
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 位移摇摆范围，x和z是水平位移系数范围，y是垂直位移系数范围
    /// </summary>
    /// <remarks>
    /// 实际位移=实际距离*这个系数
    /// </remarks>
    public Vector3 Pos;
    /// <summary>
    /// 位移加速度
    /// </summary>
    public float PosA;
    /// <summary>
    /// 位移回弹力加速系数
    /// </summary>
    public float PosK;
    /// <summary>
    /// 位移行程(速度最大值将被此值限制)
    /// </summary>
    public float PosT;
    /// <summary>
    /// 位移行程上限(应为PosT的数倍，保证速度最大值不被限制)
    /// </summary>
    public float PosMaxt;
    /// <summary>
    /// 位移时间差(错落摇摆)
    /// </summary>
    public float PosDelay;
    /// <summary>
    /// 转动角度范围，x和z为俯仰角系数范围，y为偏航角系数范围
    /// </summary>
    /// <remarks>
    /// 实际角度=最大角度*这个系数
    /// </remarks>
    public Vector3 Rot;
    /// <summary>
    /// 转动加速度(度/(秒*秒))
    /// </summary>
    public float RotA;
    /// <summary>
    /// 转动回弹力加速系数
    /// </summary>
    public float RotK;
    /// <summary>
    /// 转动行程(速度最大值将被此值限制)(度/秒)
    /// </summary>
    public float RotT;
    /// <summary>
    /// 转动行程上限(应为RotT的数倍，保证速度最大值不被限制)(度/秒)
    /// </summary>
    public float RotMaxt;
    /// <summary>
    /// 转动时间差(错落摇摆)
    /// </summary>
    public float RotDelay;
}


/// <summary>
/// Camera sway rows keyed by ID.
/// </summary>
public class ConfigCameraTween : ConfigBase<ConfigCameraTweenLine>
{
	private ConfigCameraTween()
		: base("ID")
	{

	}
}
