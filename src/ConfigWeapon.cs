/*
 * Defines the weapon row for a hero: clip and ammo counts, model and fire mode, switch and reload
 * timing with their animations, icons and button text, reload break and parallel rules,
 * first-person camera animations and reload effects. Rows are loaded into a ConfigBase table
 * through a private constructor.
 */
using System;

[Serializable]
public class ConfigWeaponLine
{
    public int HeroID;													//英雄ID
    public int ID;							                            //枪械ID
    public string DispName;												//枪械显示名称
    public string ClientClass;											//客户端类
    /// <summary>
    /// ClipSize, the two bullet counts and BulletFight are plain ints; only the timing fields use
    /// EptFloat.
    /// </summary>
    public int ClipSize;												    //弹夹容量
    public int Bullet1;													//背包弹夹数量
    public int Bullet2;													//备用子弹数量
    public int BulletFight;												//交战子弹数量
    public string WeaponUnit1;											//武器节点
    public string WeaponUnit2;											//武器扩充节点
    public int WeaponModel;											    //武器模型
    public int FireMode;												    //开火模式
    public EptFloat SwitchTime;											//切换时间
    /// <summary>
    /// Switch and reload animations each come as a generic name plus fv and tv variants.
    /// </summary>
    public string SwitchAni;												//切换动作
    public string SwitchAniFV;											//切换动作（fv）
    public string SwitchAniTV;											//切换动作（tv）
    public EptFloat ReloadTime;											//换弹时间
    public string ReloadAni;												//换弹动作
    public string ReloadAniFV;											//换弹动作（fv）
    public string ReloadAniTV;											//换弹动作（tv）
    public string WeaponIcon;											//武器图标
    public string LeftButtonDesc;										//按键描述
    public string RightButtonDesc;										//按键描述2
    public string CrosshairIcon;
    public EptFloat ReloadBreakTime;										//换弹打断检测时间
    /// <summary>
    /// Reload break and parallel rules are string arrays, shaped like the skill phase break and
    /// parallel lists.
    /// </summary>
    public string[] ReloadBreakRule;										//换弹打断规则
    public string[] ReloadParallel;										//换弹并行规则
    public string ReloadSoundFx;                                        //换弹音效
    public string CameraIdleAni;                                        // 第一人称站立动作
    public string CameraWalkAni;                                        // 第一人称跑动动作
    public string ReloadEffectName;                                          // 换弹fv模型特效名
    public string ReloadEffectSlot;                                          // 换弹fv模型特效挂点
}


public class ConfigWeapon : ConfigBase<ConfigWeaponLine>
{
    private ConfigWeapon() : base("Key") { }
}
