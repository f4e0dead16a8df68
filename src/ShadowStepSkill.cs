/*
 * Two-stage skill that first fires projectile 404 and opens a 4-second window, then on a later
 * cast moves the hero to that projectile. On the first press, CastSkill plays the actions,
 * schedules MPUseBullet after the bullet delay and calls OpenConveye. MPUseBullet sends the attack
 * message and fires a local bullet whose hit callback cuts the window to 1 second. When MPUseSkill
 * is called, StartConveye locks the main hero's input, and 0.75 s later EndConveye moves the hero
 * to the bullet, reports a motion and unlocks. Update closes the window when its time runs out.
 */
using System;
using UnityEngine;
using 졶;

public class ShadowStepSkill : SkillBase
{
    public static int m_bulletId = 404;
    private ConfigBulletLine m_bulletCfg;
    private SBulletManager m_bulletMgr;
    /// <summary>
    /// True from OpenConveye until OnConveyeEnd; decides whether CastSkill fires a new projectile
    /// or asks for the move.
    /// </summary>
    private bool m_isConveying;
    private SBulletBase m_bullet;
    private ShadowStepSkillUI m_skillUI;

    /// <summary>
    /// Seconds the window stays open after a cast; m_firstStageTime is the shorter window after a
    /// hit, and m_conveyeDelay is the input lock before the move.
    /// </summary>
    private float m_conveyeTime = 4f;
    private float m_firstStageTime = 1f;
    private float m_startTime;
    private float m_endTime;
    private float m_conveyeDelay = 0.75f;
    /// <summary>
    /// Counted down by Time.deltaTime for the UI only; m_endTime, checked against real time, is
    /// what actually closes the window.
    /// </summary>
    private float m_leftTime;
    private string m_motionEffectName;
    private SEffect m_motionEffect;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bulletCfg = SGlobalConfig.bullet.GetLine(m_bulletId);
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(m_hero);

        if (m_hero.isHeroMain)
        {
            m_skillUI = new ShadowStepSkillUI();
            m_skillUI.Init("UI/SkillUI/ShadowStepSkillUI");
        }

