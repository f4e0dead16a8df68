/*
 * Defines buff definitions keyed by ID. Each row bundles damage and healing multipliers, duration,
 * effect and sound resources, icon and mask display, a camera FOV factor, interrupt lists, and
 * EptInt limit flags covering movement, turning, jumping, firing, skills and healing. The class
 * adds no lookup logic of its own beyond ConfigBase.
 */
using System;
using UnityEngine;

[Serializable]
public class TDBuffInfo
{
	public int ID;

	public float DamageRate;

	public int MaxHP;

	public float Time;

	public int EffectType;

	public string MPEffectArg;

	public string OPEffectArg;

	public string MPEffectScene;

	public int IsCancelHitBack;

	public string Desc;

	public int IconValue;

	public string BuffIcon;

	public string BuffMask;

	/// <summary>
	/// Vector2 offset applied to BuffMask.
	/// </summary>
	public Vector2 BuffMaskOffset;

	public string BuffText;

	public string Name;

	public float Fov; //视野 单位为百分点 默认为100 表示按照用户设置的Fov值 如800即为用户所设Fov的8倍

	public float DotaPveDamageRate;  //dotaPve 玩法下的伤害倍率

	public float DotaPvpDamageRate;  //dotaPvp 玩法下的伤害倍率

	public float TeammateCure;		//对队友治疗倍率

	public float StandMoveSpeed;  //驻足时的移速倍率

	public int BuffPosType;

	public string OPEffectSlot;

	public bool IsRotateByPlayer;
	
	public int[] BreakSkillArr;

	public int[] BreakBuffArr; //新增的buff和BreakSkillArr 效果相同

	public EptInt LimitMove;

	public EptInt LimitTurn;

	public EptInt LimitJump;

	public EptInt LimitFire;

	public EptInt LimitSkill;

	public EptInt StopCure;

	public string Sound;

	public float SoundGap;

	public bool LoopSound;

	public string[] HpBarUIArr;

	public string SceneCameraMode;
}

public class ConfigBuff : ConfigBase<TDBuffInfo>
{
	public ConfigBuff() : base("ID")
	{

	}
}
