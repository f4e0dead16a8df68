/*
 * Drives one hero's skill from request to finish. It checks power, energy and cooldown, sends the
 * cast request, then steps the action through Casting, Swinging and BackSwinging on each Update
 * until the skill ends, breaks or fails, calling virtual hooks that subclasses override. The local
 * main hero enters Casting in CastSkill and waits for MPUseSkill before it swings; other heroes
 * enter Casting from the OPUseSkill broadcast. Effects live in two slots, one for first view and
 * one for third view, and the effect property picks the slot for the hero's current view. Init
 * must run first, because assigning SkillInfo builds the action component and applies the
 * per-skill config string.
 */
using System;
using System.Reflection;
using UnityEngine;
using Hotfix;

/// <summary>
/// 技能基类
/// </summary>
public partial class SkillBase
{
    /// <summary>
    /// Time.timeSinceLevelLoad of the last local cast. A value of 0 means never cast, which
    /// CheckSkill treats as off cooldown.
    /// </summary>
    private float m_lastSkillTime;
    /// <summary>
    /// 技能信息
    /// </summary>
    protected TDSSKillInfo m_skillinfo;

    protected HeroBase m_hero;
    protected HeroMain m_heroMain;

    /// <summary>
    /// 正在施放技能
    /// </summary>
    protected int m_skillid;

    /// <summary>
    /// 当前释放的技能有一些技能需要检测服务器返回的一些数据来控制怎样播放技能表现，这些数据有：技能目标，技能消耗等
    /// </summary>
    protected bool m_recvServerRsponse;

    /// <summary>
    /// 动作组件
    /// </summary>
    protected ActionComp m_action;
    protected SEffect m_effectFV;
    protected SEffect m_effectTV;
    protected Transform m_playerEffect;
    private bool m_sendSkillPos;
    protected bool m_released;
    /// <summary>
    /// Copied from the hero config only when the hero is a HeroMain; otherwise it stays 0.
    /// </summary>
    public float m_assistSelectTargetHeight;

    /// <summary>
    /// Seconds the main hero waits in Casting for the server reply before UpdateActionStatus logs
    /// the timeout message and breaks the skill. The config string can override it, and Init reads
    /// it afterwards.
    /// </summary>
    protected float m_maxServerResponseTimer = 5;
    protected string m_reqUseSkillTimeOutMsg = "";

    /// <summary>
    /// Id of the pending delayed FVSkillDown or TVSkillDown timer, or -1 before any is scheduled.
    /// Release, OnDead and ClearState remove it.
    /// </summary>
    protected int m_delayUseSkillTimerId = -1;

    protected int m_skillIndex;
    /// <summary>
    /// Time.timeSinceLevelLoad at which OPUseSkill last started a broadcast cooldown; -1 until
    /// then.
    /// </summary>
    public float cd_start_time = -1;

    /// <summary>
    /// Order matters here. Assigning SkillInfo builds the ActionComp and runs ReadCfg, so
    /// configured fields such as m_maxServerResponseTimer are in place before the timeout message
    /// is built. If the model is still loading, OnModelResLoaded is queued. AddOrRemoveEvent(true)
    /// is paired with the false call in Release.
    /// </summary>
    public virtual void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        m_skillid = skillID;
        m_hero = hero;
        m_heroMain = m_hero as HeroMain;
        if (m_heroMain != null)
            m_assistSelectTargetHeight = m_heroMain.heroCfg.assistSelectTargetHeight;
        SkillInfo = info;
        m_reqUseSkillTimeOutMsg = "Request to use an ability overtime" + m_maxServerResponseTimer + "No response in X sec:" + skillID;

