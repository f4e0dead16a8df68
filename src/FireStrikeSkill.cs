using UnityEngine;
using UnityEngine.UI;

// 热痛烈焰之弹
public class FireStrikeSkill : SkillBase
{
    protected float lastCastTime
    {
        get { return m_lastCastTime; }
        set { m_lastCastTime = value; }
    }
    /// <summary>
    /// The same id is sent as bullet_id in tos_fight_atk.
    /// </summary>
    private int kBULLET_BASE_ID = 803;	//子弹表的第一个id
    private ConfigBulletLine m_bulletConfigLine;
    private SBulletManager m_bulletManager;
    private FireStrikeSkillUI m_ui;

    /// <summary>
    /// Starting at -999 makes NeedCD false at level start. With TimeCD 10 at time 0, the elapsed
    /// 999 is greater than 10, so the skill is ready.
    /// </summary>
    protected float m_lastCastTime = -999;
    private int m_motionParams;
    private Transform m_emitEffectSlot;
    /// <summary>
    /// The slot is resolved lazily and cached until SwitchView clears it. It returns null unless
    /// FVMountEffect has exactly two entries, and that check is used for both views.
    /// </summary>
    private Transform emitEffectSlot
    {
        get
        {
            if (m_bulletConfigLine.FVMountEffect.Length != 2)
            {
                return null;
            }
            if (m_emitEffectSlot == null)
            {
                // Index 0 is the emit slot and index 1 the close slot, taken from the FV or TV
                // list by m_hero.isFV.
                m_emitEffectSlot = m_hero.isFV ? m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlot(m_bulletConfigLine.FVMountEffect[0]) : m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlot(m_bulletConfigLine.TVMountEffect[0]);
            }
            return m_emitEffectSlot;
        }
    }
    private Transform m_closeEffectSlot;
    private Transform closeEffectSlot
    {
        get
        {
            if (m_bulletConfigLine.FVMountEffect.Length != 2)
            {
                return null;
            }
            if (m_closeEffectSlot == null)
            {
                m_closeEffectSlot = m_hero.isFV ? m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlot(m_bulletConfigLine.FVMountEffect[1]) : m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlot(m_bulletConfigLine.TVMountEffect[1]);
            }
            return m_closeEffectSlot;

        }
    }
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bulletConfigLine = SGlobalConfig.bullet.GetLine(kBULLET_BASE_ID);
        m_bulletManager = new SBulletManager();
        m_bulletManager.Init(m_hero);
        // Only the main hero gets the UI and the view-switch listener. Other heroes call
        // SwitchView right away to apply the stored motion state.
        if (m_hero.isHeroMain)
        {
            m_ui = new FireStrikeSkillUI();
            m_ui.Init("UI/SkillUI/FireStrikeSkillUI");
            AddOrRemoveEventListener(true);
        }
        else
        {
            SwitchView();
        }
    }

    public override void Release()
    {
        base.Release();
        // Mirrors Init, so the listener is removed only where it was added.
        if (m_hero.isHeroMain)
        {
            if (m_ui != null)
            {
                m_ui.Release();
            }
            AddOrRemoveEventListener(false);
        }
        m_bulletManager.Release();
    }

    private void AddOrRemoveEventListener(bool a)
    {
        // true registers OnSwitchView and false unregisters it.
        GameDispatcher.AddOrRemoveEventListener<em_FightSceneCamera_Type>("hero_main_switch_view", new EventCallback<em_FightSceneCamera_Type>(OnSwitchView), a);
    }

    public override void Update()
    {
        base.Update();
        if (m_hero.isHeroMain)
        {
            // Waits for the weapon model because the effect slots are looked up on it.
            if (m_heroMain.weaponMgr.curWeapon == null || !m_heroMain.weaponMgr.curWeapon.modelUnitMgr.modelLoaded)
            {
                return;
            }
            // Runs once per cooldown end: showing the UI makes isShow true, so this does not
            // repeat until RefreshCD hides it again.
            if (m_ui != null && !m_ui.isShow && !NeedCD())
            {
                m_ui.Show(true);
                ActiveDisableEffect();
                m_heroMain.PlaySoundFx("fps1/2D/convert", m_heroMain.heroData.alive, -1, 0, false);
            }
        }
    }

    //尝试释放
    public bool TryToCast()
    {
        // Returns false with no side effects while cooling. Otherwise it stamps the cast time
        // before CastSkill runs.
        if (NeedCD())
        {
            return false;
        }
        RefreshCD();
        CastSkill();
        return true;
    }

    void OnSwitchView(em_FightSceneCamera_Type a)
    {
        SwitchEffect();

    }

    public void RefreshCD()
    {
        lastCastTime = Time.timeSinceLevelLoad;
        m_ui.Show(false);
        ActiveEmitEffect();
    }

    public bool NeedCD()
    {
        // The check is inclusive. With TimeCD 5 and a cast at 10.0, the skill is still cooling at
        // 15.0 and ready just after it.
        return Time.timeSinceLevelLoad - lastCastTime <= TimeCD;
    }

    public override void OnDead()
    {
        base.OnDead();
        if (m_hero.isHeroMain)
        {
            if (m_ui != null)
            {
                m_ui.Show(false);
            }
            // Guards the chain because the effect slots resolve through the weapon's model unit.
            if (m_heroMain.weaponMgr != null && m_heroMain.weaponMgr.curWeapon != null && m_heroMain.weaponMgr.curWeapon.modelUnitMgr != null)
            {
                ActiveCloseEffect();
            }
        }
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        // DelayTime is in milliseconds, so 300 becomes 0.3 s. MPUseBullet checks released and
        // alive again because the hero can die during the delay.
        TimerManager.SetTimeOut(m_bulletConfigLine.DelayTime * 0.001f, () =>
        {
            MPUseBullet();
        });
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
    }

    internal override void OnFightMultiAtk(toc_fight_multi_atk msg)
    {
        base.OnFightMultiAtk(msg);
        // Fires one bullet per entry, using each sent position and direction as they are.
        for (int i = 0; i < msg.list.Length; ++i)
        {
            OPUseBullet(msg.list[i].fromPos, msg.list[i].fireDir);
        }
    }

    internal override void OnFightAtk(toc_fight_atk msg)
    {
        base.OnFightAtk(msg);
        // A single attack carries only the aim point in fireDir. The start is recomputed from the
        // local muzzle, and the direction is the aim point minus that start.
        Vector3 startPos = GetMissleFirePos(m_hero.isFV ? EUnitViewMode.FV : EUnitViewMode.TV);
        Vector3 dir = msg.fireDir - startPos;
        OPUseBullet(startPos, dir);
    }


    //MP
    public void MPUseBullet()
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }
        // The same index goes into the message and into the local bullet.
        int index = SBulletBase.GetMissleIndex();
        Vector3 startPos = GetMissleFirePos(EUnitViewMode.FV);
        FireDirParam fireDir = GetFireDir(startPos);

        //send msg
        tos_fight_atk data = new tos_fight_atk
        {
            firePose = Skillid,
            fireDir = fireDir.hitPos,
            index = index,
            bullet_id = kBULLET_BASE_ID,
            action = 0,
            time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
            type = 1
        };
        // The aim point, not a direction, goes out as fireDir. Time is measured from the battle's
        // client start time.
        NetClient.Send(data);

        SBulletManager.BulletFireParam zBullet = new SBulletManager.BulletFireParam()
        {
            firePos = startPos,
            fireDir = fireDir.fireDir,
            missleIndex = index,
            skillId = m_skillid
        };

        SBulletBase bulletBase = m_bulletManager.GetBullet(m_bulletConfigLine);
        bulletBase.Fire(zBullet);

    }

    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {
        // A ray is cast from startPos along dir. On a ground hit the direction is redirected to
        // the hit point; otherwise dir is kept.
        FireDirParam _dir = GetFireDir(startPos, dir);
        int index = SBulletBase.GetMissleIndex();

        SBulletManager.BulletFireParam zBullet = new SBulletManager.BulletFireParam()
        {
            firePos = startPos,
            fireDir = _dir.fireDir,
            missleIndex = index,
            skillId = Skillid
        };
        SBulletBase bulletBase = m_bulletManager.GetBullet(m_bulletConfigLine);
        bulletBase.Fire(zBullet);
    }

    protected FireDirParam GetFireDir(Vector3 startPos)
    {
        FireDirParam fireDir = new FireDirParam();
        RaycastHit rayHit;
        Ray ray = CameraManager.singleton.ray;
        // Casts the camera ray up to 1000 units against ground. On a hit, the shot aims from the
        // muzzle to that point. On a miss, hitPos is 50 units ahead of the camera and the
        // direction is the ray's own.
        if (Physics.Raycast(ray, out rayHit, 1000, MapLayerMask.groundMask))
        {
            fireDir.rayHit = true;
            fireDir.hitPos = rayHit.point;
            fireDir.fireDir = rayHit.point - startPos;
        }
        else
        {
            fireDir.rayHit = false;
            fireDir.hitPos = CameraManager.singleton.camera.transform.position + CameraManager.singleton.camera.transform.forward * 50;
            fireDir.fireDir = ray.direction;
        }

        return fireDir;
    }

    protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
    {
        FireDirParam fireDir = new FireDirParam();
        RaycastHit rayHit;
        if (Physics.Raycast(startPos, dir, out rayHit, 1000, MapLayerMask.groundMask))
        {
            fireDir.rayHit = true;
            fireDir.hitPos = rayHit.point;
            fireDir.fireDir = rayHit.point - startPos;
        }
        else
        {
            fireDir.rayHit = false;
            fireDir.hitPos = CameraManager.singleton.camera.transform.position + CameraManager.singleton.camera.transform.forward * 50;
            fireDir.fireDir = dir;
        }
        return fireDir;
    }

    protected Vector3 GetMissleFirePos(EUnitViewMode viewModel)
    {
        Vector3 missleFirePos;
        Transform slotTransform = null;
        // Uses the first GunFireSlot entry. It falls back to the hero's centre when none is listed
        // or the slot is not found.
        if (m_bulletConfigLine.GunFireSlot.Length > 0)
        {
            slotTransform = m_hero.modelUnit.GetSlot(m_bulletConfigLine.GunFireSlot[0]);
        }
        if (slotTransform == null)
        {
            missleFirePos = m_hero.centerPos;
        }
        else
        {
            missleFirePos = slotTransform.position;
        }
        if (viewModel == EUnitViewMode.FV)
        {
            // Projects the point to the screen through the hero's FV camera and back through the
            // main camera. The result sits at the same screen position and depth in the main
            // camera's space.
            Vector3 tempPos = m_hero.fvCamera.WorldToScreenPoint(missleFirePos);
            missleFirePos = CameraManager.singleton.camera.ScreenToWorldPoint(tempPos);
        }
        return missleFirePos;
    }

    private void ActiveEmitEffect()
    {
        // Emit on and close off. The main hero also sends removal of its motion record, keyed by
        // this object's hash.
        SEffectManager.PlayEffect(emitEffectSlot, true);
        SEffectManager.PlayEffect(closeEffectSlot, false);
        if (m_hero.isHeroMain)
        {
            tos_fight_del_motion motion = new tos_fight_del_motion() { id = GetHashCode() };
            NetClient.Send(motion);
        }
    }

    private void ActiveDisableEffect()
    {
        SEffectManager.PlayEffect(emitEffectSlot, false);
        SEffectManager.PlayEffect(closeEffectSlot, true);
        // motion_params {Skillid, 1} maps to ActiveDisableEffect in DoSkillMotion. end_time is 10
        // s after start.
        if (m_hero.isHeroMain)
        {
            tos_fight_add_motion motion = new tos_fight_add_motion();
            motion.motion = new p_motion_info()
            {
                id = GetHashCode(),
                start_time = Time.realtimeSinceStartup,
                end_time = Time.realtimeSinceStartup + 10f,
                type = 1,
                motion_params = new int[2] { Skillid, 1 }
            };
            NetClient.Send(motion);
        }
    }

    private void ActiveCloseEffect()
    {
        SEffectManager.PlayEffect(emitEffectSlot, false);
        SEffectManager.PlayEffect(closeEffectSlot, false);
        // State 2 turns both effects off.
        if (m_hero.isHeroMain)
        {
            tos_fight_add_motion motion = new tos_fight_add_motion();
            motion.motion = new p_motion_info()
            {
                id = GetHashCode(),
                start_time = Time.realtimeSinceStartup,
                end_time = Time.realtimeSinceStartup + 10f,
                type = 1,
                motion_params = new int[2] { Skillid, 2 }
            };
            NetClient.Send(motion);
        }
    }

    private void SwitchEffect()
    {
        // UI shown means ready, so the close effect plays; hidden means the emit effect plays.
        // This does nothing without a UI.
        if (m_ui != null)
        {
            SEffectManager.PlayEffect(emitEffectSlot, !m_ui.isShow);
            SEffectManager.PlayEffect(closeEffectSlot, m_ui.isShow);
        }
    }


    void OnResLoaded(WeaponModelUnit wpModelUnit)
    {
        if (released || !m_hero.heroData.alive)
        {
            return;
        }
        // Replays the stored state once the weapon model has finished loading.
        DoSkillMotion(m_motionParams);

    }

    public override void SwitchView()
    {
        // The cached slots are cleared because they belong to the previous view's weapon model.
        m_emitEffectSlot = null;
        m_closeEffectSlot = null;
        if (m_hero.weaponMgr.curWeapon == null)
        {
            return;
        }
        if (m_hero.weaponMgr.curWeapon.modelUnitMgr.modelLoaded)
        {
            DoSkillMotion(m_motionParams);
        }
        else
        {
            m_hero.weaponMgr.curWeapon.modelUnitMgr.AddResLoadedCallBack(OnResLoaded);
        }
    }

    public override void SetMotion(int[] motionParams, bool addOrRemove)
    {
        // Expects {skillId, state} and uses the second value. Removal resets the state to 0, which
        // is the emit effect; adding {id, 2} selects the close effect.
        if (motionParams.Length < 2)
        {
            return;
        }

        m_motionParams = addOrRemove ? motionParams[1] : 0;
        DoSkillMotion(m_motionParams);
    }

    void DoSkillMotion(int m_motionParams)
    {
        // Needs both the hero and weapon models loaded. Otherwise the state stays in
        // m_motionParams for SwitchView or OnResLoaded to replay. Values other than 0, 1 and 2 are
        // ignored.
        if (m_hero == null || m_hero.modelUnit == null || !m_hero.modelUnit.modelLoaded||m_hero.weaponMgr.curWeapon==null|| !m_hero.weaponMgr.curWeapon.modelUnitMgr.modelLoaded) {
            return;
        } 
        switch (m_motionParams)
        {
            case 0:
                ActiveEmitEffect();
                return;
            case 1:
                ActiveDisableEffect();
                return;
            case 2:
                ActiveCloseEffect();
                return;
        }
    }
}
