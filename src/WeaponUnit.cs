/*
 * Runs one firing mode of a hero's weapon. Init reads the bullet, spread and camera configs, binds
 * an action code by slot index, runs the subclass setup hook and then Reset, which arms the
 * cooldown so a shot is allowed almost at once. For the main hero, Update polls the mouse through
 * CheckKeyInput and SimulateMouseKeyInput, which set m_isMouseDown. While the button is held,
 * TryFireWeapon applies CanFireWeapon's ordered checks (cooldown, ammo, action interruption). Fire
 * then spends ammo, advances the shared fire position index, plays the shot and stamps the fire
 * time. Other heroes' units act only through calls such as FireToClient and NoticeHit, and
 * UploadHit and both RenderHitMaterial overloads serve subclasses for server reports and impact
 * effects.
 */
using System;
using UnityEngine;

public abstract partial class WeaponUnit : IManager
{
    #region Api
    /// <summary>
    /// The order matters: m_cfgBullet must be set before ActionComp is built and before Reset,
    /// because Reset calls GetCDTime, which reads TimeCD from the bullet line. If the line is
    /// missing, an error is logged and the spread, shake and tween lines stay unset.
    /// </summary>
    public virtual void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
    {
        m_hero = weapon.hero;
        m_weapon = weapon;
        m_isHeroMain = weapon.hero.isHeroMain;
        m_heroMain = (m_hero as HeroMain);
        m_cfgBullet = SGlobalConfig.bullet.GetLine(bulletID);
        if (m_cfgBullet != null)
        {
            m_cfgSpread = SGlobalConfig.spread.GetLine(m_cfgBullet.SpreadID);
            m_cfgCameraShake = SGlobalConfig.camerShake.GetLine(m_cfgBullet.CameraShakeID);
            m_cfgCameraTween = SGlobalConfig.cameraTween.GetLine(m_cfgBullet.CameraShakeID);
        }
        else
        {
            Logger.Error("WeaponUnit Init Error! bullet Config Not Found! bulletID:" + bulletID);
        }

        m_weaponIndex = weaponIndex;
        m_action = new ActionComp(m_cfgBullet);
        // Slot index 0 binds "LMB", 1 binds "RMB" and 3 binds "V". Any other index adds no action
        // code, so BreakNonParallelActions is asked only with whatever codes ActionComp already
        // holds.
        switch (m_weaponIndex)
        {
            case 0:
                m_action.AddActionCode("LMB");
                break;
            case 1:
                m_action.AddActionCode("RMB");
                break;
            case 3:
                m_action.AddActionCode("V");
                break;
            default:
                break;
        }
        m_keyStatus = new KeyStatus();
        // Init
        this.InitInternal();
        // Reset runs after InitInternal, so an overriding Reset can rely on state the subclass
        // hook has set up.
        this.Reset();
    }

    public virtual void Release()
    {
        this.ReleaseInternal();
        // The flag is set only after the subclass teardown has run; SwitchOff runs the same
        // teardown but leaves the flag alone.
        m_hasRelease = true;
    }

    public virtual void Reset()
    {
        // Setting the fire time to minus the cooldown lets the first shot go through. With a 0.5 s
        // CD the fire time becomes -0.5, so at any level time above zero the elapsed time exceeds
        // 0.5 and OnCoolDown is false.
        SetFireTime(-GetCDTime());
        m_isMouseDown = false;
    }

    public virtual void ChangeWeapon()
    {
        // Warms the muzzle flash and bullet effect pools, so the first real shot after a switch
        // does not load them.
        EffectMuzzleFlash( );
        PreloadBulletEffect( );
    }

