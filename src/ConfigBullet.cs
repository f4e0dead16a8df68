using System;
using UnityEngine;

[Serializable]
public class ConfigBulletLine
{
	public bool ForbidHeadShot;

	/// <summary>
	/// 特效
	/// </summary>
	public string SoundFx;

	/// <summary>
	/// id  id
	/// </summary>
	public int ID;

	public int HeroID;

	public string DispName;

	/// <summary>
	/// ClassName
	/// </summary>
	public string Class;

	/// <summary>
	/// 子弹作用目标
	/// </summary>
	/// <remarks>
	/// -1: 所有目标
	/// 0 : 敌人
	///	1 : 队友
	///	2 : 自己
	///	3 : 除自己
	///	4 : 除敌人
	///	5 : 敌我
	///	6 : 除己
	///	7 : 敌
	///	8 : 敌除己
	///	9 : 怪物
	///	10 : 自身以及怪物
	///	11 : 队伍
	///	12 : 我和队友
	///	13 : 非自身
	///	14 : 除非自身
	/// </remarks>
	public int DamageTarget;

	/// <summary>
	/// 最大伤害 单位点血
	/// </summary>
	public float DamageMax;

	/// <summary>
	/// 最小伤害 单位点血
	/// </summary>
	public float DamageMin;

	/// <summary>
	/// 最远伤害距离 单位东立厘米
	/// </summary>
	public float DamageMaxDis;

	/// <summary>
	/// 最近伤害距离 单位东立厘米
	/// </summary>
	public float DamageMinDis;

    /// <summary>
    /// 冷却时间
    /// </summary>
    public EptInt TimeCD;

	/// <summary>
	/// 子弹作用目标
	/// </summary>
	/// <remarks>true：范围伤害// false 直接伤害</remarks>
	public bool BoomDamage;

	/// <summary>
	/// 增加手雷跳起后爆炸的技能，增加此字段，默认值为0，需要哪种武器在子弹中填入其武器ID对应的数控值。
	/// </summary>
	public int UseClipWeapon;

	/// <summary>
	/// 增加该数值所对应的武器弹量减少兑换表
	/// </summary>
	public int UseClipCount;

	/// <summary>
	///true 自身也会受到伤害
	/// </summary>
	public bool HurtSelf;

	/// <summary>
	/// 是否穿墙
	/// </summary>
	public int PenetrateWall;

	/// <summary>
	/// 子弹散射ID
	/// </summary>
	public int SpreadID;

	/// <summary>
	/// 开枪时摄像机振动ID
	/// </summary>
	public int CameraShakeID;

	/// <summary>
	/// 子弹击中墙壁时也能屏幕震动
	/// </summary>
	public int CameraShakeID2;

	/// <summary>
	/// 炸弹（含火箭弹）的碎片数量
	/// </summary>
	public int Shrapnel;

	/// <summary>
	/// 弹夹种类
	/// </summary>
	public int ClipType;

	/// <summary>
	/// 炸弹跳起来之后延迟爆炸的时间（先跳起来，再延迟爆炸，最后表现为爆炸以后横向飘起来效果）
	/// </summary>
	public int DelayTime;

	/// <summary>
	/// 子弹速度
	/// </summary>
	public float Speed;

	/// <summary>
	/// 开枪动画
	/// </summary>
	public string[] FireAni;

	/// <summary>
	/// 人类男
	/// </summary>
	public string[] FireAniHM;

	/// <summary>
	/// 人类女
	/// </summary>
	public string[] FireAniHO;

	/// <summary>
	/// 枪口火焰特效对应数组
	/// </summary>
	public string[] GunFireEffect;

	/// <summary>
	/// 枪口火焰绑定对应数组
	/// </summary>
	public string[] GunFireSlot;

	/// <summary>
	/// 弹壳特效
	/// </summary>
	public string CartridgeEffect;

	/// <summary>
	/// 子弹绑定点
	/// </summary>
	public string CartridgeSlot;

	/// <summary>
	/// 人物动作编号，增加手雷跳起后爆炸的技能，增加此字段指定人物跳起是使用对应动画，默认值为0，需要指定自定义终值的为1
	/// </summary>
	public int MotionID;

	/// <summary>
	/// 子弹打出后出现的Effect
	/// </summary>
	public string Model;

	/// <summary>
	/// 第三人称为此模型
	/// </summary>
	public string Model2;

	/// <summary>
	/// 特效频率
	/// </summary>
	public int BulletEffectFrequency;

	/// <summary>
	/// 火箭弹击中目标后出现的目标特效
	/// </summary>
	public string HitEffect;

	/// <summary>
	/// 施放引导时间
	/// </summary>
	public float CastTime;

	/// <summary>
	/// 施放时间
	/// </summary>
	public float SwingTime;

	/// <summary>
	/// 施法后摇
	/// </summary>
	public float BackSwingTime;

	/// <summary>
	/// 在施放引导时被哪些技能/buff（原文：等类型攻击）打断
	/// </summary>
	public string[] CastBreak;

	/// <summary>
	/// 引导结束后被哪些技能/buff（原文：等类型攻击）打断
	/// </summary>
	public string[] SwingBreak;

	/// <summary>
	/// 施放后摇时被哪些技能/buff（原文：等类型攻击）打断
	/// </summary>
	public string[] BackSwingBreak;

	/// <summary>
	/// 服务端用
	/// </summary>
	public string[] RarallelRule;

	/// <summary>
	/// 辅助释放瞄准图标
	/// </summary>
	public string BulletIcon;

	/// <summary>
	/// 子弹特效父节点，空表示none
	/// </summary>
	public string BulletFxSlot;

	public int SoundTarget;

	public int SoundCount;

	public int SoundRepeatCount;

	public string ExplodeSound;

	/// <summary>
	/// MinPowerOnTime and MaxPowerOnTime set the charge time range, and MaxDamageFactor scales
	/// damage.
	/// </summary>
	public float MinPowerOnTime;

	public float MaxPowerOnTime;

	public float MaxDamageFactor;

	public bool is_instance;

	public bool FightDamage;

	public int HitBackId;

	public int HitTargetShake;

	/// <summary>
	/// 第一人称动画
	/// </summary>
	public string[] FVMountEffect;

	/// <summary>
	/// 第三人称动画
	/// </summary>
	public string[] TVMountEffect;

	/// <summary>
	/// 特效挂在人身上的时间
	/// </summary>
	public float timeOut;
	
	/// <summary>
	/// 子弹造成伤害时需要根据不同的子弹ID掌握不同技能
	/// </summary>
	public int SkillID;

	/// <summary>
	/// 第三人称攻击受击播放动作
	/// </summary>
	public string BeHitAction;

	/// <summary>
	/// 强制显示命中
	/// </summary>
	public bool ForceShowHitInfo;

	/// <summary>
	/// 射线碰撞校正开关设定
	/// </summary>
	public bool HitRayCheck;

	/// <summary>
	/// 重复发射子弹数量
	/// </summary>
	public int RepeatCount;

	/// <summary>
	/// 重复发射子弹时间间隔
	/// </summary>
	public float RepeatInterval;

	/// <summary>
	/// 受击目标特效
	/// </summary>
	public string BeHitSoundFx;

}


/// <summary>
/// Bullet rows keyed by ID.
/// </summary>
public class ConfigBullet : ConfigBase<ConfigBulletLine>
{
	private ConfigBullet() : base("ID")
	{

	}
}
