/*
 * A scoped rifle unit whose scope, m_scope, is built from ConfigHeroAna and driven through 졟 (open
 * animation) and 졶 (close animation). For the main hero, each change is reported as a motion
 * carrying code 1 or 2. The scope is forced shut on wall climbing, reloading or the main hero's
 * death. For other heroes, SetMotion replays received states on their model unit. While
 * snipeSkill.졶() holds, held input fires weapon unit 1 and the scope callback makes unit 1
 * current. Hits are uploaded as an attack message followed by a fire message.
 */
using System.Collections.Generic;
using UnityEngine;

internal class WeaponUnitAnaRifle : WeaponUnitGun
{
    /// <summary>
    /// Per-shot sequence sent as firePose; after 999 it wraps to 0.
    /// </summary>
    protected int 젥졂;
    /// <summary>
    /// Holds the last state given to SetMotion; non-main heroes pass it back to 졶 in Init and
    /// ChangeWeapon.
    /// </summary>
    private int m_scopeState;
    private global::졶.졤 m_scope;
    private SnipeSkill m_snipeSkill;
    private SnipeSkill snipeSkill
    {
        get
        {
            return m_snipeSkill ?? (m_snipeSkill = 젠젮.skillMgr.GetSkill<SnipeSkill>());
        }
        set
        {
            m_snipeSkill = value;
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public global::졶.졤 졒()
    {
        return m_scope;
    }
    public override void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
    {
        base.Init(weapon, bulletID, weaponIndex);
        ConfigHeroAnaLine config = ConfigManager.GetConfig<ConfigHeroAna>().GetConfigData();
        GunScopeParams scopeParams = new GunScopeParams
        {
            ZoomMode = config.ZoomMode,
            ZoomInTime = config.ZoomInTime,
            ZoomOutTime = config.ZoomOutTime,
            ZoomFactor = config.ZoomFactor
        };
        m_scope = new global::졶.졤(weapon, scopeParams);
        m_scope.졶(new System.Action(OnScopeCallback), (System.Action)null);
        // Non-main heroes restore their last received scope state right away.
        if (!졪().isHeroMain)
        {
            this.졶(m_scopeState);
        }
    }
    private void OnScopeCallback()
    {
        // When snipeSkill.졶() is true, the current weapon switches to unit 1 and its recoil and
        // spread are cleared, so unit 1 does not inherit accumulated spread.
        if (snipeSkill.졶())
        {
            젠젮.weaponMgr.curWeapon.SetCurUnit(1);
            젠젮.weaponMgr.curWeapon.spread.ClearRecoilAndSpread();
        }
    }
    public override void EffectMuzzleFlash()
    {
        if (졫() == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(졫().Model))
        {
            // The enemy flag selects which variant of the effect name is looked up.
            string effectName = SEffectManager.GetEffectName(졫().Model, 졪().isEnemy);
            SEffectTimeout effect = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);
            effect.Init(global::졶.젻.젮졌.졫(), 젠젮.position, Space.World, global::졶.젎.젭젝, 1f, "");
            effect.Stop(false);
            SEffectManager.singleton.Reclaim(effect);
        }
    }
    public override void Release()
    {
        base.Release();
        // This uses 졃, the same call the immediate path of 졶 makes.
        if (m_scope.젎())
        {
            m_scope.졃();
        }
    }
    protected override void InitInternal()
    {
        base.InitInternal();
        if (젠젮.isHeroMain)
        {
            졵().m_gunScope = m_scope;
            // Each listener is added here with true and removed in ReleaseInternal with false,
            // using the same name and handler. Both the main-hero set and the game_show_gunscope
            // listener must stay paired.
            GameDispatcher.AddOrRemoveEventListener("heromain_begin_climb_wall", new EventCallback(ForceCloseScope), true);
            GameDispatcher.AddOrRemoveEventListener<HeroBase, HeroBase>("player_killed", new EventCallback<HeroBase, HeroBase>(OnPlayerKilled), true);
            GameDispatcher.AddOrRemoveEventListener("weapon_reload", new EventCallback(ForceCloseScope), true);
        }
        GameDispatcher.AddOrRemoveEventListener<int>("game_show_gunscope", new EventCallback<int>(OnShowGunScope), true);
    }
    protected override void ReleaseInternal()
    {
        base.ReleaseInternal();
        if (젠젮.isHeroMain)
        {
            졵().m_gunScope = null;
            GameDispatcher.AddOrRemoveEventListener("heromain_begin_climb_wall", new EventCallback(ForceCloseScope), false);
            GameDispatcher.AddOrRemoveEventListener<HeroBase, HeroBase>("player_killed", new EventCallback<HeroBase, HeroBase>(OnPlayerKilled), false);
            GameDispatcher.AddOrRemoveEventListener("weapon_reload", new EventCallback(ForceCloseScope), false);
        }
        GameDispatcher.AddOrRemoveEventListener<int>("game_show_gunscope", new EventCallback<int>(OnShowGunScope), false);
    }
    protected override void OnMouseContinuous()
    {
        if (젠젮.isHeroMain && !젠젮.heroData.alive)
        {
            return;
        }
        // With snipeSkill.졶() true, held fire calls unit 1's 좂 only when unit 0 reports CanFire;
        // otherwise this unit calls its own 좂.
        if (snipeSkill.졶())
        {
            if (졈().GetWeaponUnitByIndex(0).젲() == EWeaponCheck.CanFire)
            {
                졈().GetWeaponUnitByIndex(1).좂();
                return;
            }
        }
        else
        {
            좂();
        }
    }
    public override void Update()
    {
        base.Update();
        m_scope.Update();
        // m_speedModify follows m_scope.젎() every frame, but only while 졸() is 0.
        if (졸() == 0 && 졵() != null)
        {
            졵().m_speedModify = m_scope.젎();
        }
    }
    /// <summary>
    /// Shared handler for wall climbing, reloading and the main hero's death; it takes the
    /// immediate close path.
    /// </summary>
    private void ForceCloseScope()
    {
        this.졶(true);
    }
    /// <summary>
    /// Does nothing unless m_scope.젎() is true. It picks 졃 when immediate, else 젣. It then makes
    /// this the current unit on 젠졅, refreshes its spread, plays the close animation and sound, and
    /// reports the change for the main hero.
    /// </summary>
    public void 졶(bool immediate = false)
    {
        if (m_scope.젎())
        {
            if (immediate)
            {
                m_scope.졃();
            }
            else
            {
                m_scope.젣();
            }
            젠졅.SetCurUnit(this);
            젠졅.spread.Update();
            if (졪().modelUnit != null)
            {
                졪().modelUnit.aniCtrl.졶("close", -1, 0f);
            }
            졪().PlaySoundFx("hero/ana/ana_camera_close", 졪().heroData.alive, -1, 0, false);
            if (졪().isHeroMain)
            {
                // An immediate close deletes the motion keyed by GetHashCode; a gradual close adds
                // a motion with code 2 that ends 10 seconds after now.
                if (immediate)
                {
                    global::졶.점.Send(new tos_fight_del_motion
                    {
                        id = GetHashCode()
                    });
                    return;
                }
                global::졶.점.Send(new tos_fight_add_motion
                {
                    motion = new p_motion_info
                    {
                        id = GetHashCode(),
                        start_time = UnityEngine.Time.realtimeSinceStartup,
                        end_time = UnityEngine.Time.realtimeSinceStartup + 10f,
                        type = 0,
                        motion_params = new int[]
                        {
                                    졈().id,
                                    졅(),
                                    2
                        }
                    }
                });
            }
        }
    }
    /// <summary>
    /// Mirrors 졶 but is gated on m_scope.졭(). It calls 젭 when immediate, else 정, plays the open
    /// animation and sound, and sends a code-1 motion for the main hero. It leaves the current unit
    /// and spread untouched.
    /// </summary>
    public void 졟(bool immediate = false)
    {
        if (m_scope.졭())
        {
            if (immediate)
            {
                m_scope.젭();
            }
            else
            {
                m_scope.정();
            }
            if (졪().modelUnit != null)
            {
                졪().modelUnit.aniCtrl.졶("open", -1, 0f);
            }
            졪().PlaySoundFx("hero/ana/ana_camera_open", 졪().heroData.alive, -1, 0, false);
            if (젠젮.isHeroMain)
            {
                global::졶.점.Send(new tos_fight_add_motion
                {
                    motion = new p_motion_info
                    {
                        id = GetHashCode(),
                        start_time = UnityEngine.Time.realtimeSinceStartup,
                        end_time = UnityEngine.Time.realtimeSinceStartup + 10f,
                        type = 0,
                        motion_params = new int[]
                        {
                                    졈().id,
                                    졅(),
                                    1
                        }
                    }
                });
            }
        }
    }
    /// <summary>
    /// Applies only to first-view heroes. State 0 makes 졈().modelUnitMgr active and the model unit
    /// visible; any other value, e.g. 1, hides both.
    /// </summary>
    private void OnShowGunScope(int state)
    {
        if (졪() != null && 졪().isFV)
        {
            if (졈() != null && 졈().modelUnitMgr != null)
            {
                졈().modelUnitMgr.SetActive(state == 0);
            }
            if (졪().modelUnit != null)
            {
                졪().modelUnit.Visible = (state == 0);
            }
        }
    }
    private void OnPlayerKilled(HeroBase killer, HeroBase victim)
    {
        // Only the main hero's own death closes the scope; other kills are ignored.
        if (victim.isHeroMain)
        {
            this.ForceCloseScope();
        }
    }
    /// <summary>
    /// The codes match the motion params sent above. On first view, 1 opens, 2 closes gradually and
    /// 0 closes at once. Other views close on 0 or 2 and open on 1 through HeroModelUnitOtherAna.
    /// Any other state is stored but changes nothing.
    /// </summary>
    public override void SetMotion(int state)
    {
        m_scopeState = state;
        if (졪().isFV)
        {
            switch (state)
            {
                default:
                    return;
                case 0:
                    this.졶(true);
                    return;
                case 2:
                    this.졶(false);
                    return;
                case 1:
                    this.졟(false);
                    return;
            }
        }
        switch (state)
        {
            default:
                return;
            case 0:
            case 2:
                (졪().modelUnit as HeroModelUnitOtherAna).CloseScope();
                return;
            case 1:
                (졪().modelUnit as HeroModelUnitOtherAna).OpenScope();
                return;
        }
    }
    public override void SwitchOff()
    {
        base.SwitchOff();
        // Switching off uses the immediate close path.
        this.졶(true);
    }
    public override void ChangeWeapon()
    {
        base.ChangeWeapon();
        // Non-main heroes reapply the stored scope state after a weapon change.
        if (!젠젮.isHeroMain)
        {
            this.졶(m_scopeState);
        }
    }
    /// <summary>
    /// Flattens every hit of every group into one list in order; e.g. groups of 2 and 1 hits give 3
    /// entries.
    /// </summary>
    protected override void UploadHit(WeaponHitData[][] hits, int bulletId, Vector3 firePos)
    {
        List<p_hitg_info_toc> list = new List<p_hitg_info_toc>();
        for (int i = 0; i < hits.Length; i++)
        {
            for (int j = 0; j < hits[i].Length; j++)
            {
                WeaponHitData weaponHitData = hits[i][j];
                p_hitg_info_toc item = new p_hitg_info_toc
                {
                    id = weaponHitData.조졮,
                    bodyPart = weaponHitData.조젦,
                    pos = weaponHitData.조젚,
                    timeStamp = weaponHitData.조졳
                };
                list.Add(item);
            }
        }
        젥졂 = (젥졂 + 1) % 1000;
        int missleIndex = SBulletBase.GetMissleIndex();
        // A zero firePos is replaced by the point 20 units along forwardCamera from positionSlot.
        firePos = ((firePos == Vector3.zero) ? (global::졟.졟졟.singleton.positionSlot + global::졟.졟졟.singleton.forwardCamera * 20f) : firePos);
        // Both messages share missleIndex. The attack carries 졫().ID, while the fire message
        // carries the bulletId argument. Both times are realtimeSinceStartup minus 졒졆.젛().
        tos_fight_atk tos_fight_atk = new tos_fight_atk
        {
            firePose = 젥졂,
            fireDir = firePos,
            index = missleIndex,
            bullet_id = 졫().ID,
            action = 젝(),
            time = Time.realtimeSinceStartup - global::졶.젗.졒졆.젛()
        };
        global::졶.점.Send(tos_fight_atk);
        global::졶.점.Send(new tos_fight_fireg
        {
            fromPos = 졈().hero.modelUnit.position,
            hitList = list.ToArray(),
            index = missleIndex,
            firePos = firePos,
            bullet_id = bulletId,
            is_instance = 졫().is_instance,
            time = Time.realtimeSinceStartup - global::졶.젗.졒졆.젛()
        });
    }
}