    public virtual void EffectMuzzleFlash()
    {
        if (GetBulletData() == null)
        {
            return;
        }


        if (GetBulletData().GunFireEffect.Length > 0)
        {
            string effectName = SEffectManager.GetEffectName(GetBulletData().GunFireEffect[0], GetWeaponPkg().hero.isEnemy);
            // The first GunFireEffect is taken from the pool twice, placed at the hero, stopped
            // and reclaimed. This leaves two pooled instances ready before any shot.
            for (int i = 0; i < 2; i++)
            {
                SEffect effect = SEffectManager.singleton.GetEffect <SEffect>(effectName);
                effect.Init(global::졶.SceneManager.singleton.m_effectsParent, GetHero().position, Space.World, SGameSetting.LAYER_VALUE_REFRACT);
                effect.Stop(false );
                SEffectManager.singleton.Reclaim(effect);
            }
        }
    }
    public virtual void PreloadBulletEffect()
    {

    }

    public virtual void StopAllWeaponAction()
    {
        // Clears the held state and reruns only the subclass setup hook; unlike Release, it does
        // not tear down or set the release flag.
        m_isMouseDown = false;
        InitInternal();
    }

    public virtual void SwitchOff()
    {
        m_isMouseDown = false;
        ReleaseInternal();
        
    }

    protected virtual void InitInternal()
    {
    }

    protected virtual void ReleaseInternal()
    {
    }

    public virtual void Update()
    {
        // Only the local main hero polls input here; units of other heroes do nothing in Update.
        if (m_isHeroMain)
        {
           
            m_action.UpdateStatus();
            // Input counts only while the cursor is locked or the UI is in touch mode. Otherwise a
            // left click locks a hidden cursor and enters full screen, and a held trigger is
            // released so firing stops when focus is lost.
            if (Cursor.lockState == CursorLockMode.Locked || UIManager.isTouch)
            {
                CheckKeyInput();
                OnWeaponSwitch();
                if (m_isMouseDown)
                {
                    OnMouseContinuous();
                }
                else if (OutOfAmmo() && !OnCoolDown() && GetHero().skillMgr.NoSkillRuning())
                {
                    ReloadAmmo();
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (!Cursor.visible)
                    {
                        Cursor.lockState = CursorLockMode.Locked;
                    }
                    if (!UIManager.fullScreen)
                    {
                        UIManager.fullScreen = true;
                    }
                }
                if (m_isMouseDown)
                {
                    OnMouseUp();
                }
            }
        }
    }

    protected virtual void CheckKeyInput()
    {
        // Polls one mouse button per entry in MouseKeyNames. A press, or a button held while this
        // unit is not yet down, activates the key unless fire (key 0) or skill 5 (key 1) is
        // forbidden. A release, or a forbid flag set while held, deactivates it, so setting
        // ForbidFire mid-burst stops key 0 on the next frame.
        for (int j = 0; j < MouseKeyNames.Length; j++)
        {
            if (InputController.GetMouseButtonDown(j) || (InputController.GetMouseButton(j) && m_isMouseDown == false))
            {
                // With no main-hero package, no forbid flag applies and the key is always
                // activated.
                if (GetMainHeroPkg() == null || ((j == 0 && GetMainHeroPkg().ForbidFire) == false && (j == 1 && GetMainHeroPkg().ForbidSkill5) == false))
                    SimulateMouseKeyInput(j, true);
            }
            else if (InputController.GetMouseButtonUp(j) || (GetMainHeroPkg() != null && ((j == 0 && GetMainHeroPkg().ForbidFire) || (j == 1 && GetMainHeroPkg().ForbidSkill5))))
            {
                SimulateMouseKeyInput(j, false);
            }
        }
    }

    protected virtual void OnWeaponSwitch()
    {
    }

    public virtual void SimulateMouseKeyInput(int mouseKeyIndex, bool active)
    {
        // The key status is recorded for every button, but only the button matching this unit's
        // weapon index drives its down and up handlers, so the LMB unit ignores right clicks.
        KeyStatus.SetStatus(MouseKeyNames[mouseKeyIndex], active);
        if (mouseKeyIndex != GetWeaponIndex())
        {
            return;
        }
        if (active)
        {
            OnMouseDown();
        }
        else
        {
            OnMouseUp();
        }
    }

    protected virtual void OnMouseDown()
    {
        m_isMouseDown = true;
        m_buttonDownTime = Time.timeSinceLevelLoad;
    }

