/*
 * Character table with one row per character, holding stats, movement, camera, skill, weapon and
 * skin IDs, sound and UI assets, and the client class names used for it. Rows are keyed by ID and
 * include non-hero characters: IsHero separates player heroes, and the count and list queries keep
 * only rows with it set. The name lookups return the first row in table order whose field matches
 * exactly, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 英雄配置行
/// </summary>
[Serializable]
public class ConfigHeroLine
{
    public int ID;
    public int Type;
	public string DispName;
	public int MaxHP;
	public int MaxShield;
	public int MaxArmor;
	public float StandMoveSpeed;
	public float CrouchMoveSpeed;
	public float LRMoveSpeedAdd;
	public float LRMoveSpeedAcc;
	public int Skill1;
	public int Skill2;
	public int Skill3;
	public int Skill4;
	public int Skill5;
	public int Skill6;
	public int SkillPassive;
    public int[] SkillDispArr;
	public string Icon;
	/// <summary>
	/// The Vector3 fields use UnityEngine's type, so each value holds an x, y and z.
	/// </summary>
	public Vector3 SceneCameraPos;
	public Vector3 HeroCameraPos;
	public Vector3 HeroCameraRot;
	public int FVCameraFOV;
	public int Model;
    public bool HasWing;
    public float JumpHeight;
    public float StandHeight;
    public float CrouchHeight;
    public int Difficulty;
    public int Goodat;
    public string SpecialUI;
    /// <summary>
    /// 专用速度
    /// </summary>
    public EptFloat SpeedModify;

    public float Gravity;

    public int JumpShakeId;
    public float JumpShakeDecay;
    public string NameIcon;
    public string JumpSoundFx;
    public string GoundSoundFx;
    public string StepSoundFx;
    public int StepSoundCount;
    public float StepTime;

    public string UIHitPath;
    public string UIHitHeadPath;
    public float UIHitTime;
    public float HitPlayTime;
    

    /// <summary>
    /// 主角控制器类名
    /// </summary>
    public string ClientClassMain;

    /// <summary>
    /// 其他角色类名
    /// </summary>
    public string ClientClassOther;
    /// <summary>
    /// 技能管理器类名
    /// </summary>
    public string ClientClassSkillManager;

    /// <summary>
    /// Weapons, Skills and Skins are per-character arrays. The Default fields below are used when
    /// the matching one is empty.
    /// </summary>
    public int[] Weapons;
    public int[] Skills;
    public int[] Skins;
    /// <summary>
    /// 武器为空时用的默认皮肤
    /// </summary>
    public int DefaultWeaponSkin;
    /// <summary>
    /// 技能为空时用的默认技能
    /// </summary>
    public int DefaultSkill;
    /// <summary>
    /// 英雄为空时用的默认皮肤
    /// </summary>
    public int DefaultHeroSkin;
    public string Story;
    /// <summary>
    /// 夺控选择
    /// </summary>
    public string SelectHeroSound;
    /// <summary>
    ///夺控发现敌人
    /// </summary>
    public string OccupySoundFindEnamy;
    /// <summary>
    /// 夺控宣告占领
    /// </summary>
    public string OccupySoundToFriend;
    /// <summary>
    /// 排行榜 有 战士 射手 辅助
    /// </summary>
    public string TypeDes;
    /// <summary>
    /// 临时加的用于查询排行榜的英雄战绩的JSON时用的英雄名字
    /// </summary>
    public string RankListName;
    /// <summary>
    /// 是不是英雄，不是的是敌军
    /// </summary>
    public bool IsHero;
    /// <summary>
    /// 英雄死了重生时间
    /// 秒
    /// </summary>
    public int RecoverWait;
    /// <summary>
   /// 购买第二英雄引导获取
   /// </summary>
    public string GetWay;

    public float assistSelectTargetHeight;

    public string[] FreeSoundFx;

}
/// <summary>
/// 配置 英雄信息
/// </summary>
public class ConfigHero : ConfigBase<ConfigHeroLine>
{
    private ConfigHero() : base("ID") { }
    /// <summary>
    /// 根据英雄排行游戏模式的名字，获取英雄的npc表的ID
    /// </summary>
    public ConfigHeroLine GetCfgByHeroRankName(string rankName)
    {
        // Compares RankListName for an exact match and returns the whole row, not only its ID.
        // Returns null when nothing matches.
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if(m_dataArr[i].RankListName == rankName)
            {
                return m_dataArr[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取总英雄数量
    /// </summary>
    public int GetHeroNumber()
    {
        // Counts only rows with IsHero set; rows where it is false are left out of the count.
        List<ConfigHeroLine> lstResult = new List<ConfigHeroLine>();
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].IsHero)
            {
                lstResult.Add(m_dataArr[i]);
            }
        }
        return lstResult.Count;
    }
    /// <summary>
    /// Returns a new array on each call holding only the IsHero rows, in table order.
    /// </summary>
    public ConfigHeroLine[] GetHeroList()
    {
        List<ConfigHeroLine> lstResult = new List<ConfigHeroLine>();
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].IsHero)
            {
                lstResult.Add(m_dataArr[i]);
            }
        }
        return lstResult.ToArray();
    }
    /// <summary>
    /// Looks up a row by DispName rather than by ID, and returns the first exact match or null.
    /// </summary>
    public ConfigHeroLine GetHeroBuyName(string name)
    {
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].DispName == name)
            {
                return m_dataArr[i];
            }
        }
        return null;
    }

}
