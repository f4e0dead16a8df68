/*
 * Loads a weapon's model for a hero model, hangs it on one of the hero's slots, and drives its
 * animations, fire effects and outline shaders. Init picks the weapon model config and subscribes
 * to dispatcher events. Loading starts from OnSceneLoaded only once a hero model is bound and the
 * battle scene is initialised, and it takes a cached GameObject or loads the prefab. OnGOLoaded
 * then caches named slot transforms and a main renderer, parents the model and applies the outline
 * state. The unit type (0 or other) and FV or TV choose which config columns are read. Release
 * marks the unit released, so a model arriving later goes back to the cache, and unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponModelUnit
{
    /// <summary>
    /// Loaded model root. It stays null until a load completes, which is what IsLoad reports.
    /// </summary>
    public GameObject _go;
    /// <summary>
    /// Transform of _go, returned by geBipRootTrans and used as the parent for created slots and
    /// for layer changes.
    /// </summary>
    protected Transform _trans;
    /// <summary>
    /// Child named b_root or bip_root, found by RefreshWeaponModel, which then passes it to
    /// ExtendFuncHelper.ResetLocal.
    /// </summary>
    protected Transform _transBip001;
    FPSAnimation _fpsAnimation;
    /// <summary>
    /// Requested active state. SetActive stores it so that a model which loads later starts in that
    /// state.
    /// </summary>
    bool _isEnabled = false;
    /// <summary>
    /// Set by Release. When it is set, the load callback returns a late model to the cache and
    /// OnGOLoaded destroys it.
    /// </summary>
    bool _released = false;
    /// <summary>
    /// Set by OnSceneLoaded before a load starts. While it is set, later scene or hero model events
    /// do not start a second load.
    /// </summary>
    protected bool _isInitiating;
    protected Transform _hangWeaponPointTrans;
    protected ConfigWeaponLine _configWeapon;
    protected ConfigWeaponModelLine _configWeaponModel;
    /// <summary>
    /// 0 reads the ModelTV/ModelFV, Pos, Rot, Slot and NameAfterLoaded columns; any other value
    /// reads their variants ending in 2.
    /// </summary>
    int _weaponModelUnitType;
    protected SWeaponBase _weapon;
    protected HeroModelUnit _heroModelUnit;
    /// <summary>
    /// Slot transforms keyed by lower-case name, filled from the model's children by
    /// RefreshWeaponModel and by GetOrCreateCache.
    /// </summary>
    protected Dictionary<string, Transform> _slotCache;
    /// <summary>
    /// One effect per "effectName#slot" key, created on the first shot and reused after that; each
    /// is released in Release.
    /// </summary>
    protected Dictionary<string, SEffect> _weaponFireEffectCache;
    /// <summary>
    /// Last outline colour written. InitBufferColor skips a colour equal to it, and shader swaps
    /// reset it to OutlineHelper.InitColor so the next colour is written again.
    /// </summary>
    protected Vector4 _colorInHurting;
    protected bool _isHostPlayer;
    protected Renderer _weaponRenderer;
    /// <summary>
    /// When set, this is the shader put back when the skill outline is turned off; Release clears
    /// it.
    /// </summary>
    protected Shader _weaponMatInBattle;
    /// <summary>
    /// Together with _modelOutlineType, the last state OnHasSkillModelOutline applied, used to skip
    /// calls that repeat it.
    /// </summary>
    protected bool _hasSkillModelOutline;
    protected int _modelOutlineType;
    /// <summary>
    /// Maps a bullet mount effect name to its transform in the hero model. A name that is not found
    /// is stored as null so it is not searched again.
    /// </summary>
    Dictionary<string, Transform> _bulletModelStretchEffectCache = new Dictionary<string, Transform>();
    /// <summary>
    /// Requested renderer visibility, applied again when RefreshWeaponModel picks a renderer.
    /// </summary>
    bool _isMeshRenderEnable = true;
    /// <summary>
    /// Materials of the renderers found under the model; SetModelColor and SetModelAlpha change
    /// these.
    /// </summary>
    protected List<Material> _materialList = new List<Material>();
    public void Init(WeaponModelUnitInitParam param)
    {
        _configWeapon = param.cfgWeapon;
        _weaponModelUnitType = param.weaponModelUnitType;
        _weapon = param.weapon;
        _isHostPlayer = _weapon.hero is HeroMain;
        _slotCache = new Dictionary<string, Transform>();
        _weaponFireEffectCache = new Dictionary<string, SEffect>();
        _fpsAnimation = new FPSAnimation();
        // InitCfg reads _configWeapon and _weapon, so both are assigned before it runs.
        InitCfg();
        AddEvent(true);
    }
    /// <summary>
    /// The weapon model id comes from the first source that has one: the weapon manager's skin,
    /// then the skin named by the hero model config, then the weapon config's own WeaponModel.
    /// </summary>
    protected virtual void InitCfg()
    {
        int weaponModelID = -1;
        // The config ID minus one indexes WeaponModels, so weapon ID 3 reads WeaponModels[2].
        int weaponID = _configWeapon.ID - 1;
        var weaponSkin = weapon.weaponMgr.weaponSkinCfg;
        // A skin whose WeaponModels array is too short for this index leaves the id at -1, which
        // sends the lookup to the next source.
        if (weaponSkin != null && weaponSkin.WeaponModels.Length > weaponID)
        {
            weaponModelID = weaponSkin.WeaponModels[weaponID];
        }
        if (weaponModelID == -1)
        {
            var heroModelLine = _weapon.hero.heroModelCfg;
            weaponSkin = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(heroModelLine.WeaponSkin);
            if (weaponSkin != null && weaponSkin.WeaponModels.Length > weaponID)
            {
                weaponModelID = weaponSkin.WeaponModels[weaponID];
            }
            else
            {
                Logger.Error("武器模型找不到武器皮肤，使用默认皮肤!!heroId:" + _weapon.hero.id + "  weaponConfigId:" + _configWeapon.ID + "   weaponId:" + weaponID);
                weaponModelID = _configWeapon.WeaponModel;
            }
        }
        _configWeaponModel = ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(weaponModelID);
        // An id with no model line falls back to the weapon config's WeaponModel; if that also has
        // no line, _configWeaponModel stays null.
        if (_configWeaponModel == null)
        {
            Logger.Error("WeaponModelUnit Init Err!weaponModelCfg is null, WeaponConfig ID:" + _configWeapon.ID + "   WeaponModel:" + weaponModelID);
            _configWeaponModel = ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(_configWeapon.WeaponModel);
        }
    }
    /// <summary>
    /// One method both adds and removes the four listeners, so Init (true) and Release (false) stay
    /// in step.
    /// </summary>
    protected virtual void AddEvent(bool add)
    {
        GameDispatcher.AddOrRemoveEventListener<HeroModelUnit>("hero_model_unit_loaded", OnHeroModelUnitLoaded, add);
        GameDispatcher.AddOrRemoveEventListener("game_battle_scene_loaded", OnSceneLoaded, add);
        GameDispatcher.AddOrRemoveEventListener("QUALITY_SETTING_CHANGE_ENABLE_POST_EFFECT", RefreshOutlineEffect, add);
        GameDispatcher.AddOrRemoveEventListener<HeroBase>("hero_change", OnHeroCahnge, add);
    }
    public void Release()
    {
        _released = true;
        _weaponMatInBattle = null;
        _weaponRenderer = null;
        _fpsAnimation.Release();
        foreach (KeyValuePair<string, SEffect> a in _weaponFireEffectCache)
        {
            a.Value.Release();
        }
        if (_go != null)
        {
            // The model goes back to BattleGOChche for reuse rather than being destroyed.
            BattleGOChche.CacheWeaponGO(_go);
        }
        _bulletModelStretchEffectCache.Clear();
        AddEvent(false);
    }
    protected virtual void OnSceneLoaded()
    {
        // Loading needs an initialised battle scene, a bound hero model and a weapon config;
        // otherwise it waits for the next scene or hero model event.
        if (!global::졶.SceneManager.singleton.m_isInitBattleScene)
        {
            return;
        }
        if (_heroModelUnit == null || _configWeapon == null)
        {
            return;
        }
        if (_isInitiating)
        {
            return;
        }
        _isInitiating = true;
        string path = GetGOName();
        // The path is empty when the model config has no model for this unit type and view, and
        // then nothing is loaded.
        if (string.IsNullOrEmpty(path))
        {
            Logger.Log("LoadRes WeaponConfig ID = {0}   WeaponModel = {1}  isFV:{2}   model is null", new object[]
            {
                _configWeapon.ID,
                _configWeapon.WeaponModel,
                IsFV()
            });
            return;
        }
        string weaponPrefabPath = PathHelper.GetWeaponPrefabPath(path);
        // Shared by the cache path and the asynchronous load; on a cache hit it runs at once with
        // instID 0.
        Action<GameObject, uint> instantiateCB = delegate (GameObject go, uint instID)
        {
            if (go == null)
            {
                Logger.Log("Load weapon model {0}    WeaponConfig ID = {1}    WeaponModel = {2}", new object[]
                {
                    weaponPrefabPath,
                    _configWeapon.ID,
                    _configWeapon.WeaponModel
                });
                return;
            }
            // Release may happen while the load is pending; the model then goes straight back to
            // the cache.
            if (_released)
            {
                BattleGOChche.CacheWeaponGO(go);
                return;
            }
            // A model whose name differs from the requested path is rejected and not attached.
            if (go.name != path)
            {
                Logger.Error("hero weapon model path unlike " + path);
                return;
            }
            OnGOLoaded(go);
            // Listeners and the weapon's model unit manager are told only after OnGOLoaded has set
            // up slots and the renderer.
            GameDispatcher.Dispatch<WeaponModelUnit>("weapon_model_unit_loaded", this);
            weapon.modelUnitMgr.DoWeaponModelUnitLoaded(this);
        };
        Logger.Log("Load weapon model {0}    WeaponConfig ID = {1}    WeaponModel = {2}", new object[]
        {
            weaponPrefabPath,
            _configWeapon.ID,
            _configWeapon.WeaponModel
        });
        // The weapon GameObject cache is tried first, keyed by the same path, which avoids a load.
        GameObject go2 = BattleGOChche.GetWeaponGO(GetGOName());
        if (go2 != null)
        {
            instantiateCB(go2, 0u);
            return;
        }
        ResourceManager.LoadBattlePrefab(weaponPrefabPath, instantiateCB, EResType.Battle, false, false);
    }
    protected void OnGOLoaded(GameObject go)
    {
        // Second guard for a model that arrives after Release; here it is destroyed rather than
        // cached.
        if (_released)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }
        // Applies any SetActive call made before the model existed.
        go.TrySetActive(_isEnabled);
        _go = go;
        _go.name = GetFinalModelName();
        _trans = go.transform;
        RefreshOutlineEffect();
        var anim = go.GetComponent<UnityEngine.Animation>();
        if (anim != null)
        {
            // Automatic play is switched off so clips run only when PlayAni asks FPSAnimation to
            // play them.
            anim.playAutomatically = false;
        }
        _fpsAnimation.SetAnimation(anim);
        // Order matters: RefreshWeaponModel finds slots and the main renderer, RefreshRenderer
        // then hangs the model on the hero slot, and OnHeroCahnge needs that renderer to apply an
        // outline.
        RefreshWeaponModel();
        RefreshRenderer();
        OnHeroCahnge(weapon.hero);
    }
    public GameObject GetLoadedGO()
    {
        return _go;
    }
    void RefreshOutlineEffect()
    {
        // This also runs on quality setting changes; with a bound hero model but no loaded model
        // yet, _go is still null when it is passed on.
        if (_heroModelUnit == null)
        {
            return;
        }
        QualityManager.UpdateOutlineEffect(_go, _heroModelUnit.hero);
    }
    protected virtual void RefreshWeaponModel()
    {
        // Lower-case names of child objects to register as slots, gathered from the bullets used
        // by the weapon and by its hero's skills.
        List<string> needRegistCacheGoList = new List<string>();
        // For one bullet id this adds its cartridge slot, every gun fire slot, and the mount
        // effects for the hero's current view (FV or TV). An id with no bullet line adds nothing.
        Action<int> action = delegate (int bulletId)
        {
            ConfigBulletLine configBulletLine = SGlobalConfig.bullet.GetLine(bulletId);
            if (configBulletLine != null)
            {
                if (!ExtendFuncHelper.IsNullOrEmpty(configBulletLine.CartridgeSlot))
                {
                    needRegistCacheGoList.Add(configBulletLine.CartridgeSlot.ToLower());
                }
                for (int i = 0; i < configBulletLine.GunFireSlot.Length; i++)
                {
                    needRegistCacheGoList.Add(configBulletLine.GunFireSlot[i].ToLower());
                }
                if (_heroModelUnit.hero.modelUnitType == EModelUnitType.FV)
                {
                    for (int j = 0; j < configBulletLine.FVMountEffect.Length; j++)
                    {
                        needRegistCacheGoList.Add(configBulletLine.FVMountEffect[j].ToLower());
                    }
                }
                else
                {
                    for (int k = 0; k < configBulletLine.TVMountEffect.Length; k++)
                    {
                        needRegistCacheGoList.Add(configBulletLine.TVMountEffect[k].ToLower());
                    }
                }
            }
        };
        action.Invoke(_configWeapon.Bullet1);
        action.Invoke(_configWeapon.Bullet2);
        var hero = _heroModelUnit.hero;
        List<int> skillIds = new List<int>();
        // The hero's six skills and its passive are scanned for bullet ids of their own.
        skillIds.Add(hero.heroCfg.Skill1);
        skillIds.Add(hero.heroCfg.Skill2);
        skillIds.Add(hero.heroCfg.Skill3);
        skillIds.Add(hero.heroCfg.Skill4);
        skillIds.Add(hero.heroCfg.Skill5);
        skillIds.Add(hero.heroCfg.Skill6);
        skillIds.Add(hero.heroCfg.SkillPassive);
        int i2 = 0;
        int count = skillIds.Count;
        while (i2 < count)
        {
            int id = skillIds[i2];
            TDSSKillInfo line = SGlobalConfig.skill.GetLine(id);
            // CfgParms is read as ';'-separated "key|value" pairs with spaces removed, so
            // "bulletId|1203; range|5" gives action(1203). Pairs with another key, extra parts or
            // a non-integer value are skipped.
            if (line != null && !string.IsNullOrEmpty(line.CfgParms) && line.CfgParms.Contains("bulletId"))
            {
                string[] array = line.CfgParms.Replace(" ", "").Split(new char[]
                {
                    ';'
                });
                int i3 = 0;
                int paramCount = array.Length;
                while (i3 < paramCount)
                {
                    string text = array[i3];
                    if (!string.IsNullOrEmpty(text))
                    {
                        string[] pair = text.Split(new char[]
                        {
                            '|'
                        });
                        if (pair.Length == 2 && pair[0] == "bulletId")
                        {
                            int bulletId = 0;
                            if (int.TryParse(pair[1], out bulletId))
                            {
                                action(bulletId);
                            }
                        }
                    }
                    i3++;
                }
            }
            i2++;
        }
        // Each visited child takes the hero model's layer and may be registered as a slot or as
        // the bip root.
        ExtendFuncHelper.VisitChild(geBipRootTrans(), delegate (GameObject go)
        {
            go.layer = GetModelUnitGameLayer();
            string lowerName = go.name.ToLower();
            // Children named in the list, or whose names start with effect_ or slot_fire, become
            // slots. A second child with the same lower-case name is logged and the first one is
            // kept.
            if (needRegistCacheGoList.Contains(lowerName) || lowerName.StartsWith("effect_") || lowerName.StartsWith("slot_fire"))
            {
                if (!_slotCache.ContainsKey(lowerName))
                {
                    _slotCache.Add(lowerName, go.transform);
                }
                else
                {
                    Logger.Error("HandleGOChild name:" + lowerName + "  is already exist!!");
                }
            }
            else if (lowerName == "b_root" || lowerName == "bip_root")
            {
                _transBip001 = go.transform;
            }
            Renderer component = go.GetComponent<Renderer>();
            if (component)
            {
                GameObjectHelper.RefreshMaterial(component.transform);
                // Renderer.material gives this renderer its own material instance, so later colour
                // and alpha changes affect only this model.
                _materialList.Add(component.material);
                // Any skin_body renderer replaces the current choice of main renderer; other
                // renderers are taken only while none has been chosen.
                if (lowerName.StartsWith("skin_body"))
                {
                    _weaponRenderer = component;
                    return;
                }
                if (_weaponRenderer == null)
                {
                    _weaponRenderer = component;
                    return;
                }
            }
        }, true);
        if (_weaponRenderer != null)
        {
            // SetMeshRendererEnable may have run before the renderer existed, so its stored value
            // is applied here.
            _weaponRenderer.enabled = _isMeshRenderEnable;
        }
        if (_transBip001 != null)
        {
            ExtendFuncHelper.ResetLocal(_transBip001);
        }
    }
    public void SetModelColor(Color32 color)
    {
        if (_materialList != null)
        {
            for (int i = 0; i < _materialList.Count; i++)
            {
                // Color32 converts to Color by dividing each byte by 255, so a channel of 255 is
                // written as 1.
                _materialList[i].SetColor("_Color", color);
            }
        }
    }
    public void SetModelAlpha(float pValue)
    {
        if (_materialList != null)
        {
            for (int i = 0; i < _materialList.Count; i++)
            {
                _materialList[i].SetFloat("_Alpha", pValue);
            }
        }
    }
    public void SetLayer(int layer = -1)
    {
        var setLayerAction = new Action<GameObject>((go) =>
        {
            go.layer = layer;
        });
        // There is nothing to change until a model has loaded.
        if (geBipRootTrans() == null)
        {
            return;
        }
        ExtendFuncHelper.VisitChild(geBipRootTrans(), setLayerAction, true);
    }
    public virtual Transform GetCacheGo(string name)
    {
        Transform result;
        // Weapon slots win. A name the weapon lacks is looked up on the hero model instead, so
        // effect slots may live on either model.
        if (!_slotCache.TryGetValue(name.ToLower(), out result))
        {
            result = _heroModelUnit.GetSlot(name);
        }
        return result;
    }
    public virtual Transform GetOrCreateCache(string name)
    {
        Transform transform = null;
        _slotCache.TryGetValue(name.ToLower(), out transform);
        // A missing slot is made as an empty child of the model root with zero offset, and
        // registered under its lower-case name so the next call returns it.
        if (transform == null)
        {
            var target = new GameObject();
            target.name = name;
            var trans = target.transform;
            trans.parent = geBipRootTrans();
            trans.localPosition = Vector3.zero;
            trans.localEulerAngles = Vector3.zero;
            trans.localScale = Vector3.one;
            _slotCache.Add(name.ToLower(), target.transform);
            transform = trans;
        }
        return transform;
    }
    public HeroModelUnit GetHeroModel() { return _heroModelUnit; }

    public SWeaponBase GetWeapon() { return _weapon; }

    public void BindHeroModelUnit(HeroModelUnit heroModelUnit)
    {
        _heroModelUnit = heroModelUnit;
        // This starts the load if the scene is ready. If the model is already loaded, the two
        // calls below re-hang it and refresh its outline.
        OnSceneLoaded();
        RefreshRenderer();
        RefreshOutlineEffect();
    }
    protected virtual void RefreshRenderer()
    {
        if (_heroModelUnit == null)
        {
            return;
        }
        _hangWeaponPointTrans = _heroModelUnit.GetSlot(GetHangWeaponName());
        if (_hangWeaponPointTrans != null && geBipRootTrans() != null)
        {
            // The model is re-parented only when the slot has changed; position and rotation are
            // reapplied on every call.
            if (geBipRootTrans().parent != _hangWeaponPointTrans)
            {
                geBipRootTrans().SetParent(_hangWeaponPointTrans);
                _heroModelUnit.aniCtrl.SetIsJump(true);
            }
            geBipRootTrans().localPosition = GetHangWeaponPos();
            geBipRootTrans().localEulerAngles = GetHangWeaponRot();
        }
    }
    /// <summary>
    /// Hangs the weapon on another model (a third-person hero model shown instead of the bound
    /// one); units that do so override this.
    /// </summary>
    protected virtual void Update3pmAttachInfo()
    {
    }
    /// <summary>
    /// Runs before the weapon leaves its mount point: when stopEffects, the fire effects playing on
    /// its slots are stopped, as they would be left behind.
    /// </summary>
    protected void DoBeforeChangeMountPoint(bool stopEffects)
    {
        if (!stopEffects)
        {
            return;
        }
        // Effects are stopped but stay cached, so the next shot reuses them.
        foreach (SEffect effect in _weaponFireEffectCache.Values)
        {
            if (effect != null)
            {
                effect.Stop(false);
            }
        }
    }
    /// <summary>
    /// Hangs the weapon on the mount point of the same name in another model, with the configured
    /// offset; nothing happens when that model has no such point.
    /// </summary>
    protected void ChangeMountPoint(GameObject model)
    {
        // Unlike RefreshRenderer, this always re-parents and does not call the hero's animation
        // controller.
        Transform point = model != null ? model.transform.Find2(GetHangWeaponName(), true) : null;
        if (point == null || geBipRootTrans() == null)
        {
            return;
        }
        _hangWeaponPointTrans = point;
        geBipRootTrans().SetParent(point);
        geBipRootTrans().localPosition = GetHangWeaponPos();
        geBipRootTrans().localEulerAngles = GetHangWeaponRot();
    }
    public void BindHeroModelUnit_(Vector4 colorInHurting)
    {
        // The outline colour is applied only once a hero model is bound; InitBufferColor also
        // needs the main renderer.
        if (_heroModelUnit == null)
        {
            return;
        }
        InitBufferColor(colorInHurting);
    }
    void OnHeroModelUnitLoaded(HeroModelUnit modelUnit)
    {
        // Reacts only to the hero model this weapon is bound to, running the binding again so the
        // load can start.
        if (_heroModelUnit == null || _heroModelUnit != modelUnit)
        {
            return;
        }
        BindHeroModelUnit(_heroModelUnit);
    }
    public void SetActive(bool active)
    {
        _isEnabled = active;
        if (_go != null)
        {
            _go.TrySetActive(active);
        }
    }
    public void PlayAni(string aniname)
    {
        // Empty names are ignored, which PlayFire relies on when a bullet has no fire animation
        // for the slot.
        if (!ExtendFuncHelper.IsNullOrEmpty(aniname))
        {
            _fpsAnimation.Play(aniname);
        }
    }
    public void JumpAniToEnd()
    {
        if (_fpsAnimation != null)
        {
            _fpsAnimation.Jump2End();
        }
        foreach (KeyValuePair<string, Transform> a in _bulletModelStretchEffectCache)
        {
            SEffectManager.PlayEffect(a.Value, false);
        }
    }
    public void PlayFire(ConfigBulletLine cfgBullet, int nGunFireSlot)
    {
        // nGunFireSlot indexes FireAni and the mount effect arrays; with two fire animations, slot
        // 2 plays none.
        PlayAni((cfgBullet.FireAni.Length <= nGunFireSlot) ? string.Empty : cfgBullet.FireAni[nGunFireSlot]);
        HandleGunFireEffect(cfgBullet);
        HandleCartridgeEffect(cfgBullet);
        HandleRandomTextEffect(cfgBullet);
        HandleBulletMountEffect(cfgBullet, nGunFireSlot);
    }
    public void SetMeshRendererEnable(bool active)
    {
        _isMeshRenderEnable = active;
        if (_weaponRenderer != null)
        {
            _weaponRenderer.enabled = active;
        }
    }
    protected virtual void HandleGunFireEffect(ConfigBulletLine cfgBullet)
    {
        // Only the first fire effect and the first fire slot are used.
        if (cfgBullet.GunFireEffect.Length <= 0)
        {
            return;
        }
        // The name depends on whether the owner is an enemy, so enemy and friendly variants get
        // separate cache keys.
        string effectName = SEffectManager.GetEffectName(cfgBullet.GunFireEffect[0], weapon.hero.isEnemy);
        SEffect sEffect = null;
        // With no fire slot the key ends in '#', and GetCacheGo("") falls through to the hero
        // model's slot lookup.
        string text = (cfgBullet.GunFireSlot.Length <= 0) ? "" : cfgBullet.GunFireSlot[0];
        string key = effectName + "#" + text;
        if (!_weaponFireEffectCache.TryGetValue(key, out sEffect))
        {
            sEffect = SEffectManager.singleton.GetEffect<SEffect>(effectName);
            _weaponFireEffectCache.Add(key, sEffect);
        }
        Transform cacheGo = GetCacheGo(text);
        // The cached effect is re-initialised on its slot and replayed on every shot.
        sEffect.Init(cacheGo, Vector3.zero, Space.Self, GetFinalGOLayer());
        sEffect.Play();
    }
    void HandleCartridgeEffect(ConfigBulletLine cfgBullet)
    {
        if (ExtendFuncHelper.IsNullOrEmpty(cfgBullet.CartridgeEffect))
        {
            return;
        }
        // A new timeout effect is requested on every shot, unlike the cached gun fire effect.
        var sEffectTimeout = SEffectManager.singleton.GetEffect<SEffectTimeout>(cfgBullet.CartridgeEffect);
        Transform cacheGo = GetCacheGo(cfgBullet.CartridgeSlot);
        sEffectTimeout.Init(cacheGo, Vector3.zero, Space.Self, 0, 1f, "");
        sEffectTimeout.Play();
    }
    void HandleRandomTextEffect(ConfigBulletLine cfgBullet)
    {
    }
    void HandleBulletMountEffect(ConfigBulletLine cfgBullet, int nGunFireSlot)
    {
        HeroBase hero = _heroModelUnit.hero;
        bool flag = hero.modelUnitType == EModelUnitType.FV;
        // FV uses the FV mount effect name as it is; TV passes its name through ExGetCampEffect
        // with the hero. An index past the end of the array gives no effect.
        string text = (!flag) ? ((cfgBullet.TVMountEffect.Length <= nGunFireSlot) ? "" : cfgBullet.TVMountEffect[nGunFireSlot].ExGetCampEffect(hero)) : ((cfgBullet.FVMountEffect.Length <= nGunFireSlot) ? "" : cfgBullet.FVMountEffect[nGunFireSlot]);
        if (ExtendFuncHelper.IsNullOrEmpty(text))
        {
            return;
        }
        Transform transform = null;
        // The name is searched under the hero model, not the weapon. A miss is cached as null and
        // is then never played.
        if (!_bulletModelStretchEffectCache.TryGetValue(text, out transform))
        {
            transform = ExtendFuncHelper.Find2(_heroModelUnit.transform, text, true);
            _bulletModelStretchEffectCache.Add(text, transform);
        }
        if (transform != null)
        {
            SEffectManager.PlayEffect(transform, true);
        }
    }
    void OnHeroCahnge(HeroBase hero)
    {
        // Friendly weapons get outline type 2 when the HeroMain's hero config id is in
        // HeroConfig.BlessOfSixSenses; in every other case the outline is turned off.
        if (HeroMain.singleton != null && Util.ArrayContain<int>(HeroConfig.BlessOfSixSenses, HeroMain.singleton.heroData.heroCfgID) && !weapon.hero.isEnemy)
        {
            OnHasSkillModelOutline(true, 2);
            return;
        }
        OnHasSkillModelOutline(false, -1);
    }
    public void OnHasSkillModelOutline(bool enable, int outlineType)
    {
        // Turning the outline off on an enemy weapon is refused while the HeroMain has buff 10053
        // or its IRSearchEnemySkill_Hanzocs action is Swinging.
        if (!enable && HeroMain.singleton != null && weapon.hero.isEnemy)
        {
            if (HeroMain.singleton.HasBuff(10053))
            {
                return;
            }
            var item_Hanzocs = HeroMain.singleton.skillMgr.GetSkill<IRSearchEnemySkill_Hanzocs>();
            if (item_Hanzocs != null && item_Hanzocs.action.status == EActionStatus.Swinging)
            {
                return;
            }
        }
        // Needs the main renderer; a call that repeats the stored state does nothing.
        if (_weaponRenderer != null)
        {
            if (_hasSkillModelOutline == enable && outlineType == _modelOutlineType)
            {
                return;
            }
            _hasSkillModelOutline = enable;
            _modelOutlineType = outlineType;
            // Type 1 picks its shader even when enable is false: (false, 1) gives
            // Texture_Banding_XRay, (true, 2) gives Texture_Color_FriendHpTip_Alpha, and (true, 5)
            // gives Texture_Banding.
            if (enable || (_modelOutlineType == 1))
            {
                string pShaderFile = "";
                if (_modelOutlineType == 1)
                {
                    pShaderFile = "FPS/Texture_Banding_XRay";
                }
                else if (_modelOutlineType == 2)
                {
                    pShaderFile = "FPS/Texture_Color_FriendHpTip_Alpha";
                }
                else if (_modelOutlineType == 3)
                {
                    pShaderFile = "FPS/Transparent_AlphaSet_OneSide";
                }
                else
                {
                    pShaderFile = "FPS/Texture_Banding";
                }
                Shader shader = ResourceManager.LoadShader(pShaderFile);
                if (shader)
                {
                    ExtendFuncHelper.ReplaceShader<Renderer>(_weaponRenderer.gameObject, "", null, shader, _weaponRenderer.useLightProbes, true, false);
                    // Resetting the stored colour makes the next InitBufferColor write its colour
                    // onto the new shader's materials.
                    _colorInHurting = OutlineHelper.InitColor;
                    if (_heroModelUnit != null && _heroModelUnit is HeroModelUnitOtherTV)
                    {
                        (_heroModelUnit as HeroModelUnitOtherTV).UpdateHpBanding(null);
                        return;
                    }
                }
            }
            else if (_weaponMatInBattle != null)
            {
                ExtendFuncHelper.ReplaceShader<Renderer>(_weaponRenderer.gameObject, "", null, _weaponMatInBattle, _weaponRenderer.useLightProbes, true, false);
                _colorInHurting = OutlineHelper.InitColor;
                if (_heroModelUnit != null && _heroModelUnit is HeroModelUnitOtherTV)
                {
                    (_heroModelUnit as HeroModelUnitOtherTV).UpdateHpBanding(null);
                    return;
                }
            }
            else
            {
                // With no stored battle shader, own, friendly and FV weapons get the plain texture
                // shader, and enemy TV weapons get the banding shader.
                string pShaderFile2 = ((!weapon.hero.isEnemy || weapon.hero.isFV) ? "FPS/Texture" : "FPS/Texture_Banding");
                Shader shader2 = ResourceManager.LoadShader(pShaderFile2);
                if (shader2)
                {
                    ExtendFuncHelper.ReplaceShader<Renderer>(_weaponRenderer.gameObject, "", null, shader2, _weaponRenderer.useLightProbes, true, false);
                }
            }
        }
    }
    void InitBufferColor(Vector4 color)
    {
        if (_weaponRenderer == null || _colorInHurting == color)
        {
            return;
        }
        _colorInHurting = color;
        // Each renderer under the main renderer's GameObject, inactive ones included, gets the
        // colour and a fixed 0.015 outline width on materials that have those properties.
        Renderer[] componentsInChildren = _weaponRenderer.gameObject.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            Renderer renderer = componentsInChildren[i];
            foreach (Material material in renderer.materials)
            {
                if (material.HasProperty("_OutlineColor"))
                {
                    material.SetVector("_OutlineColor", color);
                }
                if (material.HasProperty("_OutlineWidth"))
                {
                    material.SetFloat("_OutlineWidth", 0.015f);
                }
            }
        }
    }
    protected Transform geBipRootTrans()
    {
        // Returns the loaded model root, which is null until a load completes, so callers check it
        // first.
        return _trans;
    }
    string GetGOName()
    {
        if (_heroModelUnit == null || _configWeapon == null)
        {
            return string.Empty;
        }
        // The getters below share one choice: type 0 with a TV hero reads ModelTV, type 0 with an
        // FV hero reads ModelFV, and any other type reads ModelTV2 or ModelFV2.
        if (_weaponModelUnitType == 0)
        {
            if (!IsFV())
            {
                return _configWeaponModel.ModelTV;
            }
            return _configWeaponModel.ModelFV;
        }
        else
        {
            if (!IsFV())
            {
                return _configWeaponModel.ModelTV2;
            }
            return _configWeaponModel.ModelFV2;
        }
    }
    string GetFinalModelName()
    {
        string text = "";
        if (_weaponModelUnitType == 0)
        {
            text = (IsFV() ? _configWeaponModel.NameAfterLoadedFV : _configWeaponModel.NameAfterLoadedTV);
        }
        else
        {
            text = (IsFV() ? _configWeaponModel.NameAfterLoadedFV2 : _configWeaponModel.NameAfterLoadedTV2);
        }
        // Without a configured after-load name, the model keeps its load path as its name.
        if (string.IsNullOrEmpty(text))
        {
            text = GetGOName();
        }
        return text;
    }
    protected Vector3 GetHangWeaponPos()
    {
        if (_weaponModelUnitType == 0)
        {
            if (!IsFV())
            {
                return _configWeaponModel.PosTV;
            }
            return _configWeaponModel.PosFV;
        }
        else
        {
            if (!IsFV())
            {
                return _configWeaponModel.PosTV2;
            }
            return _configWeaponModel.PosFV2;
        }
    }
    protected Vector3 GetHangWeaponRot()
    {
        if (_weaponModelUnitType == 0)
        {
            if (!IsFV())
            {
                return _configWeaponModel.RotTV;
            }
            return _configWeaponModel.RotFV;
        }
        else
        {
            if (!IsFV())
            {
                return _configWeaponModel.RotTV2;
            }
            return _configWeaponModel.RotFV2;
        }
    }
    public SWeaponBase weapon
    {
        get
        {
            return _weapon;
        }
    }
    protected string GetHangWeaponName()
    {
        if (_weaponModelUnitType == 0)
        {
            if (!IsFV())
            {
                return _configWeaponModel.SlotTV;
            }
            return _configWeaponModel.SlotFV;
        }
        else
        {
            if (!IsFV())
            {
                return _configWeaponModel.SlotTV2;
            }
            return _configWeaponModel.SlotFV2;
        }
    }
    protected int GetModelUnitGameLayer()
    {
        return GetModelUnit().layer;
    }
    protected int GetFinalGOLayer()
    {
        // FV weapons share the hero model's layer; TV weapons go on the other-player layer.
        if (IsFV())
        {
            return GetModelUnitGameLayer();
        }
        return SGameSetting.LAYER_VALUE_OTHER_PLAYER;
    }
    public bool IsLoad()
    {
        return _go != null;
    }
    protected bool IsFV()
    {
        // Needs a bound hero model, since it reads the view from that hero's modelUnitType.
        return _heroModelUnit.hero.modelUnitType == EModelUnitType.FV;
    }
    public HeroModelUnit GetModelUnit()
    {
        return _heroModelUnit;
    }
    public ConfigWeaponModelLine GetConfigWeaponModel()
    {
        return _configWeaponModel;
    }

    // The members above under the names some weapon models call them by.
    internal Dictionary<string, SEffect> 졵젯 { get { return _weaponFireEffectCache; } }

    internal SWeaponBase 젮() { return GetWeapon(); }

    internal Transform 졶(string name) { return GetCacheGo(name); }

    internal int 졉() { return GetFinalGOLayer(); }
}
