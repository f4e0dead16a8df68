/*
 * Holds one weapon of one hero: its config line, ammo data, a model manager and up to two
 * configured weapon units, plus an optional fight unit and later special units. Each of these is
 * registered with an InterfaceManager, which Update, Reset and Release pass through. Update does
 * nothing until the model is loaded; after that it ticks the registered parts, rays the crosshair
 * for enemies on the main hero and advances the reload timer. A reload starts in ReloadAmmo, runs
 * for reloadTime in UpdateReload, then holds heroMain.status.reloadWeapon for one more second.
 * Server fire and hit messages are routed to whichever unit owns the message's bullet ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class SWeaponBase : EventDispatcher
{
    private ConfigWeaponLine m_wlCfg;
    /// <summary>
    /// -1 means no reload is running; from 0 upward it counts seconds since ReloadAmmo started one.
    /// </summary>
    private float m_reloadTimer = -1f;
    /// <summary>
    /// -1 when idle; otherwise it counts the one-second tail after a main-hero reload before
    /// status.reloadWeapon is cleared.
    /// </summary>
    private float _outTimer = -1f;
    private HeroBase m_hero;
    /// <summary>
    /// Null unless the hero is a HeroMain; m_isHeroMain caches that test.
    /// </summary>
    private HeroMain m_heroMain;
    private HeroBase m_aimedTarget;
    /// <summary>
    /// Receives Update, Reset and Release for the model manager and every unit registered with it.
    /// </summary>
    protected InterfaceManager m_im;
    protected SWeaponModelUnitManager m_modelUnitMgr;
    private SWeaponManager m_weaponMgr;
    private WeaponData m_data;
    public WeaponUnit m_firstUnit;
    public WeaponUnit m_secondUnit;
    protected WeaponUnitFight m_fightUnit;
    /// <summary>
    /// Slot i holds the unit whose weapon index is i + 4, which GetWeaponUnitByIndex relies on.
    /// </summary>
    protected List<WeaponUnit> m_specialUnit;
    private WeaponUnit m_curUnit;
    /// <summary>
    /// Filled by InitWeaponUnit with the bullet configs of the first and second units only.
    /// </summary>
    protected Dictionary<int, ConfigBulletLine> m_cacheBulletCfg;
    protected SWeaponSpread m_spread;
    private bool m_released;
    protected bool m_isCurWeapon;
    /// <summary>
    /// Level time of the last crosshair ray, used to throttle RayEnemy.
    /// </summary>
    private float m_lastRayEnemy;
    /// <summary>
    /// Last fire ID other than -1 that PlayFire received.
    /// </summary>
    private int m_lastFireID;
    protected bool m_isHeroMain;
    private ConfigBulletLine m_curBulletCfg;
    /// <summary>
    /// Order matters: m_im must exist before the model manager and units register with it, and the
    /// bullet cache must exist before InitWeaponUnit adds to it.
    /// </summary>
    public virtual void Init(ConfigWeaponLine wl, HeroBase hero)
    {
        m_wlCfg = wl;
        m_hero = hero;
        m_heroMain = hero as HeroMain;
        m_isHeroMain = m_heroMain != null;
        m_im = new InterfaceManager();

        m_weaponMgr = hero.weaponMgr;
        InitWeaponModelUnitManager(wl);
        m_data = new WeaponData();
        m_data.Init(wl);
        m_cacheBulletCfg = new Dictionary<int, ConfigBulletLine>();
        // Indices 0 and 1 match GetWeaponUnitByIndex; a bullet ID of zero or less leaves that slot
        // null.
        m_firstUnit = InitWeaponUnit(wl.WeaponUnit1, wl.Bullet1, 0);
        m_im.Register(m_firstUnit);
        m_secondUnit = InitWeaponUnit(wl.WeaponUnit2, wl.Bullet2, 1);
        m_im.Register(m_secondUnit);
        // The fight unit exists only when the config gives it a bullet, and it takes index 3;
        // index 2 has no unit.
        if (wl.BulletFight > 0)
        {
            m_fightUnit = new WeaponUnitFight();
            m_fightUnit.Init(this, wl.BulletFight, 3, FightCtrlMode.KeyF);
            m_im.Register(m_fightUnit);
        }
        m_specialUnit = new List<WeaponUnit>();
    }
    /// <summary>
    /// Called from Init and overridable; the base manager is not attached to the hero here, which
    /// Switch does later.
    /// </summary>
    public virtual void InitWeaponModelUnitManager(ConfigWeaponLine wl)
    {
        m_modelUnitMgr = new SWeaponModelUnitManager();
        m_modelUnitMgr.Init(this, wl);
        m_im.Register(m_modelUnitMgr);
    }
    /// <summary>
    /// Setting m_released lets pending auto-reload callbacks in SWeaponGun see that the weapon is
    /// gone.
    /// </summary>
    public virtual void Release()
    {
        m_modelUnitMgr.StopAni();
        m_released = true;
        m_im.Release();
        RemoveEvent();
    }
    /// <summary>
    /// Clearing m_lastRayEnemy makes the next RayEnemy run at once once level time is past 0.2 s;
    /// _outTimer is left as it is.
    /// </summary>
    public virtual void Reset()
    {
        m_im.Reset();
        m_aimedTarget = null;
        m_lastRayEnemy = 0;
        m_reloadTimer = -1f;
    }

    public virtual void PreLoadActionRes()
    {
        if (m_firstUnit != null)
        {
            m_firstUnit.PreloadBulletEffect();
        }
        if (m_secondUnit != null)
        {
            m_secondUnit.PreloadBulletEffect();
        }
    }

    /// <summary>
    /// Returns true only when a reload actually starts. A main hero is refused while dead, frozen
    /// or already reloading, or while data.NeedReload is true; any HeroMain with a skill manager
    /// must also let the reload action codes break its running actions.
    /// </summary>
    public virtual bool ReloadAmmo()
    {
        Logger.Log("SB----ReloadAmmo********************************************************");
        if (hero.isHeroMain)
        {
            Logger.Log("SB----ReloadAmmo heroMain.status.reloadWeapon = {0},data.isFull = {1}", hero.status.reloadWeapon, m_data.NeedReload);
            if (!hero.heroData.alive || hero.heroData.freeze || hero.status.reloadWeapon)
            {
                return false;
            }
            if (m_data.NeedReload)
            {
                return false;
            }
        }

        if (heroMain != null && heroMain.skillMgr != null && !heroMain.skillMgr.BreakNonParallelActions(ActionCode.Codes_R))
        {
            return false;
        }
        // Zero rather than -1 is what UpdateReload treats as a reload in progress.
        m_reloadTimer = 0;
        PlayReloadAni();
        return true;
    }
    public virtual void ReviveData()
    {
        m_data.Reset();
    }

    protected virtual void AddEvent() { }

    protected virtual void RemoveEvent() { RemoveAllEvent(); }
    public virtual void Update()
    {
        // Until the model is loaded, neither the registered parts nor the reload timer advance.
        if (!modelUnitMgr.modelLoaded)
        {
            return;
        }
        m_im.Update();
        if (isHeroMain)
        {
            RayEnemy();
        }
        UpdateReload();
    }

    /// <summary>
    /// Example: reloadTime 2 s at 0.5 s per frame ends on frame 4, where a main hero's _outTimer
    /// starts and already gains 0.5, so reloadWeapon clears on frame 5. Other heroes get no tail.
    /// </summary>
    protected void UpdateReload()
    {
        if (m_reloadTimer >= 0f)
        {
            m_reloadTimer += Time.deltaTime;
            // reloadTime is recomputed on every frame, which for the main hero also reports to
            // TAnalytics each time.
            if (m_reloadTimer >= reloadTime)
            {
                if (heroMain != null)
                {
                    _outTimer = 0f;
                }
                m_reloadTimer = -1;
            }
        }

        if (m_reloadTimer < 0 && _outTimer >= 0f)
        {
            _outTimer += Time.deltaTime;
            if (_outTimer >= 1f)
            {
                if (heroMain != null)
                {
                    heroMain.status.reloadWeapon = false;
                }
                _outTimer = -1;
            }
        }
    }
    public virtual void SetXRayColor(Color32 color)
    {
        m_modelUnitMgr.SetXRayColor(color);
    }
    public virtual void SetMatAlpha(float alpha)
    {
        m_modelUnitMgr.SetMatAlpha(alpha);
    }
    public virtual void SetLayer(int layer)
    {
        m_modelUnitMgr.SetLayer(layer);
    }
    // 射线检测到有没有敌方英雄
    public virtual void RayEnemy()
    {
        // Runs at most once every 0.2 s of level time, and the UI event is sent on every such
        // check even when the result is unchanged.
        if (Time.timeSinceLevelLoad - m_lastRayEnemy >= 0.2f)
        {
            m_lastRayEnemy = Time.timeSinceLevelLoad;

            Ray ray = CameraManager.singleton.ray;
            HeroBase heroBase = GameUtil.RayHero(ray, true);
            if (heroBase != null && heroBase.canBeAttacked && heroBase.isVisible && heroBase.isEnemy) // 只能射击到可见的敌人，也就是进入了视野
            {
                m_aimedTarget = heroBase;
            }
            else
            {
                m_aimedTarget = null;
            }
            bool val = m_aimedTarget != null;
            GameDispatcher.Dispatch("ui_aimming_hero", val);
        }
    }
    // 武器状态
    protected virtual void SetActive(bool val)
    {
        // 设置武器的模型显隐状态
        modelUnitMgr.SetActive(val);
    }

    /// <summary>
    /// Creates the unit by reflection from its class name. The name must resolve through
    /// Type.GetType to a WeaponUnit type. Because Dictionary.Add throws on a duplicate key, the two
    /// units must use different bullet IDs. A missing bullet config is only logged, and the unit is
    /// still created.
    /// </summary>
    private WeaponUnit InitWeaponUnit(string className, int bullet, int unitIndex)
    {
        if (bullet <= 0)
        {
            return null;
        }
        ConfigBulletLine line = SGlobalConfig.bullet.GetLine(bullet);
        if (line != null)
        {
            m_cacheBulletCfg.Add(line.ID, line);
        }
        else
        {
            Debug.LogError("InitWeaponUnit bullet =null bulletId = " + bullet);
        }
        Type type = Type.GetType(className);
        WeaponUnit obj = Activator.CreateInstance(type) as WeaponUnit;
        obj.Init(this, bullet, unitIndex);
        return obj;
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for any ID that InitWeaponUnit did not cache.
    /// </summary>
    private ConfigBulletLine GetBulletCfg(int bulletID)
    {
        return m_cacheBulletCfg[bulletID];
    }
    /// <summary>
    /// Index 2 and negative indices give null. For 4 and above the index maps into the special
    /// list, e.g. 5 gives m_specialUnit[1], and an index past the list throws.
    /// </summary>
    public WeaponUnit GetWeaponUnitByIndex(int index)
    {
        if (index == 0)
        {
            return m_firstUnit;
        }
        if (index == 1)
        {
            return m_secondUnit;
        }
        if (index == 3)
        {
            return m_fightUnit;
        }
        if (index >= 4)
        {
            return m_specialUnit[index - 4];
        }
        return null;
    }

    /// <summary>
    /// Requires a HeroMain. While reloading, the reload rules decide alone; otherwise every
    /// existing unit's current action must allow the codes.
    /// </summary>
    public bool BreakNonParallelActions(List<string> actionCodes)
    {
        if (heroMain.status.reloadWeapon)
        {
            return ParallelOrBreakReload(actionCodes);
        }
        if (m_firstUnit != null && !m_firstUnit.GetAction().CanParallelOrBreak(actionCodes))
        {
            return false;
        }
        if (m_secondUnit != null && !m_secondUnit.GetAction().CanParallelOrBreak(actionCodes))
        {
            return false;
        }
        if (m_fightUnit != null && !m_fightUnit.GetAction().CanParallelOrBreak(actionCodes))
        {
            return false;
        }
        return true;
    }

    #region Reload 换弹

    /// <summary>
    /// Before ReloadBreakTime, or when the timer is not running, any action is allowed and the
    /// reload keeps going. After it, each code is checked in turn: a code in ReloadParallel runs
    /// alongside, a code in ReloadBreakRule stops the reload, and if none match the action is
    /// refused. Example: break time 0.5, timer 0.8, a code in the break rule leads to
    /// StopReloadAmmo and true.
    /// </summary>
    private bool ParallelOrBreakReload(List<string> actionCodes)
    {
        if (m_reloadTimer > 0 && m_reloadTimer > config.ReloadBreakTime)
        {
            for (int i = 0, length = actionCodes.Count; i < length; i++)
            {
                if (config.ReloadParallel.IndexOf(actionCodes[i]) != -1)
                {
                    return true;
                }
                if (config.ReloadBreakRule.IndexOf(actionCodes[i]) != -1)
                {
                    m_heroMain.weaponMgr.StopReloadAmmo();
                    return true;
                }
            }
            Logger.Log("ParallelOrBreakReload -------------------------------------------- m_reloadTimer = {0} ,config.ReloadBreakTime ={1}", m_reloadTimer, config.ReloadBreakTime);
            return false;
        }
        return true;
    }
    public virtual void ClearState()
    {
        m_modelUnitMgr?.ClearState();
    }

    /// <summary>
    /// Marks the weapon current, hooks events, shows and attaches the model, and plays the weapon
    /// switch animation. The second unit is told about the switch only when a first unit exists.
    /// The hero switch clip is skipped while climbing, when status is null, or when playSwitchAni
    /// is false.
    /// </summary>
    public virtual void Switch(bool playSwitchAni = true)
    {
        m_isCurWeapon = true;
        AddEvent();
        SetActive(true);

        modelUnitMgr.Attach2Hero();
        modelUnitMgr.PlaySwitchAni();
        if (m_firstUnit != null)
        {
            m_firstUnit.ChangeWeapon();
            if (m_secondUnit != null)
            {
                m_secondUnit.ChangeWeapon();
            }
        }
        if (hero.isFV && m_spread != null)
        {
            m_spread.SetSpreadCfg(m_firstUnit.GetSpreadData());
        }
        if (hero.status != null && !hero.status.climb)
        {
            if (playSwitchAni)
            {
                hero.modelUnit.aniCtrl.PlayerAni(heroSwitchAni);
            }
        }
    }
    /// <summary>
    /// Mirrors Switch: stops animation, unhooks events and hides the model.
    /// </summary>
    public virtual void SwitchOff()
    {
        m_modelUnitMgr.StopAni();
        m_isCurWeapon = false;
        RemoveEvent();
        SetActive(false);
        if (m_firstUnit != null)
        {
            m_firstUnit.SwitchOff();
            if (m_secondUnit != null)
            {
                m_secondUnit.SwitchOff();
            }
        }
    }
    /// <summary>
    /// Empty here; SWeaponGun overrides it to reload automatically once ammo runs out.
    /// </summary>
    public virtual void TryReloadAfterFire(WeaponUnit unit)
    {
    }
    /// <summary>
    /// Both views play heroReloadAni on the hero; first view also plays the configured reload
    /// effect.
    /// </summary>
    protected virtual void PlayReloadAni()
    {
        modelUnitMgr.PlayReloadAni(weaponReloadAni);
        if (hero.isFV)
        {
            hero.modelUnit.aniCtrl.PlayerAni(heroReloadAni);
            modelUnitMgr.PlayReloadEffect(config.ReloadEffectName, config.ReloadEffectSlot);
        }
        else
        {
            hero.modelUnit.aniCtrl.PlayerAni(heroReloadAni);
        }
    }
    /// <summary>
    /// Cancels only the timer. Ammo is unchanged, and neither status.reloadWeapon nor _outTimer is
    /// touched; a HeroMain's UI gets the current ammo.
    /// </summary>
    public virtual void StopReloadAmmo()
    {
        m_reloadTimer = -1;
        if (hero is HeroMain)
        {
            GameDispatcher.Dispatch("weapon_ammo_change", m_data.ammo);
        }
    }

    /// <summary>
    /// Refills through m_data.Reset, updates a HeroMain's ammo UI and tells the server unless
    /// needSendMsg is false.
    /// </summary>
    public virtual void ReloadAmmoComplete(bool needSendMsg = true)
    {
        m_reloadTimer = -1;
        m_data.Reset();
        if (hero is HeroMain)
        {
            GameDispatcher.Dispatch("weapon_ammo_change", m_data.ammo);
        }
        if (needSendMsg)
        {
            NetLayer.Send(new tos_fight_reload_done() { weapon_id = id });
        }
    }
    #endregion
    /// <summary>
    /// The base weapon fires straight along the camera ray; SWeaponGun bends it by spread.
    /// </summary>
    public virtual Ray GetFireRay(WeaponUnit unit)
    {
        return CameraManager.singleton.ray;
    }
    /// <summary>
    /// In first view, weapon animation stops before the unit switch so the new shot's animation
    /// starts clean.
    /// </summary>
    public virtual void UnitFire(WeaponUnit unit, int fireID = -1)
    {
        if (hero.isFV)
        {
            StopWeaponAni();
        }
        SetCurUnit(unit);

        if (hero.isFV && m_spread != null)
        {
            m_spread.SetSpreadCfg(curUnit.GetSpreadData());
            m_spread.SetCameraShake(curUnit.GetCameraShakeData());
            // m_curBulletCfg is whatever PlayFire last stored. When the unit's bullet has
            // CameraShakeID 0, or nothing is stored, the unit's own tween is used; otherwise the
            // tween is looked up from the stored config's CameraShakeID2.
            m_spread.SetCameraTween(curUnit.GetBulletData().CameraShakeID == 0 || m_curBulletCfg == null ? curUnit.GetCameraTweenData() : SGlobalConfig.cameraTween.GetLine(m_curBulletCfg.CameraShakeID2));
            m_spread.FireRecoil();
        }
    }
    public virtual void SetCurUnit(WeaponUnit unit)
    {
        curUnit = unit;
        if (hero.isFV && m_spread != null)
        {
            m_spread.SetSpreadCfg(curUnit.GetSpreadData());
            m_spread.SetCameraShake(curUnit.GetCameraShakeData());
            m_spread.SetCameraTween(curUnit.GetCameraTweenData());
        }
    }
    public void SetCurUnit(int index)
    {
        SetCurUnit(GetWeaponUnitByIndex(index));
    }
    /// <summary>
    /// A fire ID of -1 always counts as new and does not change m_lastFireID. Example: IDs 7, 7, 8
    /// give true, false, true, while 7, -1, 7 give true, true, false.
    /// </summary>
    protected virtual void PlayFire(ConfigBulletLine bulletCfg, int fireID, int fireIndex)
    {
        m_curBulletCfg = bulletCfg;
        bool isNewFireID = fireID == -1 || fireID != m_lastFireID;
        m_lastFireID = fireID != -1 ? fireID : m_lastFireID;
        modelUnitMgr.PlayFire(bulletCfg, fireIndex, isNewFireID);
    }

    /// <summary>
    /// Uses only cached configs and fire position 0.
    /// </summary>
    protected virtual void PlayFire(int bulletID)
    {
        ConfigBulletLine bulletCfg = GetBulletCfg(bulletID);
        PlayFire(bulletCfg, -1, 0);
    }
    public void StopWeaponAni()
    {
        modelUnitMgr.StopAni();
    }
    /// <summary>
    /// Messages whose bullet ID matches no unit are dropped.
    /// </summary>
    internal virtual void OnServerFire(toc_fight_fire msg)
    {
        WeaponUnit unit = GetWeaponUnit(msg.bullet_id);
        if (unit != null)
        {
            unit.FireToClient(msg);
        }
    }

    internal virtual void OnServerReceiveFire(toc_fight_atk msg)
    {
        WeaponUnit unit = GetWeaponUnit(msg.bullet_id);
        if (unit != null)
        {
            unit.NoticeHit(msg);
        }
    }

    /// <summary>
    /// Checks first, second, fight and then special units, and the first match wins. The first unit
    /// is read without a null check, so it must exist.
    /// </summary>
    protected WeaponUnit GetWeaponUnit(int bulletID)
    {
        if (m_firstUnit.GetBulletID() == bulletID)
        {
            return m_firstUnit;
        }
        if (m_secondUnit != null && m_secondUnit.GetBulletID() == bulletID)
        {
            return m_secondUnit;
        }
        if (m_fightUnit != null && m_fightUnit.GetBulletID() == bulletID)
        {
            return m_fightUnit;
        }
        if (m_specialUnit != null)
        {
            for (int i = 0, length = m_specialUnit.Count; i < length; i++)
            {
                if (m_specialUnit[i].GetBulletID() == bulletID)
                {
                    return m_specialUnit[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Insert needs index - 4 to be at most the list count, so special units must arrive in
    /// ascending index order. Example: indices 4 then 5 fill slots 0 and 1; index 6 into a one-item
    /// list throws.
    /// </summary>
    public virtual void SetSpecialUnit(WeaponUnit unit)
    {
        m_specialUnit.Insert(unit.GetWeaponIndex() - 4, unit);
        m_im.Register(unit);
    }
    public virtual void SetMotion(int bulletId, int motion)
    {
        WeaponUnit unit = GetWeaponUnit(bulletId);
        if (unit != null)
        {
            unit.SetMotion(motion);
        }
    }
    /// <summary>
    /// Sets motion 0 on the first, second and special units; the fight unit is left alone.
    /// </summary>
    public virtual void ClearMotion()
    {
        if (m_firstUnit != null)
        {
            m_firstUnit.SetMotion(0);
        }
        if (m_secondUnit != null)
        {
            m_secondUnit.SetMotion(0);
        }
        if (m_specialUnit != null)
        {
            for (int i = 0, length = m_specialUnit.Count; i < length; i++)
            {
                m_specialUnit[i].SetMotion(0);
            }
        }
    }

    #region property
    protected int heroCfgID
    {
        get
        {
            return m_wlCfg.HeroID;
        }
    }
    public HeroBase hero
    {
        get
        {
            return m_hero;
        }
    }
    public HeroMain heroMain
    {
        get
        {
            return m_heroMain;
        }
    }
    public HeroBase aimedTarget
    {
        get
        {
            return m_aimedTarget;
        }
    }
    public ConfigWeaponLine config
    {
        get
        {
            return m_wlCfg;
        }
    }
    public SWeaponModelUnitManager modelUnitMgr
    {
        get
        {
            return m_modelUnitMgr;
        }
    }
    public SWeaponManager weaponMgr
    {
        get
        {
            return m_weaponMgr;
        }
    }
    public int id
    {
        get
        {
            return m_wlCfg.ID;
        }
    }
    public WeaponData data
    {
        get
        {
            return m_data;
        }
    }
    protected bool isHeroMain
    {
        get
        {
            return m_isHeroMain;
        }
    }
    /// <summary>
    /// Heroes other than the main hero use the third-view clip.
    /// </summary>
    protected string heroSwitchAni
    {
        get
        {
            if (!isHeroMain)
            {
                return config.SwitchAniTV;
            }
            return config.SwitchAniFV;
        }
    }
    protected virtual string heroReloadAni
    {
        get
        {
            if (!isHeroMain)
            {
                return config.ReloadAniTV;
            }
            return config.ReloadAniFV;
        }
    }
    protected virtual string weaponReloadAni
    {
        get
        {
            return config.ReloadAni;
        }
    }
    public virtual bool isZoomOrOut
    {
        get
        {
            return false;
        }
    }
    public SWeaponSpread spread
    {
        get
        {
            return m_spread;
        }
    }

    #endregion

    #region prop
    protected WeaponUnit curUnit
    {
        get
        {
            return m_curUnit;
        }
        set
        {
            m_curUnit = value;
        }
    }
    protected ConfigBulletLine curBulletCfg
    {
        get
        {
            return m_curBulletCfg;
        }
        set
        {
            m_curBulletCfg = value;
        }
    }
    protected bool released
    {
        get
        {
            return m_released;
        }
    }
    #endregion
    protected bool isCurWeapon
    {
        get
        {
            return m_isCurWeapon;
        }
    }

    public int lastFireID
    {
        get
        {
            return m_lastFireID;
        }
    }

    /// <summary>
    /// Example: ReloadTime 2 with ReloadTimeCut 0.25 gives 1.5 s. Each read for the main hero is
    /// also reported to TAnalytics.
    /// </summary>
    public virtual float reloadTime
    {
        get
        {
            var reloadTime = config.ReloadTime * (1 - hero.heroProperty.ReloadTimeCut);
            if (hero.isHeroMain)
            {
                TAnalytics.TChatWeaponReload.my(id, reloadTime);
            }
            return reloadTime;
        }
    }

    public virtual float switchTime
    {
        get
        {
            var value = config.SwitchTime;
            if (hero.isHeroMain)
            {
                TAnalytics.TChatWeaponSwitch.my(id, value);
            }
            return value;
        }
    }
}
