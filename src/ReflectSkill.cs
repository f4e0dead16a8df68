using UnityEngine;

internal class ReflectSkill : SkillBase
{
    public const int ProjectileID = 10072;
    /// <summary>
    /// Key into SGlobalConfig.bullet, read once in Init to fill configs.
    /// </summary>
    public const int BulletID = 704;

    private SBulletManager m_bulletMgr;
    private ConfigBulletLine configs;
    /// <summary>
    /// Last motion array kept by SetMotion and replayed by SwitchView; index 1 holds the stage.
    /// </summary>
    private int[] curMotion;

    /// <summary>
    /// One phase state per view, so the OnStart/OnEnd guards only see the state of the view being
    /// shown.
    /// </summary>
    private EActionStatus statusFV = EActionStatus.None;
    private EActionStatus statusSV = EActionStatus.None;
    EActionStatus status
    {
        get
        {
            return isFV ? statusFV : statusSV;
        }

        set
        {
            if (isFV)
                statusFV = value;
            else
                statusSV = value;
        }
    }
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        // GetFireTran copes with a null line here by falling back to the model centre.
        configs = SGlobalConfig.bullet.GetLine(BulletID);

        // Created per skill instance and released in Release.
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(m_hero); 
    }

    public override void Release()
    {
        base.Release();
        m_bulletMgr.Release();
    }

    /// <summary>
    /// Does nothing for outside callers; the remote replay reaches the base version from
    /// OnStartCast and OnStartSwing.
    /// </summary>
    public override void OPUseSkill(float[] extraInfo, int[] firendTargetList)
    {
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();

        if (!(m_hero is HeroMainGenji))
            return;

        // Firing stays blocked from cast until OnEnded removes the block.
        m_heroMain.AddForbidFire();
        m_hero.weaponMgr.SwitchWeaponForce(2);
        m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(true, -1);
        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", true);
        m_hero.modelUnit.aniCtrl.SetBool("sword", true);

        // The sword skill reads this flag to skip ultimate2 and to end on weapon 2.
        if (m_hero is HeroMainGenji)
            (m_hero as HeroMainGenji).isR_Start = true;
        
        // Only two params are sent; the receiving SetMotion needs nothing beyond the stage for a
        // cast.
        tos_fight_add_motion addMotion = new tos_fight_add_motion();
        addMotion.motion = new p_motion_info
        {
            id = GetHashCode(),
            start_time = Time.realtimeSinceStartup,
            end_time = Time.realtimeSinceStartup + 20,
            type = 1,
            motion_params = new[] { Skillid, 1 }
        };
        NetClient.Send(addMotion);
    }

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();

        if (!(m_hero is HeroMainGenji))
            return;

        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", true);
        m_hero.modelUnit.aniCtrl.SetBool("sword", true);

        tos_fight_add_motion addMotion = new tos_fight_add_motion();
        addMotion.motion = new p_motion_info
        {
            id = GetHashCode(),
            start_time = Time.realtimeSinceStartup,
            end_time = Time.realtimeSinceStartup + 20,
            type = 1,
            motion_params = new[] { Skillid, 2 }
        };
        NetClient.Send(addMotion);
    }

    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();

        if (!(m_hero is HeroMainGenji))
            return;

        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", false);

        // The sword flag follows whether the sword ultimate is still swinging, so that pose
        // survives the end of the reflect.
        if (m_hero is HeroMainGenji)
            m_hero.modelUnit.aniCtrl.SetBool("sword",
                (m_hero as HeroMainGenji).isSwingingExSword);

        tos_fight_add_motion addMotion = new tos_fight_add_motion();
        addMotion.motion = new p_motion_info
        {
            id = GetHashCode(),
            start_time = Time.realtimeSinceStartup,
            end_time = Time.realtimeSinceStartup + 20,
            type = 1,
            motion_params = new[] { Skillid, 3 }
        };
        NetClient.Send(addMotion);
    }

    protected override void OnEnded()
    {
        base.OnEnded();

        if (!(m_hero is HeroMainGenji))
            return;

        // Sampled once, and used for both the weapon choice and the drawn-sword effect below.
        var isSwingingExSword = (m_hero as HeroMainGenji).isSwingingExSword;

        if (!isSwingingExSword)
            m_hero.weaponMgr.SwitchWeaponForce(1);
        else
            m_hero.weaponMgr.SwitchWeaponForce(3);

        (m_hero as HeroMainGenji).isR_Start = false;
        m_hero.modelUnit.aniCtrl.SetBool("sword", isSwingingExSword);
        // Lifts the block from OnBeginCast. The isR_Start flag was cleared just before.
        m_heroMain.DelForbidFire();

        if (isSwingingExSword)
        {
            SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(3);

            System.Action action = delegate ()
            {
                SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), true);
            };

            // If weapon 3 is still loading, the effect waits and is dropped if the skill is
            // released or status is no longer None by then.
            if (weapon.modelUnitMgr.modelLoaded)
                action();
            else
                weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
                {
                    if (released)
                        return;

                    if (status != EActionStatus.None)
                        return;

                    action();
                });
        }

        // Same GetHashCode id as the stage messages, so receivers take the removal path.
        tos_fight_del_motion delMotion = new tos_fight_del_motion();
        delMotion.id = GetHashCode();
        NetClient.Send(delMotion);
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();
        // Only the reflect flag is cleared here; weapon and firing state are left as they are.
        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", false);
    }

    /// <summary>
    /// The direction is not normalized, so its length equals the distance. Example: from (0,1,0) to
    /// (0,1,10) it is (0,0,10). Each shot takes a fresh missile index and a bullet built from
    /// configs.
    /// </summary>
    public void FireProjectile(HeroBase hero, Vector3 endPoint, EUnitViewMode mode)
    {
        Vector3 beginPoint = GetFireTran(mode);
        Vector3 startVelocity =   endPoint - beginPoint;
        int missleIndex = SBulletBase.GetMissleIndex();

        var param = new SBulletManager.BulletFireParam
        {
            firePos = beginPoint,
            fireDir = startVelocity,
            missleIndex = missleIndex,
        };

        var bullet = m_bulletMgr.GetBullet(configs);

        bullet.Fire(param);
    }

    /// <summary>
    /// Uses the slot named by the first GunFireEffect entry. A null config, an empty list or a
    /// missing slot returns centerPos. In FV mode the point is projected to the screen through the
    /// hero's fvCamera and back through CameraManager. The result is the world point under the same
    /// screen position for the other camera.
    /// </summary>
    Vector3 GetFireTran(EUnitViewMode mode)
    {
        Vector3 pos = heroModelUnit.centerPos;
        Transform tran = null;
        if (configs != null && configs.GunFireEffect.Length > 0)
        {
            tran = heroModelUnit.GetSlot(configs.GunFireEffect[0]);
        }

        if (tran == null)
            return pos;

        pos = tran.position;

        if (mode == EUnitViewMode.FV)
        {
            Vector3 screenPos = m_hero.fvCamera.WorldToScreenPoint(pos);
            pos = CameraManager.singleton.ScreenToWorldPoint(screenPos);
        }

        return pos;
    }

    public override void SetMotion(int[] values, bool addOrRemove)
    {
        if (values.Length < 2)
            return;

        // A removal is rewritten as stage 0, so the replay ends the skill; this writes into the
        // caller's array.
        if (!addOrRemove)
            values[1] = 0;

        curMotion = values;

        SetMotion(curMotion);
    }

    void SetMotion(int[] values)
    {
        if (curMotion == null || curMotion.Length < 2)
            return;

        // Motions are held until the model loads; OnModelResLoaded calls SwitchView, which replays
        // curMotion.
        if (!m_hero.modelUnit.modelLoaded)
            return;

        switch (values[1])
        {
            case 0:
                {
                    OnEnd();
                }
                break;

            case 1:
                {
                    OnStartCast();
                }
                break;

            case 2:
                {
                    OnStartSwing();
                }
                break;

            case 3:
                {
                    OnStartBackSwing();
                }
                break;
        }
    }

    internal override void OnModelResLoaded(HeroModelUnit heroModelUnit)
    {
        if (this.heroModelUnit != heroModelUnit)
            return;

        SwitchView();
    }

    /// <summary>
    /// Replays stage 1 for a remote hero. A repeated cast motion is a no-op while status is already
    /// Casting.
    /// </summary>
    void OnStartCast()
    {
        if (status == EActionStatus.Casting)
            return;

        m_hero.weaponMgr.SwitchWeaponForce(2);

        // The weapon model is forced visible only in the isFV view.
        if (m_hero.isFV)
            m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(true, -1);

        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", true);
        m_hero.modelUnit.aniCtrl.SetBool("sword", true);

        if (m_hero is HeroOtherGenji)
            (m_hero as HeroOtherGenji).isR_Start = true;

        status = EActionStatus.Casting;

        base.OPUseSkill(null, null);
    }

    void OnStartSwing()
    {
        if (status == EActionStatus.Swinging)
            return;

        // If a swing arrives without a prior cast, for example from None or BackSwinging, the base
        // skill is started here instead.
        if (status != EActionStatus.Casting)
            base.OPUseSkill(null, null);

        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", true);
        m_hero.modelUnit.aniCtrl.SetBool("sword", true);

        status = EActionStatus.Swinging;
    }

    void OnStartBackSwing()
    {
        if (status == EActionStatus.BackSwinging)
            return;

        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", false);

        // The sword flag follows the sword skill's swing state on a HeroOtherGenji.
        if (m_hero is HeroOtherGenji)
            m_hero.modelUnit.aniCtrl.SetBool("sword",
                (m_hero as HeroOtherGenji).isSwingingExSword);

        status = EActionStatus.BackSwinging;
    }

    void OnEnd()
    {
        if (status == EActionStatus.None)
            return;

        // For other hero types it returns before the reset below, so status keeps its last stage.
        if (!(m_hero is HeroOtherGenji))
            return;

        var isSwingingExSword = (m_hero as HeroOtherGenji).isSwingingExSword;

        (m_hero as HeroOtherGenji).isR_Start = false;
        m_hero.modelUnit.aniCtrl.SetBool("reflectSkill", false);
        m_hero.modelUnit.aniCtrl.SetBool("sword", isSwingingExSword);

        // Weapon 3 is restored while the sword ultimate is swinging; otherwise weapon 1.
        if (!isSwingingExSword)
            m_hero.weaponMgr.SwitchWeaponForce(1);
        else
            m_hero.weaponMgr.SwitchWeaponForce(3);

        if (isSwingingExSword)
        {
            SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(3);

            System.Action action = delegate ()
            {
                if (!m_hero.isEnemy)
                    SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), true);
                else
                    SEffectManager.PlayEffect(weapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), true);
            };

            if (weapon.modelUnitMgr.modelLoaded)
                action();
            else
                weapon.modelUnitMgr.AddResLoadedCallBack(delegate (WeaponModelUnit obj)
                {
                    if (released)
                        return;

                    if (status != EActionStatus.None)
                        return;

                    action();
                });
        }

        // Set last; the deferred effect callback only runs if status is None when loading
        // completes.
        status = EActionStatus.None;
    }

    public override void SwitchView()
    {
        base.SwitchView();

        // Reapplies the last motion under the new view's status. Stages already reached in that
        // view are skipped by the guards.
        SetMotion(curMotion);
    }
}
