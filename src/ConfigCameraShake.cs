using System;
using UnityEngine;

/// <summary>
/// 子弹射击时镜头抖动配置表
/// </summary>
[Serializable]
public class ConfigCameraShakeLine
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 最小水平偏移
    /// </summary>
    public float[] MinPitch;
    /// <summary>
    /// 最大水平偏移
    /// </summary>
    public float[] MaxPitch;
    /// <summary>
    /// 最小垂直偏移
    /// </summary>
    public float[] MinYaw;
    /// <summary>
    /// 最大垂直偏移
    /// </summary>
    public float[] MaxYaw;
    /// <summary>
    /// 最小缩放
    /// </summary>
    public float[] MinZoom;
    /// <summary>
    /// 最大缩放
    /// </summary>
    public float[] MaxZoom;

    /// <summary>
    /// 后座连开次数最大值
    /// </summary>
    public int RecoilCountMax;
    /// <summary>
    /// 后座连开记数衰减速度(连开次数/秒)
    /// </summary>
    public float RecoilCountDecaySpeed;
    /// <summary>
    /// 后座加速度(度/(秒*秒))
    /// </summary>
    public float RecoilKickAcc;
    /// <summary>
    /// 后座回弹力加速系数
    /// </summary>
    public float RecoilReturnAccFactor;
    /// <summary>
    /// 后座俯仰角度最小值(度)
    /// </summary>
    public float RecoilPitchMin;
    /// <summary>
    /// 后座俯仰角度最大值(度)
    /// </summary>
    public float RecoilPitchMax;
    /// <summary>
    /// 后座偏航角度最小值(度)
    /// </summary>
    public float RecoilYawMin;
    /// <summary>
    /// 后座偏航角度最大值(度)
    /// </summary>
    public float RecoilYawMax;
    /// <summary>
    /// 后座Zoom距离最小值
    /// </summary>
    public float RecoilZoomMin;
    /// <summary>
    /// 后座Zoom距离最大值
    /// </summary>
    public float RecoilZoomMax;
    /// <summary>
    /// 后座对ADS的影响系数
    /// </summary>
    public float RecoilSightsFactor;
}


/// <summary>
/// Camera shake rows keyed by ID.
/// </summary>
public class ConfigCameraShake : ConfigBase<ConfigCameraShakeLine>
{
	private ConfigCameraShake()
		: base("ID")
	{

	}
}
