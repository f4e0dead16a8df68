/*
 * Defines the skill row read by the client: cooldown, energy use, first- and third-person effects
 * with their follow paths, UI effects, action and sound data, and timing for the cast, swing and
 * back swing phases with break and parallel condition lists. The rows sit in a ConfigBase table
 * keyed by ID.
 */
using System;

[Serializable]
public class TDSSKillInfo
{
    public int ID;														///< ID
    public float CD;
    public string Name;													///< "技能名称"
    public string Param;													///< 参数列表
    public string ClientClass;											///< 客户端类型
    public int CDClearType;												///< 技能CD清除类型(被杀、拾取、弃用武器)
    public int UsePower;													///< 使用能量值
    public string FVClientEffect;											///< 第一人称客户端效果
    public string TVClientEffect;											///< 第三人称客户端效果

    public bool ClientEffectFollowPlayer;									///< 客户端效果是否跟随玩家

    public string FVClientEffectFollowPath;								///< 第一人称客户端效果跟随节点路径

    public string TVClientEffectFollowPath;								///< 第三人称客户端效果跟随节点路径

    /// <summary>
    /// The FV and TV player effects are string arrays, unlike the single-string client effects
    /// above.
    /// </summary>
    public string[] FVPlayerEffect;											///< 第一人称动作结束后玩家要呈现的效果

    public string[] TVPlayerEffect;											///< 第三人称动作结束后玩家要呈现的效果

    public string FVUIEffect;												///< 第一人称UI动画特效

    public string FVUIEffectPath;											///< 第一人称UI动画特效挂接路径

    public string SkillAction;												///< 施法角色技能动作

    /// <summary>
    /// MpDelayTime and ActionTime are ints, while the phase times below are floats.
    /// </summary>
    public int MpDelayTime;	// 技能特效延迟时长											///< 动作特效延时时长

    public int ActionTime;												///< 技能动作时长

    public string SkillIcon;												///< 虚拟按键

    public string SkillShortcut;											///< 技能快捷键

    public string SkillDesc;												///< 技能说明


    // ----- 技能时间节点 -----
    public float CastTime;													///< 施法时间

    public float SwingTime;												///< 出招时间

    public float BackSwingTime;											///< 收招时间

    public bool NeedCancel;                                             ///< 是否技能需取消,主动技能button是否可点判断

    /// <summary>
    /// Break and parallel lists come as one pair per phase, each a string array.
    /// </summary>
    public string[] CastBreak;												///< 施法时间被打断条件

    public string[] SwingBreak;											///< 出招时间被打断条件

    public string[] BackSwingBreak;										///< 收招间被打断条件

    public string[] CastParallel;											///< 施法时间并行条件

    public string[] SwingParallel;											///< 出招时间并行条件

    public string[] BackSwingParallel;										///< 收招间并行条件
    public string CfgParms;
    public int[] SkillEnergy;

    public int UltimateSkill;

    public string SkillSound; //技能音效
    public string[] SkillSoundFx;
}


public class ConfigSSkill : ConfigBase<TDSSKillInfo>
{
    public ConfigSSkill() : base("ID") { }
}