    protected virtual void OnMouseUp()
    {
        m_isMouseDown = false;
        // Both press and release stamp m_buttonDownTime, so it holds the time of the last change
        // of state, not just of the last press.
        m_buttonDownTime = Time.timeSinceLevelLoad;
    }

    protected virtual void OnMouseContinuous()
    {
        TryFireWeapon();
    }

    public virtual void TryFireWeapon()
    {
        // Firing is refused while the weapon is being switched or the hero is dead; the state is
        // only logged.
        if (GetWeaponPkg().heroMain.status.switchWeapon || !GetWeaponPkg().heroMain.heroData.alive)
        {
            Logger.Log("weapon.heroMain.status.switchWeapon ----------------------{0} , weapon.heroMain.heroData.alive = {1}", GetWeaponPkg().heroMain.status.switchWeapon, GetWeaponPkg().heroMain.heroData.alive);
            return;
        }
        EWeaponCheck checkFire = CanFireWeapon();
        if (checkFire == EWeaponCheck.CanFire)
        {
            Logger.Log("EWeaponCheck.CanFire----------------------");
            Fire();
        }
        else
        {
            Logger.Log("can not  fire because ----------------------{0}" ,checkFire);
            // NeedCD is the normal state between shots, so it skips the cannot-fire hook. NoAmmo
            // also triggers a reload.
            if (checkFire != EWeaponCheck.NeedCD)
            {
                OnCannotFireWeapon();
            }
            if (checkFire == EWeaponCheck.NoAmmo)
            {
                ReloadAmmo();
            }
        }
    }

    protected virtual void Fire( )
    {
        // The action goes into Casting first, then ammo is spent, the fire position advanced and
        // the shot played. UpdatePosIndex must run before SetFireTime because it measures the gap
        // from the previous shot's time.
        m_action.Reset();
        m_action.status = EActionStatus.Casting;
        AfterFireInternal();
        UpdatePosIndex();
        GunFire();
        SetFireTime(Time.timeSinceLevelLoad);
    }

    /// <summary>
    /// Plays the shot on the weapon (model, fire animation and effect); a unit that plays it per
    /// missile overrides this.
    /// </summary>
    protected virtual void GunFire()
    {
        // Passes -1 as the fire position, where NoticeHit passes the server's firePose.
        GetWeaponPkg().UnitFire(this, -1);
    }

    public virtual void Fire3P()
    {
        Fire();
    }

    protected virtual void FireToServer()
    {
    }

    internal virtual void FireToClient(toc_fight_fire param)
    {
        GetWeaponPkg().UnitFire(this, -1);
    }

    internal virtual void NoticeHit(toc_fight_atk param)
    {
        int firePos = param.firePose;
        // The server's action value overwrites the fire position index before the shot plays, so
        // GetSlotPath picks the slot the server named.
        m_firePositionIndex = param.action;
        GetWeaponPkg().UnitFire(this, firePos);
    }

    protected virtual void OnCannotFireWeapon()
    {
    }

    public virtual EWeaponCheck CanFireWeapon()
    {
        // The checks run in a fixed order: an empty weapon still on cooldown reports NeedCD, so
        // TryFireWeapon does not reload it until the cooldown has passed.
        if (OnCoolDown())
        {
            return EWeaponCheck.NeedCD;
        }

        if (OutOfAmmo())
        {
            return EWeaponCheck.NoAmmo;
        }
        if (!BreakNonParallelActions())
        {
            return EWeaponCheck.CannotBreakNonParallelActions;
        }
        return EWeaponCheck.CanFire;
    }

    public virtual bool OnCoolDown()
    {
        // The comparison is inclusive: exactly CD seconds after a shot, the weapon is still on
        // cooldown.
        return Time.timeSinceLevelLoad - GetFireTime() <= GetCDTime();
    }

    public virtual bool OutOfAmmo()
    {
        // Only clip types 1 and 3 track ammo; any other type never reports empty.
        if (GetBulletData().ClipType != 2)
        {
            if (GetBulletData().ClipType == 1 || GetBulletData().ClipType == 3)
            {
                return GetWeaponData().EmptyAmmo;
            }
        }
        return false;
    }