        // The motion effect name is the camp-resolved TV effect name with every 'M' replaced by
        // 'O'.
        m_motionEffectName = m_skillinfo.TVClientEffect.ExGetCampEffect(m_hero).Replace('M', 'O');
    }

    public override void Release()
    {
        base.Release();
        if (m_hero.isHeroMain)
        {
            // Only the main hero runs EndSkill and owns the UI; the bullet manager is released for
            // every hero.
            EndSkill();
            if (m_skillUI != null)
            {
                m_skillUI.Release();
            }
        }
        m_bulletMgr.Release();
    }

    public override void Update()
    {
        base.Update();
        if (m_isConveying)
        {
            // Expiry uses real time against m_endTime, so the window closes on schedule even if
            // m_leftTime drifts from frame timing.
            if (Time.realtimeSinceStartup < m_endTime)
            {
                if (m_skillUI != null)
                {
                    m_leftTime -= Time.deltaTime;
                    // Fill is m_leftTime / m_firstStageTime, and the label rounds up; e.g. 0.4 s
                    // left after a hit gives a fill of 0.4 and a label of 1.
                    m_skillUI.SetFirstStageProgress(m_leftTime / m_firstStageTime, Mathf.CeilToInt(m_leftTime));
                }
            }
            else
            {
                if (m_skillUI != null)
                {
                    m_skillUI.SetFirstStageProgress(0f, 0);
                }
                // Expiry reclaims the projectile and closes the window without moving the hero.
                OnConveyeEnd(true);
            }
        }
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        // The first press starts the projectile and the window; while the window is open, a press
        // reaches the base cast only once the bullet reports isLoaded.
        if (!m_isConveying)
        {
            //先释放右键动作，之后立刻释放技能
            m_hero.modelUnit.aniCtrl.졶("grenade");
            if (SkillInfo.SkillAction.Length != 0)
            {
                m_hero.modelUnit.aniCtrl.졶(SkillInfo.SkillAction);
            }
            GetSkillPos(m_skillid);
            // DelayTime is scaled by 0.001, so 300 fires the bullet 0.3 s later; OpenConveye runs
            // now, so the window starts before the bullet exists.
            TimerManager.SetTimeOut(m_bulletCfg.DelayTime * 0.001f, MPUseBullet);
            OpenConveye();
        }
        else
        {
            if (m_bullet != null && m_bullet.isLoaded)
            {
                base.CastSkill(target, param);
            }
        }
        // Every press, in either stage, dispatches game_break_gunscope.
        GameDispatcher.Dispatch("game_break_gunscope");
    }

    public override void PlaySoundFx()
    {

    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        // Marks the server response as received, schedules the FV effect after MpDelayTime (scaled
        // by 0.001), then locks input for the move.
        m_recvServerRsponse = true;
        if (!string.IsNullOrEmpty(SkillInfo.FVClientEffect))
        {
            TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, FVSkillDown);
        }

        StartConveye();
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        // For another player's cast, any local projectile is reclaimed first, then the cast runs
        // locally with the FV or TV effect after MpDelayTime.
        if (m_bullet != null)
        {
            m_bullet.Reclaim();
        }
        action.status = EActionStatus.Casting;
        OnBeginCast();
        if (m_hero.isFV)
        {
            m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, FVSkillDown);
        }
        else
        {
            m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, TVSkillDown);
        }
    }

    public void MPUseBullet()
    {
        // Stops if the skill or hero was released, or the hero died, while the delay timer was
        // running.
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }
        int missleIndex = SBulletBase.GetMissleIndex();
        Vector3 missleFirePos = GetMissleFirePos(EUnitViewMode.FV);
        FireDirParam fireDir = GetFireDir(missleFirePos);

        // fireDir holds the aimed hit position rather than a direction; the toc_fight_atk handler
        // below subtracts its own fire position to get a direction.
        tos_fight_atk msg = new tos_fight_atk
        {
            firePose = Skillid,
            fireDir = fireDir.hitPos,
            index = missleIndex,
            bullet_id = m_bulletId,
            action = 0,
            time = Time.realtimeSinceStartup - global::졶.젗.졒졆.젛(),
            type = 1
        };

        global::졶.점.Send(msg);

        var param = new global::졶.젡
        {
            // Only this path puts OnBulletHit into the bullet parameters; OPUseBullet does not, so
            // only the caster's own bullet shortens the window.
            졸좈 = missleFirePos,
            졸젗 = fireDir.fireDir,
            졸져 = missleIndex,
            졸졹 = m_hero.isEnemy,
            졸접 = m_skillid,
            졸젳 = OnBulletHit,
        };

        var bullet = m_bulletMgr.GetBullet(m_bulletCfg);
        bullet.Fire(param);

        // The newest bullet replaces any earlier one, and EndConveye moves the hero to this one.
        m_bullet = bullet;
    }

    internal override void 졶(toc_fight_multi_atk msg)
    {
        m_hero.modelUnit.aniCtrl.졶("grenade");
        if (SkillInfo.SkillAction.Length != 0)
        {
            m_hero.modelUnit.aniCtrl.졶(SkillInfo.SkillAction);
        }
        // Each entry fires its own bullet, so m_bullet ends up as the last one in the list.
        for (int i = 0; i < msg.list.Length; i++)
        {
            OPUseBullet(msg.list[i].fromPos, msg.list[i].fireDir);
        }
        OpenConveye();
    }

    internal override void 졶(toc_fight_atk msg)
    {
        base.졶(msg);
        m_hero.modelUnit.aniCtrl.졶("grenade");
        if (SkillInfo.SkillAction.Length != 0)
        {
            m_hero.modelUnit.aniCtrl.졶(SkillInfo.SkillAction);
        }
        var startPos = GetMissleFirePos(m_hero.isFV ? EUnitViewMode.FV : EUnitViewMode.TV);
        // Direction from this client's fire position to the sender's aim point; e.g. start (0,1,0)
        // and aim (10,1,0) give (10,0,0).
        var dir = msg.fireDir - startPos;
        OPUseBullet(startPos, dir);
        OpenConveye();
    }

    public override void PreLoadActionRes()
    {
        base.PreLoadActionRes();

        LoadEffectIfNeed2(m_motionEffectName);
    }

    public override void SetMotion(int[] motionParams, bool addOrRemove)
    {
        base.SetMotion(motionParams, addOrRemove);
        PlayClientEffect2(m_motionEffectName, m_skillinfo.ClientEffectFollowPlayer, m_skillinfo.TVClientEffectFollowPath);
    }


    protected void LoadEffectIfNeed2(string effect)
    {
        // Loads at most once: once m_motionEffect is set it is kept and reused, so later names are
        // ignored.
        if (string.IsNullOrEmpty(effect) || m_motionEffect != null)
            return;
        m_motionEffect = SEffectManager.singleton.GetEffect<SEffect>(effect);
        if (m_skillinfo.ClientEffectFollowPlayer)
            m_motionEffect.Init(heroModelUnit.transform, Vector3.zero, Space.Self, global::졶.젎.젭졗);
        else
            m_motionEffect.Init(global::졶.젻.젮졌.졫(), m_hero.position, Space.World, global::졶.젎.젭졗);
        // Created in the stopped state, so preloading does not show it.
        m_motionEffect.Stop(false);
    }

    protected void PlayClientEffect2(string effect, bool followPlayer, string followPath)
    {
        LoadEffectIfNeed2(effect);

        if (m_motionEffect != null)
        {
            if (followPlayer)
            {
                // followPath is searched under the model; if nothing is found, the model root is
                // used.
                Transform parent = string.IsNullOrEmpty(followPath) ? heroModelUnit.transform : heroModelUnit.transform.Find(followPath);
                m_motionEffect.SetParent(parent != null ? parent : heroModelUnit.transform, Vector3.zero, Space.Self);
            }
            else
            {
                m_motionEffect.SetParent(global::졶.젻.젮졌.졫(), m_hero.position, Space.World);
            }
            m_motionEffect.Stop(false);
            m_motionEffect.Play();
        }
    }
    protected override void OnEnded()
    {
        // Ending closes the window (reclaiming the bullet) and runs the unlock path without moving
        // the hero.
        SendCancelMsgIfNeed();
        CancelPrepareCastSkill();
        HideEffect();
        OnConveyeEnd(true);
        EndConveye(false);
    }

    public override void ClearState()
    {
        base.ClearState();
        OnConveyeEnd(true);
        EndConveye(false);
    }

    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {
        var fireDir = GetFireDir(startPos, dir);

        int missleIndex = SBulletBase.GetMissleIndex();
        var param = new global::졶.젡
        {
            졸좈 = startPos,
            졸젗 = fireDir.fireDir,
            졸져 = missleIndex,
            졸접 = Skillid
        };

        var bullet = m_bulletMgr.GetBullet(m_bulletCfg);
        bullet.Fire(param);

        m_bullet = bullet;
    }

    /// <summary>
    /// Casts from the centre ray of that 졟.졟졟 singleton up to 1000 units; on a miss, the hit
    /// position is 50 units along forwardCamera from positionSlot, and the direction is the ray's
    /// own.
    /// </summary>
    protected FireDirParam GetFireDir(Vector3 startPos)
    {
        FireDirParam result = new FireDirParam();

        // 中心射线点
        RaycastHit hit;
        Ray r = global::졟.졟졟.singleton.ray;
        if (Physics.Raycast(r, out hit, 1000, global::졶.젎.젭젾 | global::졶.젎.젭젱))
        {
            result.rayHit = true;
            result.hitPos = hit.point;
            result.fireDir = hit.point - startPos;
        }
        else
        {
            result.rayHit = false;
            result.hitPos = global::졟.졟졟.singleton.positionSlot + global::졟.졟졟.singleton.forwardCamera * 50;
            result.fireDir = r.direction;
        }
        return result;
    }

    /// <summary>
    /// Same as above, but the ray starts at startPos along dir; on a miss the given dir is kept,
    /// while the hit position still comes from the local singleton.
    /// </summary>
    protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
    {
        FireDirParam result = new FireDirParam();

        RaycastHit hit;
        if (Physics.Raycast(startPos, dir, out hit, 1000, global::졶.젎.젭젾 | global::졶.젎.젭젱))
        {
            result.rayHit = true;
            result.hitPos = hit.point;
            result.fireDir = hit.point - startPos;
        }
        else
        {
            result.rayHit = false;
            result.hitPos = global::졟.졟졟.singleton.positionSlot + global::졟.졟졟.singleton.forwardCamera * 50;
            result.fireDir = dir;
        }
        return result;
    }

    protected Vector3 GetMissleFirePos(EUnitViewMode viewModel)
    {
        // Falls back to centerPos when the bullet config names no fire slot or the current weapon
        // has no position for it.
        if (m_bulletCfg.GunFireSlot.Length == 0 || !m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition(m_bulletCfg.GunFireSlot[0], out var result))
        {
            result = m_hero.centerPos;
        }

        //如果是FV，则需要对射线碰撞的世界坐标做转化
        if (viewModel == EUnitViewMode.FV)
        {
            // In FV the point is re-projected, from world to screen with fvCamera and then from
            // screen to world through the 졟.졟졟 singleton.
            Vector3 screenpos = m_hero.fvCamera.WorldToScreenPoint(result);
            result = global::졟.졟졟.singleton.ScreenToWorldPoint(screenpos);
        }
        return result;
    }

    protected void StartConveye()
    {
        // Closes the window without reclaiming the bullet, because the move still needs its
        // position.
        OnConveyeEnd(false);
        // When the main hero is missing, released, dead or has no model, nothing is locked and no
        // move is scheduled.
        if (m_heroMain == null || m_heroMain.released || !m_heroMain.heroData.alive || m_heroMain.modelUnit == null)
        {
            return;
        }
        m_heroMain.AddForbidMove();
        m_heroMain.AddForbidJump();
        m_heroMain.AddForbidFire();
        m_heroMain.AddForbidLookAround();
        m_heroMain.AddForbidSkill();
        m_heroMain.AddForbidSwitch();
        // The six Add calls are undone by the six Del calls in EndConveye, which this timer
        // triggers.
        TimerManager.SetTimeOut(m_conveyeDelay, OnForceSkillEnd);
    }

    void OnForceSkillEnd()
    {
        EndConveye(true);
    }

    protected void EndConveye(bool conveye)
    {
        if (m_heroMain == null || m_heroMain.released || !m_heroMain.heroData.alive || m_heroMain.modelUnit == null)
        {
            return;
        }
        if (conveye)
        {
            // moveState is Conveye only around SetPosNow, then set back to None.
            m_heroMain.modelUnit.moveState = MoveActionState.Conveye;
            m_hero.SetPosNow(m_bullet.position);
            m_bullet.Reclaim();
            m_heroMain.modelUnit.moveState = MoveActionState.None;

            if (m_hero.isHeroMain)
            {
                // Only the main hero reports a motion with id GetHashCode(), lasting 1 s, with
                // params [Skillid, 1].
                global::졶.점.Send(new tos_fight_add_motion
                {
                    motion = new p_motion_info
                    {
                        id = GetHashCode(),
                        start_time = Time.realtimeSinceStartup,
                        end_time = Time.realtimeSinceStartup + 1,
                        type = 1,
                        motion_params = new[]
                  {
                                Skillid,
                            1
                        },
                    }
                });
            }
        }
        m_heroMain.DelForbidMove();
        m_heroMain.DelForbidJump();
        m_heroMain.DelForbidFire();
        m_heroMain.DelForbidLookAround();
        m_heroMain.DelForbidSkill();
        m_heroMain.DelForbidSwitch();
        m_skillUI.StopSecondStage();
        m_skillUI.ShowSecondStage(false);
        // Gravity is reset after the unlock, whether or not the hero moved.
        m_heroMain.modelUnit.gravity.Reset();
    }

    private void OnConveyeEnd(bool conveye)
    {
        // Update, OnEnded and ClearState pass true to reclaim the bullet; StartConveye passes
        // false to keep it.
        if (conveye && m_bullet != null)
        {
            m_bullet.Reclaim();
        }
        if (m_skillUI != null)
        {
            m_skillUI.ShowFirstStage(false);
        }
        m_isConveying = false;
    }

    private void OnBulletHit()
    {
        // A hit after the window has closed does nothing.
        if (m_isConveying)
        {
            // The window restarts at m_firstStageTime from now, e.g. a hit at 102 s moves the end
            // to 103 s; the UI starts at 1/4 = 0.25 with a label of 1.
            m_leftTime = m_firstStageTime;
            m_startTime = Time.realtimeSinceStartup;
            m_endTime = m_startTime + m_leftTime;
            if (m_skillUI != null)
            {
                m_skillUI.SetFirstStageProgress(m_firstStageTime / m_conveyeTime, (int)m_leftTime);
                m_skillUI.ShowFirstStage(true);
            }
        }
    }

    private void OpenConveye()
    {
        m_isConveying = true;
        m_leftTime = m_conveyeTime;
        m_startTime = Time.realtimeSinceStartup;
        m_endTime = m_startTime + m_leftTime;
        // The same release sound plays for local and remote casts, followed by one random
        // SkillSoundFx entry.
        PlaySkillSound("hero/widow/widow_e_chushou");
        if (SkillInfo.SkillSoundFx != null && SkillInfo.SkillSoundFx.Length > 0)
        {
            m_hero.PlaySoundFx(SkillInfo.SkillSoundFx[UnityEngine.Random.Range(0, SkillInfo.SkillSoundFx.Length)], false, 2, 0, false);
        }
    }
}
