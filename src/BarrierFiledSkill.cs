/*
 * Keeps a hero's shield visuals, animations and skill UI in step with the barrier state of servant
 * slot 0, where barrierState 1 means open. UpdateFiled reads that state and runs OpenFiled or
 * CloseFiled; it is public and is also run from the model-load and weapon-load callbacks and from
 * SwitchView. CastSkill does not toggle the shield locally: while the servant has life it sends a
 * switch message. Update polls servant life each frame to refresh the UI and pick a shield level.
 * Open and close share two timers, and each path cancels the other's pending timer. CastSkillForce
 * stores a callback that CloseFiled's delayed timer runs once after the shield drops, and
 * BreakCast blocks casts for a set time.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 大盾技能
/// </summary>
public class BarrierFiledSkill : SkillBase
{
    const int FVForceSwitchType = 0;//fv强制切换
    const int FVDelaySwitchType = 1;//FV延迟切换

    const string ANI_SHIELD = "shield";//拿盾
    /// <summary>
    /// Fractions of maxLife that split the shield into levels in Update: at least 0.5 is level 0,
    /// at least 0.2 is level 1, above 0 is level 2, and 0 or less stays -1. For example, maxLife
    /// 1000 and life 300 gives 300 &lt; 500 but 300 &gt;= 200, so level 1.
    /// </summary>
    const float IMPACT_LINE_ALERT1 = 0.50f;//第一次进度条的警报
    const float IMPACT_LINE_ALERT2 = 0.20f;//第二次进度条的警戒
    const float IMPACT_LINE_ALERT3 = 0.00f;//第三次进度条的警戒， 暂定为0

    /// <summary>
    /// Filled lazily by the servant property. Release clears it so the next read fetches it again.
    /// </summary>
    private ServantReinhardt m_servant;
    private BarrierFiledSkillUI m_barrierFiledSkillUI;
    private HeroModelUnitMainReinhardt m_heroModelUnitReinhardt;
    /// <summary>
    /// Set only for non-main heroes in Init, and used by Update to push the shield level for them.
    /// </summary>
    private HeroModelUnitOtherReinhardt mTran;

    public bool isBarrierFiledOpen
    {
        get
        {
            return servant != null && servant.barrierState == 1;
        }
    }

    public ServantReinhardt servant
    {
        get
        {
            // If the hero is null the cache stays null, and the lookup is tried again on the next
            // read.
            if (m_servant == null)
            {
                m_servant = m_hero == null ? null : m_hero.GetServant(0) as ServantReinhardt;
            }
            return m_servant;
        }
    }

    public bool isForceCast
    {
        get
        {
            // Stays true until CloseFiled's delayed callback consumes the callback, or until
            // OnDead or ClearState clears it.
            return mForceCastCB != null;
        }
    }

    /// <summary>
    /// Starts at -1 so the first Update with the shield open always refreshes the UI and the level.
    /// </summary>
    int lastlife = -1;//上次fv血量
    /// <summary>
    /// Real-time stamp used to play the open sound at most once every 5 seconds.
    /// </summary>
    float lastTime;//上次音效播放时间
    /// <summary>
    /// Also reset to -1 in SwitchView, so the next life change re-sends the level to the model.
    /// </summary>
    int lastBloodIndicatorLev = -1;//上次盾状态
    /// <summary>
    /// A value of -1 means no timer is pending. Open sets this one and close cancels it.
    /// </summary>
    int skillDelayUpdateTimer = -1; // 开盾时启动的延迟显示timer
    /// <summary>
    /// Close sets this one and open cancels it, so a quick reopen never runs the force-cast
    /// callback.
    /// </summary>
    int skillCloseDelayUpdateTimer = -1; // 关盾后执行强制释放回调的timer


    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        // The main hero returns early, so the weapon-load check further down runs only for other
        // heroes.
        if (m_hero.isHeroMain)
        {
            m_barrierFiledSkillUI = new BarrierFiledSkillUI();
            m_barrierFiledSkillUI.Init("UI/SkillUI/BarrierFiledSkillUI");

            m_heroModelUnitReinhardt = heroModelUnit as HeroModelUnitMainReinhardt;
            SetServant(m_hero.GetServant(0) as ServantReinhardt);
            return;
        }
        else
        {
            // During the guide, other heroes also get the skill UI so OnWatchHeroChanged can show
            // it while spectating.
            if (GuideManager.IsGuiding())
            {
                m_barrierFiledSkillUI = new BarrierFiledSkillUI();
                m_barrierFiledSkillUI.Init("UI/SkillUI/BarrierFiledSkillUI");

                SetServant(m_hero.GetServant(0) as ServantReinhardt);
            }
            mTran = heroModelUnit as HeroModelUnitOtherReinhardt;
        }

        // Applies the state now if the weapon model is loaded; otherwise OnWeaponResLoaded applies
        // it when loading finishes.
        if (hero.weaponMgr.curWeapon != null)
        {
            if (hero.weaponMgr.curWeapon.modelUnitMgr.modelLoaded)
            {
                UpdateFiled();
            }
            else
            {
                hero.weaponMgr.curWeapon.modelUnitMgr.AddResLoadedCallBack(OnWeaponResLoaded);
            }
        }
    }

    public override void Release()
    {
        base.Release();

        if (m_barrierFiledSkillUI != null)
        {
            m_barrierFiledSkillUI.Release();
        }
        m_servant = null;
    }

    protected override void AddOrRemoveEvent(bool isAddorRemove)
    {
        GameDispatcher.AddOrRemoveEventListener<HeroBase>("watch_switch_to_hero", OnWatchHeroChanged, isAddorRemove);
    }

    public override void Update()
    {
        base.Update();
        // Reading the servant property first fills m_servant before the field is used directly
        // below.
        if (servant != null && m_servant.barrierState == 1)
        {
            // The UI and level work runs only when life has changed since the last frame.
            if (lastlife != m_servant.servantData.CurLife)
            {
                if (m_barrierFiledSkillUI != null)
                {
                    m_barrierFiledSkillUI.UpdateInfo(m_servant.servantData.curLife, m_servant.servantData.maxLife);
                }
                lastlife = m_servant.servantData.CurLife;
                int lev = -1; //用来判断是不是进入了不同的警戒阶段
                if (lastlife >= m_servant.servantData.maxLife * IMPACT_LINE_ALERT1)
                {
                    lev = 0;
                }
                else if (lastlife >= m_servant.servantData.maxLife * IMPACT_LINE_ALERT2)
                {
                    lev = 1;
                }
                else if (lastlife > m_servant.servantData.maxLife * IMPACT_LINE_ALERT3)
                {
                    lev = 2;
                }
                //检查血量是否跨过了阶段，进行对应的表现
                if (lastBloodIndicatorLev != lev)
                {
                    lastBloodIndicatorLev = lev;
                    // Uses the main model unit for the local hero and mTran for others, matching
                    // what Init assigned.
                    if (m_hero.isHeroMain)
                    {
                        m_heroModelUnitReinhardt.SetShieldLevel(lastBloodIndicatorLev);
                    }
                    else
                    {
                        mTran.SetShieldLevel(lastBloodIndicatorLev);
                    }
                }
            }
            if (m_barrierFiledSkillUI != null)
            {
                m_barrierFiledSkillUI.Update();
            }
        }

        // While this is positive, CastSkill ignores casts. It counts down with smoothDeltaTime.
        if (mBreakCastTime > 0f)
        {
            mBreakCastTime -= Time.smoothDeltaTime;
        }

    }

    public void SetServant(ServantReinhardt _servant)
    {
        m_servant = _servant;
    }

    System.Action mForceCastCB;
    float mBreakCastTime;

    /// <summary>
    /// 强制释放，通常用于其他行为前的打断
    /// </summary>
    /// <param name="cb">回调</param>
    public void CastSkillForce(System.Action cb)
    {
        // The callback is stored after the cast request and runs only from CloseFiled's 0.15 s
        // timer.
        CastSkill();
        mForceCastCB = cb;
    }

    /// <summary>
    /// 长枪兵重击等高级操作时对切换盾态进行打断
    /// </summary>
    public void BreakCast(float breakCastTime)
    {
        // Replaces any remaining block time rather than adding to it.
        mBreakCastTime = breakCastTime;
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        if (mBreakCastTime > 0f)    //发起主动释放盾态增加一个阻断
        {
            return;
        }
        if (servant == null)
        {
            Logger.Error("BarrierFiledSkill servant is null!");
            return;
        }
        // Proceeds only for the local hero with its weapon and third-person model loaded, since
        // m_heroModelUnitReinhardt is set only for the main hero.
        if (m_heroModelUnitReinhardt == null || m_heroModelUnitReinhardt.gameObject == null
            || m_heroMain.weaponMgr == null || m_heroMain.weaponMgr.curWeapon == null
            || !m_heroMain.weaponMgr.curWeapon.modelUnitMgr.modelLoaded
            || m_heroModelUnitReinhardt.heroModelTv == null || !m_heroModelUnitReinhardt.heroModelTv.isLoaded)
        {
            return;
        }
        // While the servant has life, the toggle goes to the server and the method returns. Base
        // CastSkill is reached only with zero life or no data.
        if (servant.servantData != null && servant.servantData.CurLife > 0)
        {
            tos_fight_reinhardt_barrier_switch msg = new tos_fight_reinhardt_barrier_switch();
            NetLayer.Send(msg);
            return;
        }
        //调用基类的CastSkill进行切换
        base.CastSkill(target, param);
    }

    //盾态切换
    public void UpdateFiled()
    {
        // Guards against load callbacks and timers that fire after Release.
        if (released)
        {
            return;
        }
        if (servant == null)
        {
            Logger.Error("UpdateFiled Error!! servant is null");
            return;
        }

        // A dead or missing hero gets no shield visuals.
        if (m_hero == null || !m_hero.heroData.alive)
        {
            return;
        }

        if (servant.barrierState == 1)
        {
            OpenFiled();
        }
        else
        {
            CloseFiled();
        }

    }

    //开盾
    void OpenFiled()
    {
        if (m_heroMain != null)
        {
            if (m_heroModelUnitReinhardt != null)
            {
                if (m_heroModelUnitReinhardt.heroModelTv == null)
                {
                    return;
                }
                if (!m_heroModelUnitReinhardt.heroModelTv.isLoaded)
                {
                    // The third-person model is still loading, so UpdateFiled reruns once it loads
                    // and reads barrierState again at that point.
                    m_heroModelUnitReinhardt.heroModelTv.AddLoadResCallBack(UpdateFiled);
                    return;
                }
                if (Time.realtimeSinceStartup - lastTime >= 5f)
                {
                    lastTime = Time.realtimeSinceStartup;
                    PlaySkillSound(SkillInfo.SkillSound);
                }
                // Cancels a pending close callback so it cannot fire after the shield has
                // reopened.
                if (skillCloseDelayUpdateTimer != -1)
                {
                    TimerManager.RemoveTimeOut(skillCloseDelayUpdateTimer);
                    skillCloseDelayUpdateTimer = -1;
                }

                string skillAnimation = "";
                skillAnimation = SkillInfo.SkillAction;
                // Stops weapon animation and attacking, then switches to the third-person model
                // and plays the skill action with the shield flag.
                m_heroMain.weaponMgr.StopAni();

                m_heroModelUnitReinhardt.aniCtrl.PlayAniState("stopAttack");
                m_heroModelUnitReinhardt.SwitchTV();
                m_heroModelUnitReinhardt.heroModelTv.PlayAction(skillAnimation, ANI_SHIELD, true);

                m_heroModelUnitReinhardt.SetFvCamActive(false);
                // The shield mesh and UI appear after 0.1 s, and only if the hero is still alive
                // and the camera is still in TV mode then.
                skillDelayUpdateTimer = TimerManager.SetTimeOut(0.10f, ()=> 
               {
                    //第三人称时展示盾盾的表现
                    if (m_heroMain.heroData.alive && CameraManager.singleton.cameraCtrl.curMode.getModeType() == CameraTypes.TV)
                    {
                        m_heroModelUnitReinhardt.ShowShield(true);
                        m_barrierFiledSkillUI.Show(true);
                    }
                });
            }
        }
        else if (m_hero != null && m_hero.modelUnit != null && m_hero.modelUnit.modelLoaded)
        {
            // Branch for other heroes, which requires their model to be loaded.
            if (skillCloseDelayUpdateTimer != -1)
            {
                TimerManager.RemoveTimeOut(skillCloseDelayUpdateTimer);
                skillCloseDelayUpdateTimer = -1;
            }
            // Because && binds tighter than ||, this reads as isFV, or (this hero is watched and
            // the camera is in the death mode).
            if (m_hero.isFV || WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is SceneCameraMode_HeroMainDie)
            {
                if (Time.realtimeSinceStartup - lastTime >= 5f)
                {
                    lastTime = Time.realtimeSinceStartup;
                    PlaySkillSound(SkillInfo.SkillSound);
                }
                (m_hero as HeroOtherReinhardt).SwitchSkillTV();
            }
            // The shield flag is set first. The skill action plays only when one is configured.
            m_hero.modelUnit.aniCtrl.PlayAniState(ANI_SHIELD, true);
            if (SkillInfo.SkillAction.Length >0)
            {
                m_hero.modelUnit.aniCtrl.PlayAniState(SkillInfo.SkillAction, -1, 0f);
            }

            //第三人称有盾时展示盾盾的表现
            skillDelayUpdateTimer = TimerManager.SetTimeOut(0.10f, () =>
            {
                // isFV is read again when the timer fires, not when it is set.
                if (!m_hero.isFV)
                {
                    (m_hero.modelUnit as HeroModelUnitOtherReinhardt).ShowShield(true);
                }
                if (m_barrierFiledSkillUI != null)
                {
                    // The UI shows only if this hero is the one being watched.
                    m_barrierFiledSkillUI.Show(WatchManager.singleton.watchHero == m_hero);
                }
            });
        }

    }

    //关盾
    void CloseFiled()
    {
        System.Action cb;

        if (m_heroMain != null)
        {
            // If the third-person model isn't loaded, the main hero gets no close handling at all.
            if (m_heroModelUnitReinhardt != null &&
            m_heroModelUnitReinhardt.heroModelTv != null &&
            m_heroModelUnitReinhardt.heroModelTv.isLoaded)
            {
                // Cancels the delayed show so it cannot bring the shield back after closing.
                if (skillDelayUpdateTimer != -1)
                {
                    TimerManager.RemoveTimeOut(skillDelayUpdateTimer);
                    skillDelayUpdateTimer = -1;
                }
                m_heroModelUnitReinhardt.ShowShield(false);
                m_heroModelUnitReinhardt.heroModelTv.aniCtrl.PlayAniState(ANI_SHIELD, false);
                m_barrierFiledSkillUI.Show(false);
                // A dead hero is only hidden. There is no view switch and no force-cast callback.
                if (!m_heroMain.heroData.alive)
                {
                    return;
                }

                cb = delegate ()
                {
                    //执行强制释放后的回调
                    if (m_heroMain.heroData.alive && mForceCastCB != null)
                    {
                        // The field is copied and cleared before the call, so the callback runs
                        // once even if it starts another forced cast.
                        System.Action forceCastCB = mForceCastCB;
                        mForceCastCB = null;
                        forceCastCB();
                    }
                };
                // Switches back to first person after a delay. The force-cast callback runs 0.15 s
                // later.
                m_heroModelUnitReinhardt.SwitchFVDelay();
                skillCloseDelayUpdateTimer = TimerManager.SetTimeOut(0.15f, cb);

            }
        }
        else if (m_hero != null && m_hero.modelUnit != null)
        {
            if (skillDelayUpdateTimer != -1)
            {
                TimerManager.RemoveTimeOut(skillDelayUpdateTimer);
                skillDelayUpdateTimer = -1;
            }
            // A watched hero in the death camera switches to first person; otherwise a
            // third-person hero just hides the shield.
            if (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is SceneCameraMode_HeroMainDie)
            {
                (m_hero as HeroOtherReinhardt).SwitchSkillFV();
            }
            else if (!m_hero.isFV)
            {
                m_hero.modelUnit.aniCtrl.PlayAniState(ANI_SHIELD, false);
                (m_hero.modelUnit as HeroModelUnitOtherReinhardt).ShowShield(false);
            }
            if (m_barrierFiledSkillUI != null)
            {
                m_barrierFiledSkillUI.Show(false);
            }
        }
    }

    public override void OnDead()
    {
        base.OnDead();
        // Drops any pending forced cast and block time before hiding the shield.
        mForceCastCB = null;
        mBreakCastTime = 0f;
        CloseFiled();
    }

    public override void ClearState()
    {
        base.ClearState();
        mForceCastCB = null;
        mBreakCastTime = 0f;
        CloseFiled();

        // If the servant still reports the shield open after the visuals close, CastSkill runs,
        // and with servant life above 0 it sends the toggle message.
        if (isBarrierFiledOpen)
        {
            CastSkill();
        }
    }

    internal override void OnModelResLoaded(HeroModelUnit heroMuitl)
    {
        // Ignores load events for other model units.
        if (heroModelUnit != heroMuitl)
        {
            return;
        }
        UpdateFiled();
    }

    void OnWeaponResLoaded(WeaponModelUnit weaponModelUnit)
    {
        // Ignores loads for a weapon that is no longer the current one.
        if (m_hero.weaponMgr.curWeapon == null || weaponModelUnit.weapon != m_hero.weaponMgr.curWeapon)
        {
            return;
        }
        if (released)
        {
            return;
        }
        UpdateFiled();
    }
    public override void SwitchView()
    {
        base.SwitchView();
        if (heroModelUnit.modelLoaded)
        {
            UpdateFiled();
        }
        // lastlife is not reset, so the level is re-sent only when life next changes.
        lastBloodIndicatorLev = -1;
    }

    //观战
    private void OnWatchHeroChanged(HeroBase hero)
    {
        // Applies only during the guide. The UI shows the live shield state for the watched hero
        // and is hidden otherwise.
        if (GuideManager.IsGuiding() && m_barrierFiledSkillUI != null)
        {
            if (m_hero == hero && WatchManager.singleton.watchHero != null && hero.id == WatchManager.singleton.watchHero.id)
            {
                m_barrierFiledSkillUI.Show(isBarrierFiledOpen);
            }
            else
            {
                m_barrierFiledSkillUI.Show(false);
            }
        }
    }
}