    protected virtual void ReloadAmmo()
    {
        GetWeaponPkg().weaponMgr.ReloadAmmo();
    }

    protected virtual void AfterFireInternal()
    {
        // Type 1 spends UseClipCount rounds and may reload; type 2 only dispatches the
        // cooldown-start event with the bullet id; type 3 does both.
        if (GetBulletData().ClipType == 1)
        {
            int clipCount = GetBulletData().UseClipCount;
            GetWeaponData().LostAmmo(clipCount);
            GetWeaponPkg().TryReloadAfterFire(this);
        }
        else if (GetBulletData().ClipType == 2)
        {

            GameDispatcher.Dispatch<int>(" weapon_cd_start", GetBulletData().ID);
        }
        else if (GetBulletData().ClipType == 3)
        {
            int clipCount = GetBulletData().UseClipCount;
            GetWeaponData().LostAmmo(clipCount);
            GetWeaponPkg().TryReloadAfterFire(this);
            GameDispatcher.Dispatch<int>(" weapon_cd_start", GetBulletData().ID);
        }
    }

    protected virtual Ray GetFireRay()
    {
        return GetWeaponPkg().GetFireRay(this);
    }

    protected virtual Vector3 GetFirePosition(EUnitViewMode mode)
    {
        Vector3 localPos;
        // Reads the muzzle slot position from the model and falls back to the hero's center when
        // the slot is not found.
        string slotPath = GetSlotPath();
        if (!GetWeaponPkg().modelUnitMgr.GetSlotPosition(slotPath, out localPos, 
            GetHero().modelUnit))
        {
            localPos = GetHero().centerPos;
        }
        // In first-view mode the point is projected to screen through the hero's first-view camera
        // and back into the world through the main camera, so the effect lines up on screen with
        // the first-view model.
        if (mode == EUnitViewMode.FV && GetHero().fvCamera != null)
        {
            Vector3 screenPos = GetHero().fvCamera.WorldToScreenPoint(localPos);
            localPos = CameraManager.singleton.ScreenToWorldPoint(screenPos);
        }
        return localPos;
    }

    public virtual string GetSlotPath()
    {
        string stopName = string.Empty;
        // Looks up the slot by the current fire position index. If the index has run past the slot
        // list and slots exist, the shared index is reset to 0 as a side effect: with 2 slots and
        // index 2, slot 0 is returned. With no slots, the result is an empty string.
        if (FirePositionCnt() < GetBulletData().GunFireSlot.Length)
        {
            stopName = GetBulletData().GunFireSlot[FirePositionCnt()];
        }
        else if (GetBulletData().GunFireSlot.Length > 0)
        {
            m_firePositionIndex = 0;
            stopName = GetBulletData().GunFireSlot[FirePositionCnt()];
        }
        return stopName;
    }

    protected virtual void UploadHit(WeaponHitData[][] hits,int bulletId,Vector3 hitPos)
    {
        // Keeps the jagged shape, one inner array per pellet. The message sends camera slot angles
        // times 50, cut to short (12.34 becomes 617), and replaces a zero hitPos with the point 20
        // units ahead of the camera.
        p_hit_info[][] hitList = new p_hit_info[hits.Length][];
        for (int i = 0; i < hits.Length; i++)
        {
            p_hit_info[] hitInfoArray = new p_hit_info[hits[i].Length];
            hitList[i] = hitInfoArray;
            for (int j = 0; j < hits[i].Length; j++)
            {
                WeaponHitData weaponHitData = hits[i][j];
                p_hit_info info = new p_hit_info
                {
                    matType = weaponHitData.materialID,
                    actorId = weaponHitData.actor,
                    bodyPart = weaponHitData.bodyPart,
                    pos = weaponHitData.pos,
                    timeStamp = weaponHitData.timestamp
                };
                hitInfoArray[j] = info;
            }
        }

        // send shoot message
        NetClient.Send(new tos_fight_fire
        {
            hitList = hitList,
            cameraRot = new short[]
                { 
                        (short) (50* CameraManager.singleton.localAngleSlot.x),
                        (short) (50 * CameraManager.singleton.localAngleSlot.y)
                },
            firePos = GetWeaponPkg().hero.modelUnit.position,
            timeStamp = Time.timeSinceLevelLoad,
            hitPos = hitPos == Vector3.zero ? CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 20 :hitPos,
            bullet_id = bulletId
        });
    }