        if (!heroModelUnit.modelLoaded)
        {
            heroModelUnit.AddResLoadedCallBack(this.OnModelResLoaded);
        }
        AddOrRemoveEvent(true);
    }

    public virtual void SetSkillIndex(int skillIndex)
    {
        m_skillIndex = skillIndex;
    }

    /// <summary>
    /// Resets only the action component. CastSkill and OPUseSkill call it so that each cast begins
    /// from a reset action.
    /// </summary>
    public virtual void Reset()
    {
        m_action.Reset();
    }

    /// <summary>
    /// Setting m_released makes any still-scheduled FVSkillDown or TVSkillDown return at once. The
    /// timer is also removed, both view effects are released and events are unregistered.
    /// </summary>
    public virtual void Release()
    {
        m_released = true;
        if (m_delayUseSkillTimerId != -1)
        {
            TimerManager.RemoveTimeOut(m_delayUseSkillTimerId);
        }

        if (m_effectFV != null)
            m_effectFV.Release();
        if (m_effectTV != null)
            m_effectTV.Release();
        AddOrRemoveEvent(false);
    }

    protected virtual void AddOrRemoveEvent(bool isAddorRemove)
    {
    }

    /// <summary>
    /// Loads ahead of time only the client effect for the current view; the other view's effect
    /// loads on demand.
    /// </summary>
    public virtual void PreLoadActionRes()
    {
        if (isFV)
            LoadEffectIfNeed(m_skillinfo.FVClientEffect);
        else
            LoadEffectIfNeed(m_skillinfo.TVClientEffect.ExGetCampEffect(m_hero));
    }

    /// <summary>
    /// First check if the player has enough power or energy skillpoint
    /// for that spell. Then if the use of the spell is possible.
    /// 
    /// </summary>
    /// <returns></returns>
    public virtual ESkillCheck CheckSkill()
    {
        //相应技能是否需要队长消耗能量值
        if (SkillInfo.UsePower > 0)
        {
            // On this power branch only the power amount is tested. Energy, cooldown, a running
            // skill action and death are checked only for skills with no power cost.
            if (m_hero.heroData.Power < SkillInfo.UsePower)
                return ESkillCheck.NeedPower;
        }
        else
        {
            if (isEnergySkillAndNeedEnergy())
                return ESkillCheck.NeedEnergy;
            // Example: a cast at 12.0 with TimeCD 8 gives NeedCD up to and including 20.0. Reading
            // TimeCD here also stores the value in StrongPointManager for the main hero.
            if (lastSkillTime != 0 && (Time.timeSinceLevelLoad - lastSkillTime) <= TimeCD)
                return ESkillCheck.NeedCD;
            // A running skill action on the hero's skill manager is also reported as NeedCD, not
            // as a separate result.
            if (m_hero.skillMgr.IsInSkillAction())
                return ESkillCheck.NeedCD;
            if (!m_hero.heroData.alive)
                return ESkillCheck.Dead;
        }
        return ESkillCheck.CanCast;
    }

    public bool isEnergySkillAndNeedEnergy()
    {
        if (SkillInfo.SkillEnergy != null && SkillInfo.SkillEnergy.Length > 0)
        {
            // SkillEnergy[1] is the energy threshold; a one-element array keeps the default unit
            // of 1, as the skill button does.
            int energyNum = SkillInfo.SkillEnergy.Length > 1 ? SkillInfo.SkillEnergy[1] : 1;
            // Energy is truncated to int before comparing, so 2.9 energy against a threshold of 3
            // still counts as too little.
            if ((int)m_hero.heroData.Energy < energyNum)
                Logger.Log(string.Format("<color=#2ECAB7>【菲亚】瞬步，不够能量，能量值: {0}</color>", (int)m_hero.heroData.Energy));
            else
                Logger.Log(string.Format("<color=#2ECAB7>【菲亚】瞬步，够能量.....，进去CD判断</color>"));
            return (int)m_hero.heroData.Energy < energyNum;
        }
        return false;
    }

    /// <summary>
    /// 当鼠标按下激活技能时调用（第一视角）
    /// </summary>
    protected virtual void FVSkillDown()
    {
        // Runs from the MpDelayTime timer and does nothing after Release. In third view mode the
        // TV effects play on heroModelUnitMain's third-view model, which needs m_heroMain, so that
        // branch requires a HeroMain hero.
        if (m_released)
            return;
        if (m_hero.modelUnit.InThirdViewMode())
        {
            PlayHeroMainTVClientEffect(m_skillinfo.TVClientEffect, m_skillinfo.ClientEffectFollowPlayer, m_skillinfo.FVClientEffectFollowPath);
            for (int i = 0; i < m_skillinfo.TVPlayerEffect.Length; i++)
                PlayHeroMainTVPlayerEffect(m_skillinfo.TVPlayerEffect[i], true);
        }
        else
        {
            PlayClientEffect(m_skillinfo.FVClientEffect, m_skillinfo.ClientEffectFollowPlayer, m_skillinfo.FVClientEffectFollowPath);
            for (int i = 0; i < m_skillinfo.FVPlayerEffect.Length; i++)
                PlayPlayerEffect(m_skillinfo.FVPlayerEffect[i], true);
        }
        //播放添加的屏幕特效
        if (!string.IsNullOrEmpty(m_skillinfo.FVUIEffect))
        {
            // Turns on the configured screen effect. HideEffect and SwitchView send the same event
            // with false to turn it off.
            GameDispatcher.Dispatch<SkillBase, bool, string, string>("ui_show_skill_effect", this, true, m_skillinfo.FVUIEffect, m_skillinfo.FVUIEffectPath);
        }
    }

    /// <summary>
    /// 当鼠标按下激活技能时调用（第三视角）
    /// </summary>
    protected virtual void TVSkillDown()
    {
        if (m_released)
            return;
        // Third-view path for broadcast casts. Effect names go through ExGetCampEffect with the
        // hero, and PlayPlayerEffect stays silent for empty paths or missing bones.
        PlayClientEffect(m_skillinfo.TVClientEffect.ExGetCampEffect(m_hero), m_skillinfo.ClientEffectFollowPlayer, m_skillinfo.TVClientEffectFollowPath);

        for (int i = 0; i < m_skillinfo.TVPlayerEffect.Length; i++)
        {
            PlayPlayerEffect(m_skillinfo.TVPlayerEffect[i].ExGetCampEffect(m_hero), false);
        }
    }

    protected void PlayClientEffect(string effectName, bool followPlayer, string followPath)
    {
        // Loads into the current view's slot only if that slot is empty. Each slot is created
        // once, then reparented and replayed on later casts.
        LoadEffectIfNeed(effectName);

        if (effect != null)
        {
            if (followPlayer)
            {
                // A follow path that is empty or not found falls back to the model root at its
                // local origin. Effects that do not follow go under the scene effects parent at
                // the hero's world position.
                Transform parentTrans = !String.IsNullOrEmpty(followPath) ? heroModelUnit.transform.Find(followPath) : null;
                effect.SetParent(parentTrans != null ? parentTrans : heroModelUnit.transform, Vector3.zero, Space.Self);
            }
            else
            {
                effect.SetParent(global::졶.SceneManager.singleton.m_effectsParent, m_hero.position, Space.World);
            }

            // Stopping before Play restarts an effect that may still be running from a previous
            // cast.
            effect.Stop(false);
            effect.Play();
        }
    }

    protected virtual void HideEffect()
    {
        // Stops, with isPlay false, the player effects of the current view; the other view's bones
        // are left as they are.
        if (m_hero.isFV)
        {
            for (int i = 0; i < m_skillinfo.FVPlayerEffect.Length; i++)
                PlayPlayerEffect(m_skillinfo.FVPlayerEffect[i], true, false);
        }
        else
        {
            for (int i = 0; i < m_skillinfo.TVPlayerEffect.Length; i++)
                PlayPlayerEffect(m_skillinfo.TVPlayerEffect[i].ExGetCampEffect(m_hero), false, false);
        }

        if (m_hero.isHeroMain)
        {
            GameDispatcher.Dispatch<SkillBase, bool, string, string>("ui_show_skill_effect", this, false, "", "");
        }
        else
        {
            // A hero that is not the main hero clears the screen effect only when the watcher is
            // in first view on this very hero.
            if (WatchManager.singleton != null)
                if (WatchManager.singleton.watchHero != null)
                    if (WatchManager.singleton.isFV)
                        if (WatchManager.singleton.watchHero.id == m_hero.id)
                            GameDispatcher.Dispatch<SkillBase, bool, string, string>("ui_show_skill_effect", this, false, "", "");
        }
    }

    protected void LoadEffectIfNeed(string effectName)
    {
        // Empty names and an already filled slot return early, so a second effect name for the
        // same view is ignored while the first is held.
        if (string.IsNullOrEmpty(effectName) || effect != null)
            return;

        effect = SEffectManager.singleton.GetEffect<SEffect>(effectName);

        // Init anchors the new effect according to ClientEffectFollowPlayer. PlayClientEffect
        // reparents it again on each play using the caller's followPlayer flag.
        if (m_skillinfo.ClientEffectFollowPlayer)
            effect.Init(heroModelUnit.transform, Vector3.zero, Space.Self, RDefine.BattleEff);
        else
            effect.Init(global::졶.SceneManager.singleton.m_effectsParent, m_hero.position, Space.World, RDefine.BattleEff);
        effect.Stop(false);
    }

    protected void PlayHeroMainTVClientEffect(string effectName, bool followPlayer, string followPath)
    {
        // Uses m_effectTV directly, not the view-selected effect property. It needs a HeroMain
        // hero with a loaded third-view model and otherwise returns without loading anything.
        if (heroModelUnitMain.heroModelTv == null || heroModelUnitMain.heroModelTv.transform == null)
            return;

        this.LoadTVEffectIfNeed(effectName);

        if (m_effectTV != null)
        {
            if (followPlayer)
            {
                Transform parentTrans = !String.IsNullOrEmpty(followPath) ? heroModelUnitMain.heroModelTv.transform.Find(followPath) : null;
                m_effectTV.SetParent(parentTrans != null ? parentTrans : heroModelUnitMain.heroModelTv.transform, Vector3.zero, Space.Self);
            }
            else
            {
                m_effectTV.SetParent(global::졶.SceneManager.singleton.m_effectsParent, m_hero.position, Space.World);
            }

            m_effectTV.Stop(false);
            m_effectTV.Play();
        }
    }

    /// <summary>
    /// Same as LoadEffectIfNeed, but it always fills the third-view slot and anchors on the main
    /// hero's third-view model.
    /// </summary>
    private void LoadTVEffectIfNeed(string a)
    {
        if (string.IsNullOrEmpty(a) || m_effectTV != null)
        {
            return;
        }
        m_effectTV = SEffectManager.singleton.GetEffect<SEffect>(a);
        if (m_skillinfo.ClientEffectFollowPlayer)
        {
            m_effectTV.Init(heroModelUnitMain.heroModelTv.transform, Vector3.zero, Space.Self, RDefine.BattleEff);
        }
        else
        {
            m_effectTV.Init(global::졶.SceneManager.singleton.m_effectsParent, m_hero.position, Space.World, RDefine.BattleEff);
        }
        m_effectTV.Stop(false);
    }

    /// <summary>
    /// 播放角色身上的特效
    /// </summary>
    protected void PlayPlayerEffect(string followPath, bool isFV, bool isPlay = true)
    {
        // Player effects are objects already under the model, found by path, and isPlay false
        // stops them. Returns quietly if the model is not loaded, the path is empty or no child
        // matches.
        if (heroModelUnit == null || !heroModelUnit.modelLoaded)
            return;

        if (string.IsNullOrEmpty(followPath))
            return;

        Transform parentTrans = heroModelUnit.transform.Find(followPath);

        if (parentTrans == null)
            return;

        SEffectManager.PlayEffect(parentTrans, isPlay);
    }

    /// <summary>
    /// 播放第三视角，传入进来特效，让主角拥有特效
    /// </summary>
    /// <param name="followPath"></param>
    protected void PlayHeroMainTVPlayerEffect(string followPath, bool isFV, bool isPlay = true)
    {
        // Same lookup as PlayPlayerEffect, but on the main hero's third-view model; FVSkillDown
        // uses it when the model is in third view mode.
        if (heroModelUnitMain.heroModelTv == null || heroModelUnitMain.heroModelTv.transform == null)
            return;

        if (string.IsNullOrEmpty(followPath))
            return;

        Transform parentTrans = heroModelUnitMain.heroModelTv.transform.Find(followPath);

        if (parentTrans == null)
            return;

        SEffectManager.PlayEffect(parentTrans, isPlay);
    }

    /// <summary>
    /// 技能被打断
    /// </summary>
    public void BreakSkill()
    {
        // Status is set to None before the hooks run, so a second break or end from inside
        // OnBreaked or OnEnded is ignored. An idle skill does nothing.
        if (m_action.status != EActionStatus.None)
        {
            m_action.status = EActionStatus.None;
            OnBreaked();
            OnEnded();
        }
    }

    /// <summary>
    /// 技能结束
    /// </summary>
    public void EndSkill()
    {
        // Ends without calling OnBreaked; an idle skill is skipped, as in BreakSkill.
        if (m_action.status != EActionStatus.None)
        {
            m_action.status = EActionStatus.None;
            OnEnded();
        }
    }

    public void CompleteSkill()
    {
        // Only a Swinging skill moves on, skipping any time left in SwingTime. Apart from breaking
        // or ending, this is the only way out of a swing whose SwingTime is negative.
        if (m_action.status == EActionStatus.Swinging)
        {
            m_action.status = EActionStatus.BackSwinging;
            OnBeginBackSwing();
        }
    }

    /// <summary>
    /// 施放技能
    /// </summary>
    public virtual void CastSkill(int[] target = null, CDict param = null)
    {
        // The action is reset, the request is sent, and then Casting begins with
        // m_recvServerRsponse cleared. The main hero stays in Casting until MPUseSkill or
        // UseSkillFail arrives or m_maxServerResponseTimer runs out.
        Reset();

        Vector3 skillPos = GetSkillPos(m_skillid);

        tos_fight_use_skill castMsg = new tos_fight_use_skill { skill_id = m_skillid };

        // A position is sent only when m_sendSkillPos is true and GetSkillPos produced a non-zero
        // vector, which in this class happens only for skill 10011.
        if (skillPos != Vector3.zero && m_sendSkillPos)
            castMsg.pos = new float[3] { skillPos.x, skillPos.y, skillPos.z };

        if (target != null)
            castMsg.target = target;

        if (param != null)
            castMsg.param = param;

        NetClient.Send(castMsg);


        m_recvServerRsponse = false;
        action.status = EActionStatus.Casting;
        OnBeginCast();

        // The cooldown runs from the local send time, not from the server reply. ActionTime is
        // scaled by 0.001, so 800 becomes 0.8.
        lastSkillTime = Time.timeSinceLevelLoad;
        m_hero.skillMgr.UpdateSkillAction(SkillInfo.ActionTime * 0.001f);

        // TimeCD is truncated to int for the UI, so 7.5 is sent as 7.
        GameDispatcher.Dispatch<int, int>("ui_update_cd_skill", m_skillid, (int)TimeCD);
        PlaySkillSound(SkillInfo.SkillSound);
        PlaySoundFx();
    }

    public virtual void PlaySoundFx()
    {
        if (SkillInfo.SkillSoundFx != null && SkillInfo.SkillSoundFx.Length > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to
            // Length-1 can be picked.
            m_hero.PlaySoundFx(SkillInfo.SkillSoundFx[UnityEngine.Random.Range(0, SkillInfo.SkillSoundFx.Length)], false, 2, 0, false);
        }
    }

    public virtual void CastRuningSkill()
    {
    }

    /// <summary>
    /// 准备发动技能（鼠标按下时）
    /// </summary>
    public virtual void PrepareCastSkill()
    {
    }

    /// <summary>
    /// 取消准备发动的技能（鼠标放起时）
    /// </summary>
    public virtual void CancelPrepareCastSkill()
    {

    }

    protected void PlaySkillSound(string soundName)
    {
        // Only the main hero plays the skill sound, and only when its model has a sound target.
        if (!string.IsNullOrEmpty(soundName) && m_hero != null && m_hero is HeroMain && heroModelUnit != null && heroModelUnit.skillSoundFxTarget != null)
        {
            SoundManager.Instance.PlaySoundFx(heroModelUnit.skillSoundFxTarget, soundName);
        }
    }

    public void StopSkillSound()
    {
        if (heroModelUnit != null && heroModelUnit.skillSoundFxTarget != null)
        {
            SoundManager.Instance.StopSoundFx(heroModelUnit.skillSoundFxTarget);
        }
    }

    protected Vector3 GetSkillPos(int skillId)
    {
        Vector3 skillPos = new Vector3();
        // Builds a unit vector in the ground plane at the hero's yaw minus 20 degrees. Yaw 110
        // gives 90 degrees, so (1, 0, 0), which ConvertLocalPos2SceneWalkable then turns into a
        // scene position. Every other id yields Vector3.zero, which CastSkill reads as no
        // position.
        if (skillId == 10011)//10011:辉煌一击
        {
            Vector3 fowrd = m_hero.eulerAngles;
            float angle = Mathf.Deg2Rad * (fowrd.y - 20f);
            skillPos = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            skillPos = 1f * skillPos.normalized;
            skillPos = skillPos.ConvertLocalPos2SceneWalkable(m_hero, 1f);
        }
        return skillPos;
    }

    /// <summary>
    /// 收到发动技能成功消息
    /// </summary>
    public virtual void MPUseSkill(float[] pos, int[] target_ids)
    {
        // Server confirmation of the main hero's own cast. The flag lets UpdateActionStatus move
        // from Casting to Swinging once CastTime has passed. It always schedules FVSkillDown,
        // which picks the third-view effects itself when the model is in third view mode.
        m_recvServerRsponse = true;

        if (SkillInfo.SkillAction.Length != 0)
            m_hero.modelUnit.aniCtrl.PlayAction(SkillInfo.SkillAction);

        GameDispatcher.Dispatch<SkillBase>("skill_heromain_useskill", this);
       // MpDelayTime is scaled by 0.001 before scheduling. The id is kept so Release, OnDead and
       // ClearState can cancel the timer.
       m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, FVSkillDown);
    }

    /// <summary>
    /// 收到发动技能广播消息
    /// </summary>
    public virtual void OPUseSkill(float[] pos, int[] target_ids)
    {
        // Broadcast of another hero's cast. Nothing ran CastSkill locally, so the action is reset
        // and put into Casting here. For a hero that is not the main hero, UpdateActionStatus
        // neither waits for a reply nor times out.
        Reset();

        action.status = EActionStatus.Casting;
        OnBeginCast();

        if (SkillInfo.SkillAction.Length != 0)
            m_hero.modelUnit.aniCtrl.PlayAction(SkillInfo.SkillAction);

        // A hero shown in first view gets sounds and the first-view path; otherwise only the
        // third-view effects are scheduled.
        if (m_hero.isFV)
        {
            PlaySkillSound(SkillInfo.SkillSound);
            PlaySoundFx();
            m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, FVSkillDown);
        }
        else
        {
            m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, TVSkillDown);
        }
        // This cooldown is recorded on the hero and in cd_start_time, not in lastSkillTime, so
        // CheckSkill's cooldown test is unaffected.
        m_hero.UpdateSkillCd(m_skillid, (int)TimeCD);
        cd_start_time = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// 引导技能（第一视角）
    /// </summary>
    public virtual void MPChantSkill()
    {
        // Marks the reply as received, as MPUseSkill does, but only plays the action and schedules
        // no effect.
        m_recvServerRsponse = true;
        m_hero.modelUnit.aniCtrl.PlayAction(SkillInfo.SkillAction);
    }

    /// <summary>
    /// 引导技能（第三视角）
    /// </summary>
    public virtual void OPChantSkill()
    {
        m_hero.modelUnit.aniCtrl.PlayAction(SkillInfo.SkillAction);
    }

    /// <summary>
    /// 取消技能（第一视角）
    /// </summary>
    public virtual void MPCancelSkill()
    {
        BreakSkill();
    }

    /// <summary>
    /// 取消技能（第三视角）
    /// </summary>
    public virtual void OPCancelSkill()
    {
        BreakSkill();
    }

    public virtual void Update()
    {
        UpdateActionStatus();
    }

    public virtual void UpdateActionStatus()
    {
        // Each call makes at most one state change. The return after each change means the next
        // phase's timer starts counting on the following call.
        if (m_action.status == EActionStatus.None)
            return;
        if (m_action.status == EActionStatus.Casting)
        {
            UpdateCast();

            // The timeout counts only while castTimer is under m_maxServerResponseTimer. With 5
            // seconds, the main hero's skill breaks on the call where the timer reaches 5, unless
            // it has already left Casting. Other heroes pass this check and keep counting.
            if (m_action.castTimer < m_maxServerResponseTimer)
            {
                m_action.castTimer += Time.deltaTime;

                if (m_hero.isHeroMain && m_action.castTimer >= m_maxServerResponseTimer)
                {
                    Logger.Error(m_reqUseSkillTimeOutMsg);
                    BreakSkill();
                    return;
                }
            }
            else
            {
                m_action.castTimer += Time.deltaTime;
            }

            // CastTime is compared with seconds accumulated from deltaTime. The main hero also
            // needs the server reply: with CastTime 0.3 and the reply at 0.5 seconds, the swing
            // starts on the first call after the reply.
            if (m_action.castTimer > m_skillinfo.CastTime)
            {
                if (!m_hero.isHeroMain || (m_hero.isHeroMain && m_recvServerRsponse))
                {
                    m_action.status = EActionStatus.Swinging;
                    OnBeginSwing();
                    return;
                }
            }

        }
        else if (m_action.status == EActionStatus.Swinging)
        {
            UpdateSwing();
            // A negative SwingTime keeps the skill swinging until CompleteSkill, BreakSkill or
            // EndSkill is called.
            if (m_skillinfo.SwingTime >= 0)
            {
                m_action.swingTimer += Time.deltaTime;
                if (m_action.swingTimer > m_skillinfo.SwingTime)
                {
                    m_action.status = EActionStatus.BackSwinging;
                    OnBeginBackSwing();
                    return;
                }
            }

        }
        else if (m_action.status == EActionStatus.BackSwinging)
        {
            UpdateBackSwing();
            m_action.backSwingTimer += Time.deltaTime;
            // OnEndBackSwing runs before EndSkill, so subclass code sees the end of the back swing
            // before the OnEnded cleanup.
            if (m_action.backSwingTimer > m_skillinfo.BackSwingTime)
            {
                OnEndBackSwing();
                EndSkill();
            }
        }
    }

    protected virtual void UpdateCast()
    {
    }

    protected virtual void UpdateSwing()
    {
    }

    protected virtual void UpdateBackSwing()
    {
    }

    protected virtual void OnBeginCast()
    {
    }

    protected virtual void OnBeginSwing()
    {
    }

    protected virtual void OnBeginBackSwing()
    {
    }

    protected virtual void OnEndBackSwing()
    {
    }

    protected virtual void OnBreaked()
    {
    }

    protected virtual void OnEnded()
    {
        // Shared cleanup for break, end, failure and an idle view switch. It stops the current
        // view's client effect and sends the cancel request for the main hero when NeedCancel is
        // set. It then cancels any prepared cast and hides the player and screen effects.
        if (effect != null)
            effect.Stop(false);
        SendCancelMsgIfNeed();
        CancelPrepareCastSkill();
        HideEffect();
    }

    public virtual void OnDead()
    {
        // Removes the pending delayed effect timer first so it cannot fire after death, then
        // breaks any running skill.
        if (m_delayUseSkillTimerId != -1)
        {
            TimerManager.RemoveTimeOut(m_delayUseSkillTimerId);
        }
        BreakSkill();
        CancelPrepareCastSkill();
    }

    public virtual void ClearState()
    {
        // Same steps as OnDead.
        if (m_delayUseSkillTimerId != -1)
        {
            TimerManager.RemoveTimeOut(m_delayUseSkillTimerId);
        }
        BreakSkill();
        CancelPrepareCastSkill();
    }

    protected bool IsShortcutPressed()
    {
        // A mouseBtnId of -1 or a keyCode of KeyCode.None disables that input; either bound input
        // being held counts.
        if (action.mouseBtnId != -1 && InputController.GetMouseButton(action.mouseBtnId))
            return true;
        else if (action.keyCode != KeyCode.None && InputController.GetKey(action.keyCode))
            return true;

        return false;
    }

    /// <summary>
    /// 根据配置规则，逐条解析配置参数
    /// </summary>
    /// <param name="cfgParms"></param>
    public void ReadCfg(string cfgParms)
    {
        // Expects entries like maxServerResponseTimer|3, separated by semicolons, with all spaces
        // removed first. Empty entries from doubled or trailing semicolons are skipped. Entries
        // apply in order, so a later entry for the same field wins.
        if (string.IsNullOrEmpty(cfgParms))
            return;

        string[] cfgList = cfgParms.Replace(" ", "").Split(';');
        for (int i = 0, t = cfgList.Length; i < t; i++)
        {
            string cfg = cfgList[i];
            if (string.IsNullOrEmpty(cfg))
                continue;

            ReadCfgItem(cfg.Split('|'));
        }
    }

    /// <summary>
    /// 解析配置参数
    /// </summary>
    /// <param name="cfgItemParams"></param>
    /// <returns></returns>
    private bool ReadCfgItem(string[] cfgItemParams)
    {
        // Only the first two parts are used; any further parts are ignored. Too few parts logs an
        // error and returns false, which ReadCfg does not check.
        if (cfgItemParams.Length < 2)
        {
            Logger.Error("Type: " + this.GetType() + ", 配置错误：" + ArrayUtil.ToString(cfgItemParams));
            return false;
        }
        string fieldName = cfgItemParams[0];

        // GetType() gives the runtime subclass, and Type.GetField does not return private fields
        // declared in base classes. From a subclass, therefore, only its own fields and
        // non-private inherited ones can be set.
        FieldInfo field = this.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        // If the exact name fails and contains no m_ anywhere, the m_ prefix is tried, so
        // maxServerResponseTimer resolves to m_maxServerResponseTimer. A name with m_ inside it,
        // such as sum_x, gets no retry.
        if (field == null && fieldName.IndexOf("m_") == -1)
        {
            fieldName = "m_" + fieldName;
            field = this.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }
        if (field != null)
        {
            // Floats parse with the invariant culture, so 0.5 reads the same on any locale. Fields
            // of any type other than int or float are given the raw string.
            if (field.FieldType == typeof(int))
                field.SetValue(this, Convert.ToInt32(cfgItemParams[1]));
            else if (field.FieldType == typeof(float))
                field.SetValue(this, Convert.ToSingle(cfgItemParams[1], System.Globalization.CultureInfo.InvariantCulture));
            else
                field.SetValue(this, cfgItemParams[1]);
        }
        else
        {
            // A missing field is logged, but the method still returns true.
            Logger.Error("找不到字段，请检查配置是否正确：" + this.GetType() + "." + fieldName);
        }

        return true;
    }

    protected void SendCancelMsgIfNeed()
    {
        // Only the main hero tells the server, and only for skills whose info sets NeedCancel.
        if (m_hero.isHeroMain)
        {
            if (m_skillinfo.NeedCancel)
                NetClient.Send(new tos_fight_cancel_skill { skill_id = m_skillid });
        }
    }

    internal virtual void OnFightMultiAtk(toc_fight_multi_atk msg)
    {
        졶(msg);
    }

    internal virtual void OnFightAtk(toc_fight_atk msg)
    {
        졶(msg);
    }

    internal virtual void OnModelResLoaded(HeroModelUnit modelUnit)
    {
        졶(modelUnit);
    }

    public virtual void SetMotion(int[] motionParams, bool addOrRemove)
    {
    }

    public virtual void ClearMotion()
    {

    }

    public virtual void SwitchView()
    {
        // An idle skill only stops its current slot and runs the OnEnded cleanup, which also sends
        // the cancel request when NeedCancel is set. An active skill stops the slot of the view
        // not named by m_hero.isFV, then TryToPlay runs on the current view's slot.
        if (m_action.status == EActionStatus.None)
        {
            if (effect != null)
                effect.Stop(false);
            OnEnded();
        }
        else
        {
            if (m_hero.isFV)
            {
                if (m_effectTV != null)
                    m_effectTV.Stop(false);

                if (!string.IsNullOrEmpty(m_skillinfo.FVUIEffect))
                {
                    GameDispatcher.Dispatch<SkillBase, bool, string, string>("ui_show_skill_effect", this, true, m_skillinfo.FVUIEffect, m_skillinfo.FVUIEffectPath);
                }
            }
            else
            {
                if (m_effectFV != null)
                    m_effectFV.Stop(false);

                if (WatchManager.singleton != null)
                    if (WatchManager.singleton.watchHero != null)
                        if (WatchManager.singleton.watchHero.id == m_hero.id)
                            GameDispatcher.Dispatch<SkillBase, bool, string, string>("ui_show_skill_effect", this, false, "", "");
            }
            if (effect != null)
                effect.TryToPlay();
        }

        // The model for the new view may still be loading, so OnModelResLoaded is queued again in
        // that case.
        if (!heroModelUnit.modelLoaded)
        {
            heroModelUnit.AddResLoadedCallBack(this.OnModelResLoaded);
        }
    }

    /// <summary>
    /// 使用技能失败
    /// </summary>
    public virtual void UseSkillFail()
    {
        // Setting the reply flag ends the Casting wait. Status goes straight to None without
        // OnBreaked, and OnEnded cleans up.
        m_recvServerRsponse = true;
        m_action.status = EActionStatus.None;
        OnEnded();
    }

    /// <summary>
    /// 是否已经释放了
    /// </summary>
    public bool released
    {
        get
        {
            return m_released;
        }
    }

    /// <summary>
    /// 作为主角，或者被第一人称观察时为真
    /// skill需要判断如果作为被第一人称观察的人，需要播放怎样的特效等
    /// </summary>
    public bool isHeroMainOrBeFVWatched
    {
        get
        {
            // True for the main hero, or while watching this hero as the watched hero in first
            // view.
            return m_hero.isHeroMain || (global::졶.WorldManager.singleton.IsWatch() && WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.id == m_hero.id && m_hero.isFV);
        }
    }

    /// <summary>
    /// 技能ID
    /// </summary>
    public int Skillid
    {
        get { return m_skillid; }
        set { m_skillid = value; }
    }

    /// <summary>
    /// 上次施放技能的时间
    /// </summary>
    protected float lastSkillTime
    {
        get { return m_lastSkillTime; }
        set { m_lastSkillTime = value; }
    }

    /// <summary>
    /// 技能信息
    /// </summary>
    protected TDSSKillInfo SkillInfo
    {
        get
        {
            return m_skillinfo;
        }
        set
        {
            // Assigning replaces the ActionComp and re-applies CfgParms, so any action progress is
            // lost and config values overwrite the current field values.
            m_skillinfo = value;
            m_action = new ActionComp(m_skillinfo);
            ReadCfg(m_skillinfo.CfgParms);
        }
    }

    public string SkillIcon
    {
        get
        {
            return m_skillinfo.SkillIcon;
        }
    }

    /// <summary>
    /// 动作组件
    /// </summary>
    public ActionComp action
    {
        get { return m_action; }
        set { m_action = value; }
    }

    public HeroModelUnit heroModelUnit
    {
        get { return m_hero.modelUnit; }
    }

    public HeroModelUnitMain heroModelUnitMain
    {
        // m_heroMain is null for heroes that are not HeroMain, so this property works only for the
        // main hero.
        get { return m_heroMain.modelUnit; }
    }

    public HeroModelUnitCtrl heroModelUnitCtrl
    {
        get { return heroModelUnit.heroCtrl; }
    }

    public HeroModelUnitCtrlMain heroModelUnitCtrlMain
    {
        get { return heroModelUnitMain.heroCtrl; }
    }

    public bool isFV
    {
        get { return m_hero != null && m_hero.isFV; }
    }

    protected SEffect effect
    {
        get
        {
            // Reads and writes the slot for the hero's current view; a null hero counts as third
            // view.
            if (isFV)
                return m_effectFV;
            else
                return m_effectTV;
        }
        set
        {
            if (isFV)
                m_effectFV = value;
            else
                m_effectTV = value;
        }
    }

    /// <summary>
    /// 技能CD时间
    /// </summary>
    public float TimeCD
    {
        get
        {
            // SkillCDCut scales the CD down proportionally: CD 10 with a cut of 0.2 gives 8. For
            // the main hero, each read also stores the result in StrongPointManager under
            // skillIndex, so the reads in CheckSkill and CastSkill refresh it.
            float cd = SkillInfo.CD * (1 - (m_hero != null ? (float)m_hero.heroProperty.SkillCDCut : 0));
            if (m_hero != null && m_hero.isHeroMain)
                 StrongPointManager.Set(skillIndex, cd);
            return cd;
        }
    }

    public int skillIndex
    {
        // Set by SetSkillIndex; TimeCD uses it as the StrongPointManager key.
        get { return m_skillIndex; }
    }
}
