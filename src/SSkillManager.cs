/*
 * Holds a hero's skills, built from the hero config's seven slots, and routes key input and
 * network calls to them. Init creates each skill by reflection from its configured client class.
 * Each skill is stored twice: in m_cache by slot index (0–6, with null for empty slots) and in
 * m_skillMap by skill id. For the local main hero, Update polls the six cast keys, and CastSkill
 * checks forbid flags, running state and CheckSkill, then breaks conflicting actions before
 * casting. The id-based methods forward MP/OP use, cancel, chant and attack messages to the
 * matching skill and ignore unknown ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能管理
/// </summary>
public class SSkillManager : IManager
{
    #region Var

    /// <summary>
    /// 以位置做的数据
    /// </summary>
    protected List<SkillBase> m_cache;

    /// <summary>
    /// 以技能Id做的数据
    /// </summary>
    protected Dictionary<int, SkillBase> m_skillMap;

    /// <summary>
    /// 英雄
    /// </summary>
    protected HeroBase m_hero;

    /// <summary>
    /// 释放技能的时间
    /// </summary>
    protected float m_skillactionTime;

    #endregion

    #region Public Method

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init(HeroBase hero, int heroCfgID)
    {
        m_hero = hero;
        // On a null hero the collections stay null, so the null-guarded methods become no-ops.
        if (m_hero == null)
        {
            Logger.Error("SSkillManager.Init, 传了空英雄过来？");
            return;
        }
        m_cache = new List<SkillBase>();
        m_skillMap = new Dictionary<int, SkillBase>();
        // Call order fixes slot indexes: Shift 0, E 1, Q 2, LMB 3, RMB 4, Space 5, passive 6.
        // CatchInput's indexes 0–5 depend on this, so the passive is never cast from keys.
        AddOrSetSkillToDict(hero.heroCfg.Skill1, "Shift", 0);
        AddOrSetSkillToDict(hero.heroCfg.Skill2, "E", 1);
        AddOrSetSkillToDict(hero.heroCfg.Skill3, "Q", 2);
        AddOrSetSkillToDict(hero.heroCfg.Skill4, "LMB", 3);
        AddOrSetSkillToDict(hero.heroCfg.Skill5, "RMB", 4);
        AddOrSetSkillToDict(hero.heroCfg.Skill6, "Space", 5);
        AddOrSetSkillToDict(hero.heroCfg.SkillPassive, "None", 6);
    }

    /// <summary>
    /// 预加载角色动作资源
    /// </summary>
    public void PreLoadActionRes()
    {
        if (m_skillMap == null)
        {
            return;
        }
        foreach (KeyValuePair<int, SkillBase> item in m_skillMap)
        {
            item.Value.PreLoadActionRes();
        }
    }

    /// <summary>
    /// 英雄DIE的逻辑处理
    /// </summary>
    public void OnDead()
    {
        if (m_skillMap == null)
        {
            return;
        }
        foreach (KeyValuePair<int, SkillBase> item in m_skillMap)
        {
            item.Value.OnDead();
        }
    }


    /// <summary>
    /// 复位技能状态
    /// </summary>
    public void ClearState()
    {
        if (m_skillMap == null)
        {
            return;
        }
        foreach (KeyValuePair<int, SkillBase> item in m_skillMap)
        {
            item.Value.ClearState();
        }
    }

    /// <summary>
    /// 添加或者设置技能到字典
    /// </summary>
    /// <param name="skillId">要添加的技能</param>
    /// <param name="actionCode">动作</param>
    /// <param name="index">技能的索引</param>
    private void AddOrSetSkillToDict(int skillId, string actionCode, int index)
    {
        SkillBase newSkill;
        // A duplicate id reuses the existing instance and only adds another action code. Example:
        // if Skill1 and Skill2 share an id, one skill holds "Shift" and "E" and sits at m_cache[0]
        // and m_cache[1].
        if (m_skillMap.ContainsKey(skillId))
        {
            newSkill = m_skillMap[skillId];
        }
        else
        {
            newSkill = CreateSkill(skillId, index);
            if (newSkill != null)
            {
                m_skillMap.Add(skillId, newSkill);
            }
        }
        if (newSkill != null)
        {
            //把动作名字缓存到技能
            newSkill.action.AddActionCode(actionCode);
        }
        // Null is still added so that m_cache positions keep matching slot indexes.
        m_cache.Add(newSkill);
    }

    /// <summary>
    /// 是否在技能动作中
    /// </summary>
    public bool IsInSkillAction()
    {
        // m_skillactionTime is an absolute level time, and 0 means it was never set. Example:
        // UpdateSkillAction(0.5) at time 10 stores 10.5, and this returns true until 10.5.
        if (m_skillactionTime > 0 && m_skillactionTime > Time.timeSinceLevelLoad)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 更新技能
    /// </summary>
    public void UpdateSkillAction(float time)
    {
        m_skillactionTime =  Time.timeSinceLevelLoad + time;
    }

    /// <summary>
    /// HP降到一定程度触发祝你幸福技能
    /// </summary>
    public bool IsHpSong()
    {
        // The key test short-circuits, so the cast and call run only when id 10021 is present. The
        // entry under that id is treated as a ChangeSongSkill.
        return m_skillMap.ContainsKey(10021) && (m_skillMap[10021] as ChangeSongSkill).IsHpSong();
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void ReviveData()
    {
      
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {

    }

    /// <summary>
    /// 释放
    /// </summary>
    public virtual void Release()
    {
        if (m_skillMap != null)
        {
            foreach (var item in m_skillMap)
            {
                item.Value.Release();
            }
        }
    }

    public virtual void Update()
    {
        // Skills are neither updated nor given input while the hero is missing or dead.
        if (m_hero == null || !m_hero.heroData.alive)
        {
            return;
        }

        // Key input is read only for the local main hero and only while PanelSelectHero is closed.
        if (m_hero.isHeroMain && !UIManager.IsOpen<PanelSelectHero>())
        {
            CatchInput();
        }

        Dictionary<int, SkillBase>.Enumerator ite = m_skillMap.GetEnumerator();
        while (ite.MoveNext())
        {
            ite.Current.Value.Update();
        }
    }

    #endregion

    #region Other Method

    /// <summary>
    /// 创建一个技能
    /// </summary>
    /// <param name="skillId">技能Id</param>
    /// <param name="index">技能的索引</param>
    private SkillBase CreateSkill(int skillId, int index)
    {
        // An id of 0 or less marks an empty slot.
        if (skillId <= 0)
        {
            return null;
        }
        TDSSKillInfo skillInfo = SGlobalConfig.skill.GetLine(skillId);
        if (skillInfo == null)
        {
            Logger.Error("找不到技能配置：" + skillId);
            return null;
        }

        //根据服务器下发的技能去创建英雄技能
        string skillSkillClient = skillInfo.ClientClass;
        // An empty ClientClass falls back to plain SkillBase.
        if (ExtendFuncHelper.IsNullOrEmpty(skillSkillClient))
        {
            skillSkillClient = "SkillBase";
        }
        //通过此名称创建对应得对象
        Type type = Type.GetType(skillSkillClient);//获得类型
        // Any failure is caught and logged with the id, and the slot is left empty with null. This
        // covers an unresolved class name, a class not derived from SkillBase, or an exception
        // thrown by Init.
        try
        {
            SkillBase skillScriptObj = Activator.CreateInstance(type) as SkillBase;//创建该类型对应得对象
            skillScriptObj.Init(skillId, m_hero, skillInfo);
            skillScriptObj.SetSkillIndex(index);
            return skillScriptObj;
        }
        catch (Exception error)
        {
            Logger.Error("SSkillManager.CreateSkill, " + skillId + ", " + error);
            return null;
        }
    }

    /// <summary>
    /// 监听输入， 非主玩家发送过来的数据，禁止输入
    /// </summary>
    protected virtual void CatchInput()
    {
        // Because of the else-if chain, only the first pressed control is handled each frame.
        // Slots 3 and 4 treat their settings as mouse-button numbers.
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
        {
            CastSkill(0);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill2))
        {
            CastSkill(1);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill3))
        {
            CastSkill(2);
        }
        else if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill4))
        {
            CastSkill(3);
        }
        else if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill5))
        {
            CastSkill(4);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill6))
        {
            CastSkill(5);
        }
    }

    /// <summary>
    /// 施放技能
    /// </summary>
    /// <param name="index">技能所在的位置</param>
    protected virtual void CastSkill(int index)
    {
        HeroMain heroMain;
        if (m_hero.isHeroMain)
        {
            heroMain = m_hero as HeroMain;
            // Each index is paired with its own forbid flag because && binds tighter than ||. The
            // flags apply only to the main hero.
            if (index == 0 && heroMain.ForbidSkill1 ||
                   (index == 1 && heroMain.ForbidSkill2 ||
                   (index == 2 && heroMain.ForbidSkill3 ||
                   (index == 3 && heroMain.ForbidSkill4 ||
                   (index == 4 && heroMain.ForbidSkill5 ||
                   (index == 5 && heroMain.ForbidSkill6))))))
            {
                return;
            }
        }

        SkillBase skill = m_cache[index];
        if (skill == null)
        {
            return;
        }

        // A press on a skill that is not idle goes to CastRuningSkill instead of starting a new
        // cast.
        if (skill.action.status != EActionStatus.None)
        {
            skill.CastRuningSkill();
            return;
        }

        ESkillCheck ret = skill.CheckSkill();
        if (ret != ESkillCheck.CanCast)
        {
            return;
        }
        //打断正在运行的技能
        if (!BreakNonParallelActions(skill.action.actionCodes))
        {
            return;
        }
        if (!m_hero.modelUnit.modelLoaded || !m_hero.weaponMgr.curWeapon.modelUnitMgr.modelLoaded)
        {
            return;
        }


        skill.CastSkill();
    }

    /// <summary>
    /// 能否施放技能
    /// </summary>
    /// <param name="index">技能所在的位置</param>
    public bool CanCast(int index)
    {
        // Repeats CastSkill's forbid, null and CheckSkill tests, but ignores the running state,
        // breaks nothing and never casts.
        HeroMain heroMain;
        if (m_hero.isHeroMain)
        {
            heroMain = m_hero as HeroMain;
            if (index == 0 && heroMain.ForbidSkill1 ||
                   (index == 1 && heroMain.ForbidSkill2 ||
                   (index == 2 && heroMain.ForbidSkill3 ||
                   (index == 3 && heroMain.ForbidSkill4 ||
                   (index == 4 && heroMain.ForbidSkill5 ||
                   (index == 5 && heroMain.ForbidSkill6))))))
            {
                return false;
            }
        }

        SkillBase skill = m_cache[index];
        if (skill == null)
        {
            return false;
        }

        ESkillCheck ret = skill.CheckSkill();
        if (ret != ESkillCheck.CanCast)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 打断非并行的动作
    /// </summary>
    public bool BreakNonParallelActions(List<string> skillCodes)
    {
        //打断武器
        if (!m_hero.weaponMgr.BreakNonParalleActions(skillCodes))
        {
            return false;
        }

        //有不能打断的动作，直接返回false
        foreach (var item in m_skillMap)
        {
            // If any running skill can neither run alongside nor be broken, the first pass returns
            // false before any skill is broken.
            SkillBase skill = item.Value;
            if (skill != null && skill.action.IsRuning() && !skill.action.CanParallelOrBreak(skillCodes))
            {
                Logger.Log("skill {0} cannot break or parallel with {1}", skill.Skillid, skillCodes);
                return false;
            }
        }

        //把能打的技能打断
        foreach (var item in m_skillMap)
        {
            SkillBase skill = item.Value;
            // The second pass breaks only running skills that cannot run in parallel; parallel
            // ones keep running.
            if (skill != null && skill.action.IsRuning() && !skill.action.CanParallel(skillCodes))
            {
                skill.BreakSkill();
            }
        }
        return true;
    }

    /// <summary>
    /// 检查是否技能都已经结束了，否则不能施放技能
    /// </summary>
    public bool NoSkillRuning()
    {
        // Returns true when Init never built the map; otherwise any status other than None, such
        // as back-swing, counts as running.
        if (m_skillMap == null)
        {
            return true;
        }

        foreach (var item in m_skillMap)
        {
            if (item.Value.action.status !=EActionStatus.None)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// MP使用技能
    /// </summary>
    /// <param name="skillId">技能Id</param>
    /// <param name="pos">技能释放的坐标</param>
    /// <param name="target_ids">技能的目标</param>
    public void MPUseSkill(int skillId, float[] pos, int[] target_ids)
    {
        if (m_skillMap == null)
        {
            return;
        }
        SkillBase skillBase = null;
        if (m_skillMap.TryGetValue(skillId,out skillBase))
        {
            // The MP use is forwarded only while the skill's own action is running; OPUseSkill
            // below has no such check.
            if (skillBase.action.IsRuning())
            {
                m_skillMap[skillId].MPUseSkill(pos, target_ids);
            }
        }
    }
    
    /// <summary>
    /// OP使用技能
    /// </summary>
    /// <param name="skillId">技能Id</param>
    /// <param name="pos">技能释放的坐标</param>
    /// <param name="target_ids">技能的目标</param>
    public void OPUseSkill(int skillId, float[] pos, int[] target_ids)
    {
        if (m_skillMap == null)
        {
            return;
        }
        SkillBase skillBase = null;
        if (m_skillMap.TryGetValue(skillId, out skillBase))
        {
            m_skillMap[skillId].OPUseSkill(pos, target_ids);
        }
    }

    public void MPCancelSkill(int skillId)
    {
        if (m_skillMap == null)
        {
            return;
        }
        if (m_skillMap.ContainsKey(skillId))
        {
            m_skillMap[skillId].MPCancelSkill();
        }
    }

    public void OPCancelSkill(int skillId)
    {
        if (m_skillMap == null)
        {
            return;
        }
        if (m_skillMap.ContainsKey(skillId))
        {
            m_skillMap[skillId].OPCancelSkill();
        }
    }

    public void MPChantSkill(int skillid)
    {
        if (m_skillMap == null)
        {
            return;
        }
        if (m_skillMap.ContainsKey(skillid))
        {
            m_skillMap[skillid].MPChantSkill();
        }
    }

    public void OPChantSkill(int skillid)
    {
        if (m_skillMap == null)
        {
            return;
        }
        if (m_skillMap.ContainsKey(skillid))
        {
            m_skillMap[skillid].OPChantSkill();
        }
    }

    public void UseSkillFail(int skillid)
    {
        if (m_skillMap == null)
        {
            return;
        }
        if (m_skillMap.ContainsKey(skillid))
        {
            m_skillMap[skillid].UseSkillFail();
        }
    }

    internal void OPUseMultiAtkStart(toc_fight_multi_atk msg)
    {
        if (m_skillMap == null)
        {
            return;
        }
        if (m_skillMap.ContainsKey(msg.skill_id))
        {
            m_skillMap[msg.skill_id].OnFightMultiAtk(msg);
        }
    }

    internal void OPSFGunSkillStart(toc_fight_atk msg)
    {
        if (m_skillMap == null)
        {
            return;
        }
        // The message's firePose value is used as the skill id key.
        if (m_skillMap.ContainsKey(msg.firePose))
        {
            m_skillMap[msg.firePose].OnFightAtk(msg);
        }
    }

    /// <summary>
    /// 根据FirePose获取对应的技能
    /// </summary>
    public SkillBase GetSkill(int skillid)
    {
        // An unknown id, or no map at all, returns null.
        if (m_skillMap == null || !m_skillMap.ContainsKey(skillid))
        {
            return null;
        }
        return m_skillMap[skillid];
    }

    public T GetSkill<T>() where T : SkillBase
    {
        if (m_cache == null)
        {
            return null;
        }
        // Scans slots in index order and returns the first skill of type T or a subclass of it.
        for (int i = 0; i < m_cache.Count; i++)
        {
            if (m_cache[i] != null && m_cache[i] is T)
            {
                return m_cache[i] as T;
            }
        }

        return null;
    }

    /// <summary>
    /// 视角切换
    /// </summary>
    public void SwitchView()
    {
        if (m_cache == null)
        {
            return;
        }

        // m_cache is iterated, so a skill that fills two slots gets SwitchView twice; ClearMotion
        // below works the same way.
        for (int i = 0; i < m_cache.Count; i++)
        {
            if (m_cache[i] != null)
            {
                m_cache[i].SwitchView();
            }
        }
    }
    
    public void ClearMotion()
    {
        if (m_cache == null)
        {
            return;
        }
        
        for (int i = 0; i < m_cache.Count; i++)
        {
            if (m_cache[i] != null)
            {
                m_cache[i].ClearMotion();
            }
        }
    }
    #endregion
}