    protected virtual void RenderHitMaterial(Vector3 pos, Vector3 normal, int bulletId, int matType, string materialType, float delayTime = 0.0f)
    {
        // The bullet's generic hit effect plays before, and regardless of, the material-effect
        // settings below.
        if (!string.IsNullOrEmpty(GetBulletData().HitEffect))
        {
            var hitEffectTimeOut = SEffectManager.singleton.GetEffect<SEffectTimeout>(GetBulletData().HitEffect);
            if (hitEffectTimeOut != null)
            {
                hitEffectTimeOut.Init(global::졶.SceneManager.singleton.m_effectsParent, pos, Space.World, SGameSetting.LAYER_VALUE_LIGHT);
                hitEffectTimeOut.Play();
            }
        }
        if (SGameSetting.EnableMaterialEffect == false)
            return;

        // Material effects for other heroes' shots are shown only when the quality flag allows
        // them.
        if (GetHero() is HeroOther && !QualityManager.enableOPDanHeng)
                return;

        var matEffCfgLine = ConfigManager.GetConfig<ConfigBulletHitMaterialEff>().GetLine(bulletId);
        if (matEffCfgLine == null)
            return;

        var matEffectName = "";
        switch (materialType)
        {
            case "mat_effect_gun":
                {
                    // matType is 1-based, so type 3 reads index 2. The main hero uses HitEffect
                    // and others use HitEffectOP; an index out of range, or any materialType other
                    // than "mat_effect_gun", leaves the name empty and the method returns.
                    var hitEffIndex = matType - 1;

                    if ((m_isHeroMain && hitEffIndex < matEffCfgLine.HitEffect.Length) && (hitEffIndex >= 0))
                        matEffectName = matEffCfgLine.HitEffect[hitEffIndex];
                    else if (!m_isHeroMain && (hitEffIndex < matEffCfgLine.HitEffectOP.Length) && (hitEffIndex >= 0))
                        matEffectName = matEffCfgLine.HitEffectOP[hitEffIndex];
                    break;
                }
        }

        if (string.IsNullOrEmpty(matEffectName))
            return;

        var hitScale = 2f;
        var hitEffectTimeAndScale = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(matEffectName);
        if (hitEffectTimeAndScale != null)
        {
            ConfigMaterialLine mConfigMaterialLine = null;
            // The callback captures mConfigMaterialLine, which is only assigned after Play, so it
            // sees that later lookup. It rescales the effect by distance from the main hero unless
            // HitEffectRange is 0 or 1.
            Action<object> timeComplete = o =>
            {
                if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && mConfigMaterialLine != null)
                {
                    if (mConfigMaterialLine.HitEffectRange != 0 && mConfigMaterialLine.HitEffectRange != 1)
                    {
                        hitEffectTimeAndScale.transform.localScale = 
                            SEffectManager.getHitScale(Vector3.Distance(HeroMain.singleton.centerPos, hitEffectTimeAndScale.transform.position), 
                            mConfigMaterialLine.HitEffectMin,
                            mConfigMaterialLine.HitEffectMax,
                            mConfigMaterialLine.HitEffectRange);
                    }
                }
            };
            // Multi-pellet bullets use SyncInit, single bullets use Init; both give a 2 s timeout.
            if (GetBulletData().Shrapnel > 1)
            {
                hitEffectTimeAndScale.SyncInit(global::졶.SceneManager.singleton.m_effectsParent, pos, normal, Space.World, layer: 0, timeout: hitScale);
            }
            else
            {
                hitEffectTimeAndScale.Init(global::졶.SceneManager.singleton.m_effectsParent, pos, normal, Space.World, layer: 0, timeout: hitScale);
            }
            hitEffectTimeAndScale.Play();
            // A material type below 1 is clamped to 1 for the material line lookup.
            mConfigMaterialLine = ConfigManager.GetConfig<ConfigMaterial>().GetLine(matType < 1 ? 1 : matType);
            hitEffectTimeAndScale.SetCallBack(timeComplete);
        }
    }

    protected virtual void RenderHitMaterial(HeroBase hero ,Vector3 pos, Vector3 normal, int bulletId, int bodyPart, string materialType)
    {
        if (hero == null)
        {
            return;
        }
        // The effect name depends on the bullet, the material of the body part hit, whether the
        // shooter is the main hero and whether the target is an enemy.
        string matEffectName = SEffectManager.GetHitEffect(bulletId, HeroBase.GetMaterialBodyPartId(bodyPart), GetHero().isHeroMain, hero.isEnemy);
        if (ExtendFuncHelper.IsNullOrEmpty(matEffectName)) return;
        
        var hitScale = -1f;
        var hitEffectTimeAndScale = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(matEffectName);
        if (hitEffectTimeAndScale != null)
        {
            var mConfigMaterialLine = ConfigManager.GetConfig<ConfigMaterial>().GetLine(bodyPart);
            Action<object> timeComplete = o =>
            {
                if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && mConfigMaterialLine != null)
                {
                    if (mConfigMaterialLine.HitEffectRange != 0 && mConfigMaterialLine.HitEffectRange != 1)
                    {
                        hitEffectTimeAndScale.transform.localScale =
                            SEffectManager.getHitScale(
                                Vector3.Distance(
                                    HeroMain.singleton.centerPos ,
                                    hitEffectTimeAndScale.transform.position) ,
                                mConfigMaterialLine.HitEffectMin , 
                                mConfigMaterialLine.HitEffectMax , 
                                mConfigMaterialLine.HitEffectRange);
                    }
                }
            };
            // The effect is parented to the target's model transform, so it follows the hero that
            // was hit.
            hitEffectTimeAndScale.Init(hero.modelUnit.transform, pos, normal, Space.World, layer: 0, timeout: hitScale);
            hitEffectTimeAndScale.Play();
            hitEffectTimeAndScale.SetCallBack(timeComplete);
        }
    }
    public virtual bool BreakNonParallelActions()
    {
        // Both the skill manager and the weapon package must agree to break running actions; the
        // skill manager is asked first and its refusal is logged.
        if (!m_hero.skillMgr.BreakNonParallelActions(m_action.actionCodes))
        {
            if (Logger.IsShowLog)
            {
                Logger.Log("!m_hero.skillMgr.BreakNonParallelActions(m_action.actionCodes) = {0}",string.Concat(m_action.actionCodes.ToArray()) );
            }
            return false;
        }
        return 
            GetWeaponPkg().BreakNonParallelActions(m_action.actionCodes);
    }

    public virtual void UpdatePosIndex()
    {
        // A shot within CD + 0.1 s of the previous one counts as consecutive and advances the
        // index. It wraps at the length of FireAniHM for the main hero or FireAniHO for others.
        // With a 0.2 s CD, a shot 0.25 s later advances and one 0.35 s later resets to 0.
        if ((Time.timeSinceLevelLoad - GetFireTime() < (GetCDTime() + 0.1f)))
        {
            // Check if Burst firing
            m_firePositionIndex++;
            if (GetHero().isHeroMain)
            {
                if (m_firePositionIndex >= GetBulletData().FireAniHM.Length)
                {
                    m_firePositionIndex = 0;
                }
            }
            else
            {
                if (m_firePositionIndex >= GetBulletData().FireAniHO.Length)
                {
                    m_firePositionIndex = 0;
                }
            }
        }
        else
        {
            m_firePositionIndex = 0;
        }
    }

    public virtual void SetBulletEffectFrequency(int value)
    {
    }

    /// <summary>
    /// A weapon motion from the server (scope open or close, a burst's start or end) for this
    /// unit; units without motions ignore it.
    /// </summary>
    public virtual void SetMotion(int motion)
    {
    }

    /// <summary>
    /// The weapon's material was switched (material id, and whether for the main hero); units that
    /// show it override this.
    /// </summary>
    public virtual void MPSwitchOn(int matId, bool isMainHero)
    {
    }

    #endregion
    #region Field
    /// <summary>
    /// The start value is replaced by Reset during Init.
    /// </summary>
    protected float m_fireTime = -999;
    protected float m_buttonDownTime = -999;
    protected const int FIRE_WHILE_GRND = 2;
    protected const int FIRE_WHILE_MOVE = 1;
    protected const int FIRE_WHILE_LANDING = 2;
    protected const int FIRE_WHILE_AIRBORN = 3;
    /// <summary>
    /// Slot indices that CheckKeyInput and SimulateMouseKeyInput compare against the weapon index.
    /// </summary>
    public const int LMB_INDEX = 0;
    public const int RMB_INDEX = 1;
    public const int V_INDEX = 2;
    protected HeroBase m_hero;
    protected HeroMain m_heroMain;
    protected SWeaponBase m_weapon;
    protected ConfigBulletLine m_cfgBullet;
    protected ConfigSpreadLine m_cfgSpread;
    protected ConfigCameraShakeLine m_cfgCameraShake;
    protected ConfigCameraTweenLine m_cfgCameraTween;
    protected int m_weaponIndex;
    protected bool m_isMouseDown;
    /// <summary>
    /// Its length sets how many mouse buttons CheckKeyInput polls, and the entries are the
    /// KeyStatus names, so SimulateMouseKeyInput accepts only index 0 or 1.
    /// </summary>
    protected static string[] MouseKeyNames = new string[]
    {
        "MouseKey0",
        "MouseKey1"
    };
    protected KeyStatus m_keyStatus;
    protected bool m_isHeroMain;
    protected ActionComp m_action;
    /// <summary>
    /// Shared by UpdatePosIndex, GetSlotPath and NoticeHit, which each may rewrite it.
    /// </summary>
    protected int m_firePositionIndex = 0;
    protected bool m_hasRelease = false;
    
    #endregion
    #region Property
    public int GetWeaponIndex() { return m_weaponIndex; }

    protected SWeaponBase GetWeaponPkg() { return m_weapon; }

    public HeroMain GetMainHeroPkg() { return GetWeaponPkg().heroMain; }

    public HeroBase GetHero() { return GetWeaponPkg().hero; }

    public virtual ConfigBulletLine GetBulletData() { return m_cfgBullet; }

    public virtual void SetBulletData(ConfigBulletLine bulletData) { m_cfgBullet = bulletData; }

    public virtual int GetBulletID() { return GetBulletData().ID; }

    public ConfigSpreadLine GetSpreadData() { return m_cfgSpread; }

    public ConfigCameraShakeLine GetCameraShakeData() { return m_cfgCameraShake; }

    public ConfigCameraTweenLine GetCameraTweenData() { return m_cfgCameraTween; }

    protected WeaponData GetWeaponData() { return GetWeaponPkg().data; }

    protected KeyStatus KeyStatus { get { return m_keyStatus; } }

    protected float GetFireTime() { return m_fireTime; }

    protected void SetFireTime(float value) { m_fireTime = value; }

    public ActionComp GetAction() { return m_action; }

    public void SetAction(ActionComp value) { m_action = value; }

    public int FirePositionCnt() { return m_firePositionIndex; }

    public float GetCDTime()
    {
        // TimeCD is in milliseconds, cut to int and reduced by the hero's FireCDCut fraction. For
        // example, 500 with a cut of 0.2 gives 400 ms, returned as 0.4 s. OnCoolDown calls this
        // every frame, and for the main hero each call records the modified value.
        var modifiedFireCD = (int)GetBulletData().TimeCD * (1f - 1f * m_hero.heroProperty.FireCDCut);
        if ( m_isHeroMain )
            Recorder.RecordWeapon( m_weapon.id , GetWeaponIndex( ) , modifiedFireCD );
        return modifiedFireCD * 0.001f;
    }

    public bool isFV() { return GetHero() != null && GetHero().isFV; }

    #endregion
}
