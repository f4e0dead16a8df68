/*
 * Wraps one hero's model GameObject in battle. Init stores the parameters and loads the role
 * prefab, taking it from BattleGOChche or from ResourceManager, and tries again when the battle
 * scene finishes loading. Once the object arrives, SetGO binds the transform and Animator and
 * scans the hierarchy into a lowercase slot cache, a body-renderer list and an instance-ID map. It
 * also creates the sound anchors and head UI, then applies the stored active flag. After that,
 * Update drives the control object and footstep sounds, and Release detaches listeners, marks the
 * unit released and hands the object back to BattleGOChche.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroModelUnit
{
    /// <summary>
    /// Skinned renderers of the model body; index 0 is the only one Visible and isVisible read.
    /// HandleGOChild fills this while walking the hierarchy and prunes it to skin_body renderers
    /// when any exist.
    /// </summary>
    protected List<SkinnedMeshRenderer> m_smr = new List<SkinnedMeshRenderer>();
    /// <summary>
    /// Red until SetSkinnedMesh finds a material with _OutlineColor.
    /// </summary>
    protected Vector4 m_orginOutLineColor = Color.red;

    private HeroModelUnitInitParam m_initParam;
    
    protected HeroBase m_hero;

    //添加的Ctrl， 包括Node、Bullet、Weapon的GO对象
    protected HeroModelUnitCtrl m_heroCtrl;

    protected HeroStatus m_status;

    //Unit用于过度的状态
    private MoveActionState m_moveState;

    protected EUnitViewMode m_viewMode;
    /// <summary>
    /// Requested activity, stored even before the model exists so SetGO can reapply it at the end
    /// of loading.
    /// </summary>
    private bool m_active;

    /// <summary>
    /// Set by Release; a load finishing afterwards sends its GameObject straight back to the cache,
    /// and Update stops running.
    /// </summary>
    protected bool m_released = false;

    //--从prefab加载GameObject
    private bool m_loadStarted;
    private GameObject m_go;
    private Transform m_transform;
    private Transform m_modelRoot;
    private Animator m_animator;
    protected Shader m_orginShader;

    //3D动画播动控制器
    private ActionCtrlAni m_aniCtrl;

    //玩家SceneCore做为摄像机的Target, 以便摄像机能够监视跳跃
    private Transform m_sceneCameraTarget;

    private HeroInfoMono m_heroInfoMono;

    //规定不是Public, 统一由HeroModelUnit提供访问
    protected HeadHp m_headHp;
    protected HeadCrossWall m_headCrossWall;
    protected HeadCrossWallDying m_headCrossWallDying;

    //缓存一些挂载点
    protected Dictionary<string, Transform> m_slotCache;

    //机器人gameobject和动态生成的gameObject缓存
    private Dictionary<int, GameObject> m_childGOs;

    //声音特效装载点
    private Dictionary<int, GameObject> m_soundFxTargets;
    /// <summary>
    /// Parent of the per-type anchors made by GetSoundFxTarget; when SetGO has to create it, it
    /// sits 1.7 units above the model root like the skill and hit anchors.
    /// </summary>
    private GameObject m_soundFxTarget;
    private GameObject m_hitOtherSoundFxTarget;
    private GameObject m_skillSoundFxTarget;
    protected GameObject m_SoundStepFxTarget;
    /// <summary>
    /// Seconds since the last footstep sound; reset at each step and whenever the hero is in the
    /// air.
    /// </summary>
    private float m_stepTimer;

    //缓存一些组件，用于删除使用
    protected Behaviour[] m_arrBehaviour;

    //GameObject加载完成触发委托
    protected Action<HeroModelUnit> m_resLoadedCallBack;

    /// <summary>
    /// Lets Update call AddHeadCrossWallUI once, on the first frame the head HP bar has a
    /// GameObject.
    /// </summary>
    protected bool isAddheadCrossWallUI;

    /// <summary>
    /// InitMgr must run first because LoadRes reads m_initParam and the dictionaries it creates;
    /// listeners are registered last so a later battle-scene-loaded event can retry a load that
    /// LoadRes skipped.
    /// </summary>
    public void Init(HeroModelUnitInitParam param)
    {
        InitMgr(param);
        LoadRes();

        AddOrRemoveEventListeners(true);
    }

    //初始化Manager
    protected virtual void InitMgr(HeroModelUnitInitParam param)
    {
        this.m_initParam = param;
        this.m_hero = param.hero;
        this.m_viewMode = EUnitViewMode.TV;
        this.m_aniCtrl = new ActionCtrlAni();

        // Each Init replaces these containers, so entries from any earlier model are dropped.
        m_slotCache = new Dictionary<string, Transform>();
        m_childGOs = new Dictionary<int, GameObject>();
        m_soundFxTargets = new Dictionary<int, GameObject>();
        m_moveState = MoveActionState.None;
    }

    protected virtual void InitCtrl() { }

    /// <summary>
    /// true subscribes and false unsubscribes; Init and Release call it with matching values so
    /// both handlers are removed on release.
    /// </summary>
    protected virtual void AddOrRemoveEventListeners(bool val)
    {
        GameDispatcher.AddOrRemoveEventListener("game_battle_scene_loaded", LoadRes, val);

        GameDispatcher.AddOrRemoveEventListener("QUALITY_SETTING_CHANGE_ENABLE_POST_EFFECT", RefreshOutlineEffect, val);
    }

    //重载, 在unload以前，HeroModelUnit被回缓在ModelUnitCache中
    public virtual void Release()
    {
        // Unsubscribing first stops the scene-loaded event from starting a new load after release.
        this.AddOrRemoveEventListeners(false);

        heroCtrl.Release();

        // From here a pending load callback returns its GameObject to the cache instead of binding
        // it.
        m_released = true;

        if (gameObject != null)
        {
            // The first body renderer is re-enabled before caching, so the object goes back with
            // it shown.
            this.Visible = true;

            // Uses the same hero id and GameObject hash that SetGO registered.
            global::졶.WorldManager.singleton.UnregisterHeroHash(hero.id, gameObject.GetHashCode());

            BattleGOChche.CacheHeroGO(gameObject);
        }

        // The head HP, cross-wall and dying UI objects are destroyed here rather than cached with
        // the model.
        if (m_headHp != null)
        {
            m_headHp.Destory();
        }

        if (m_headCrossWall != null)
        {
            m_headCrossWall.Destory();
        }

        if (m_headCrossWallDying != null)
        {
            m_headCrossWallDying.Destory();
        }

        m_orginShader = null;
    }

    public virtual void Reset()
    {
        status.Reset();

        heroCtrl.Reset();
    }

    /// <summary>
    /// Returns early when the battle scene is not initialised or no model name is set, leaving
    /// m_loadStarted false so the scene-loaded event can try again; once m_loadStarted is true no
    /// second load is issued, even if this one fails.
    /// </summary>
    protected void LoadRes()
    {
        if (!global::졶.SceneManager.singleton.m_isInitBattleScene)
        {
            return;
        }
        if (ExtendFuncHelper.IsNullOrEmpty(m_initParam.model))
        {
            return;
        }
        if (m_loadStarted)
        {
            return;
        }
        m_loadStarted = true;

        string path = PathHelper.GetRolePrefabPath(m_initParam.model);
        // Shared by the cache path, where it runs synchronously, and the asynchronous
        // ResourceManager path; the uint argument is not used.
        Action<GameObject, uint> loadCallBack = (go, u) =>
        {
            if (go == null)
            {
                // m_loadStarted stays true, so a failed load is not retried by this unit.
                Logger.Error($"Role model load failed, model = {path}");
                return;
            }
            if (m_released)
            {
                BattleGOChche.CacheHeroGO(go);
                return;
            }
            // The prefab root's name must equal the model name; a mismatching object is neither
            // bound nor returned to the cache.
            if (go.name != m_initParam.model)
            {
                Logger.Error($"hero model path unlike {m_initParam.model}");
                return;
            }

            SetGO(go);
            Logger.Log("Hero model loaded {0}", go.name);

            // After binding, the loaded event is dispatched first, the hero's own handler is
            // scheduled 0.01 s later through TimerManager, and then the one-shot callback runs and
            // is cleared.
            GameDispatcher.Dispatch("hero_model_unit_loaded", this);

            float time = 0.01f;
            Action action = (() => {
            hero.OnHeroModelUnitResLoaded(this);
            });
            TimerManager.SetTimeOut(time, action, false);

            if (m_resLoadedCallBack != null)
            {
                m_resLoadedCallBack(this);
            }

            // Callbacks fire once; one added after this point is stored but never invoked by this
            // class, since no second load happens.
            m_resLoadedCallBack = null;
            // Action resources are preloaded for the main hero, and for every hero when
            // Util.IsSmallMem reports false.
            if (hero.isHeroMain || !Util.IsSmallMem())
            {
                hero.PreLoadActionRes();
            }
        };

        Logger.Log("Load Hero Model, {0}", path);
        // A cached instance for the same model is reused before falling back to loading the
        // prefab.
        GameObject cachedGo = BattleGOChche.GetHeroGO(m_initParam.model);
        if (cachedGo != null)
        {
            loadCallBack(cachedGo, 0);
        }
        else
        {
            ResourceManager.LoadBattlePrefab(path, loadCallBack, EResType.Battle, false, false);
        }
    }

    /// <summary>
    /// Order matters here. m_go is set before RefreshOutlineEffect uses it, and m_transform before
    /// positioning, HandleGOChild and slot lookups. HandleGOChild fills the slot cache before
    /// AddHeadHp asks for slot_sign. The behaviour array is collected after HeroInfoMono is added,
    /// so active toggles it too.
    /// </summary>
    protected virtual void SetGO(GameObject go)
    {

        m_go = go;
        TextureManager.ResetRefer(go);

        RefreshOutlineEffect();

        global::졶.WorldManager.singleton.RegisterHeroHash(hero.id, go.GetHashCode());
        m_transform = go.GetComponent<Transform>();
        m_animator = go.GetComponent<Animator>();
        // With root motion off, animations do not move the transform; position comes only from
        // code.
        m_animator.applyRootMotion = false;
        m_aniCtrl.SetAnimator(m_animator);

        // While active, the model takes the hero data's position and rotation; an inactive model
        // keeps the transform it had.
        if (active)
        {
            position = hero.heroData.pos;
            eulerAngles = hero.heroData.eulerAngle;
        }


        HandleGOChild();

        //方便墙角检测，暂时先不用
        CheckWallCorner();

        // SetParent and ResetLocal keep the camera target a child of the model at local origin,
        // whether it was found or just created.
        m_sceneCameraTarget = GameObjectHelper.CreateChildIfNotExisted(transform, "SceneCameraTarget").transform;
        m_sceneCameraTarget.SetParent(transform);
        ExtendFuncHelper.ResetLocal(m_sceneCameraTarget);

        //声音特效挂载点
        Transform tempTran = transform.FindChild("SoundFxTarget");
        // Each anchor below is reused when the object already has a direct child of that name,
        // otherwise created; 1.7 is the local height of the voice, skill and hit anchors, while
        // footsteps sit at the root.
        if (tempTran == null)
        {
            m_soundFxTarget = new GameObject("SoundFxTarget");
            m_soundFxTarget.transform.SetParent(transform);
            m_soundFxTarget.transform.localPosition = new Vector3(0, 1.7f, 0);
        }
        else
        {
            m_soundFxTarget = tempTran.gameObject;
        }

        //技能声音挂载点
        tempTran = transform.FindChild("SkillSoundFxTarget");
        if (tempTran == null)
        {
            m_skillSoundFxTarget = new GameObject("SkillSoundFxTarget");
            m_skillSoundFxTarget.transform.SetParent(transform);
            m_skillSoundFxTarget.transform.localPosition = new Vector3(0, 1.7f, 0);
        }
        else
        {
            m_skillSoundFxTarget = tempTran.gameObject;
        }

        //打击非主角声音挂载点
        tempTran = transform.FindChild("HitOtherSoundFxTarget");
        if (tempTran == null)
        {
            m_hitOtherSoundFxTarget = new GameObject("HitOtherSoundFxTarget");
            m_hitOtherSoundFxTarget.transform.SetParent(transform);
            m_hitOtherSoundFxTarget.transform.localPosition = new Vector3(0, 1.7f, 0);
        }
        else
        {
            m_hitOtherSoundFxTarget = tempTran.gameObject;
        }


        //脚步声音挂载点
        tempTran = transform.FindChild("SoundStepFxTarget");
        if (tempTran == null)
        {
            m_SoundStepFxTarget = new GameObject("SoundStepFxTarget");
            m_SoundStepFxTarget.transform.SetParent(transform);
            m_SoundStepFxTarget.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            m_SoundStepFxTarget = tempTran.gameObject;
        }

        // AddMissingComponent reuses an existing HeroInfoMono, so an object taken from the cache
        // does not gain a second one.
        HeroInfoMono heromono = ExtendFuncHelper.AddMissingComponent<HeroInfoMono>(gameObject);
        heromono.hero = this.hero;

        AddHeadHp();
        AddHeadCrossWallDyingUI();

        m_arrBehaviour = m_go.GetComponentsInChildren<Behaviour>();

        //Go完成后才显示
        ExtendFuncHelper.TrySetActive(m_go, true);
        // Reapplying the stored flag enables or disables every collected behaviour and parents the
        // object to the scene root or to the model cache node.
        this.active = m_active;
    }

    /// <summary>
    /// Runs from SetGO and on the post-effect quality event; before loading it passes a null m_go.
    /// </summary>
    void RefreshOutlineEffect()
    {
       QualityManager.UpdateOutlineEffect(m_go, hero);
    }

    /// <summary>
    /// Only heroes in the main hero's camp get the cross-wall UI, parented under
    /// headHp.crosswallObj, so the head HP bar must exist first; Update makes this call.
    /// </summary>
    protected virtual void AddHeadCrossWallUI()
    {
        if (m_headCrossWall == null && hero.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
        {
            m_headCrossWall = HeadCrossWall.CreateCossWallUI(headHp.crosswallObj, new Vector3(0, 0, 0));
            m_headCrossWall.SetHeroData(hero);
        }
    }

    protected virtual void AddHeadCrossWallDyingUI()
    {
    }

    /// <summary>
    /// Allies update the cross-wall UI and enemies the head HP bar; either is skipped when not yet
    /// created.
    /// </summary>
    public void SetHeadInfoLastHit()
    {
        if (hero.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
        {
            if (m_headCrossWall != null)
            {
                m_headCrossWall.UpdateLastHitTime();
            }
        }
        else
        {
            if (m_headHp != null)
            {
                m_headHp.UpdateLastHitTime();
            }
        }
    }

    protected virtual void AddHeadHp()
    {
        if (m_headHp == null)
        {
            // Needs slot_sign from the slot cache; GetSlot returns null if the model has no such
            // node.
            m_headHp = HeadHp.CreateHeadHp(GetSlot("slot_sign"), new Vector3(0, 0f, 0));
            m_headHp.SetHeroData(hero);
        }
    }

    /// <summary>
    /// Builds a list of lowercase node names the hero may need as slots, then walks the model once
    /// to fill m_slotCache, m_childGOs and m_smr and to fix layers. The names come from this hero's
    /// weapon lines, the hero config's weapon models, bullets named in its skills and every buff
    /// effect slot.
    /// </summary>
    protected virtual void HandleGOChild()
    {
        List<string> needAddSlot = new List<string>();

        // Adds the bullet's cartridge slot when set, plus each of its fire slots; an unknown
        // bullet id adds nothing.
        Action<int> addBulletGo = (lBulletId) =>
        {
            ConfigBulletLine tBulLine = SGlobalConfig.bullet.GetLine(lBulletId);
            if (tBulLine != null)
            {
                //空弹夹
                if (!ExtendFuncHelper.IsNullOrEmpty(tBulLine.CartridgeSlot))
                {
                    needAddSlot.Add(tBulLine.CartridgeSlot.ToLower());
                }

                //导弹
                for (int i = 0; i < tBulLine.GunFireSlot.Length; i++)
                {
                    needAddSlot.Add(tBulLine.GunFireSlot[i].ToLower());
                }
            }
        };

        Action<int> addWeaponModelGo = (lWeaponModelId) =>
        {
            ConfigWeaponModelLine tWeaModLine = ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(lWeaponModelId);
            if (tWeaModLine != null)
            {
                // First-view mode takes the FV slot pair, every other mode the TV pair; empty
                // names are skipped.
                if (m_viewMode == EUnitViewMode.FV)
                {
                    if (!ExtendFuncHelper.IsNullOrEmpty(tWeaModLine.SlotFV))
                    {
                        needAddSlot.Add(tWeaModLine.SlotFV.ToLower());
                    }
                    if (!ExtendFuncHelper.IsNullOrEmpty(tWeaModLine.SlotFV2))
                    {
                        needAddSlot.Add(tWeaModLine.SlotFV2.ToLower());
                    }
                }
                else
                {
                    if (!ExtendFuncHelper.IsNullOrEmpty(tWeaModLine.SlotTV))
                    {
                        needAddSlot.Add(tWeaModLine.SlotTV.ToLower());

                    }
                    if (!ExtendFuncHelper.IsNullOrEmpty(tWeaModLine.SlotTV2))
                    {
                        needAddSlot.Add(tWeaModLine.SlotTV2.ToLower());

                    }
                }
            }
        };


        List<ConfigWeaponLine> lstWeaponLines = new List<ConfigWeaponLine>();
        // Weapon lines are matched by HeroID against the hero's config id; a zero bullet or
        // weapon-model id means none.
        for (var i = 0; i < SGlobalConfig.weapon.m_dataArr.Length; i++)
        {
            var line = SGlobalConfig.weapon.m_dataArr[i];
            if (line.HeroID == m_hero.heroData.heroCfgID)
            {
                lstWeaponLines.Add(line);
            }
        }

        foreach (ConfigWeaponLine tWeaponLine in lstWeaponLines)
        {
           
            //获取子弹缓存对象
            if (tWeaponLine.Bullet1 != 0)
            {
                addBulletGo(tWeaponLine.Bullet1);
            }

            if (tWeaponLine.Bullet2 != 0)
            {
                addBulletGo(tWeaponLine.Bullet2);
            }

            //弓弦 弹夹
            if (tWeaponLine.WeaponModel != 0)
            {
                addWeaponModelGo(tWeaponLine.WeaponModel);
            }
        }


        //获取主角公用库添加的武器对象 ConfigWeaponModelLine
        if (m_hero.heroCfg != null && m_hero.heroCfg.Weapons != null)
        {
            for (int i = 0; i < m_hero.heroCfg.Weapons.Length; i++)
            {
                addWeaponModelGo(m_hero.heroCfg.Weapons[i]);
            }
        }

        //获取技能使用的子弹
        List<int> skillIds = new List<int>();
        // All seven skill ids are checked, the passive included; ids without a config line are
        // skipped.
        skillIds.Add(hero.heroCfg.Skill1);
        skillIds.Add(hero.heroCfg.Skill2);
        skillIds.Add(hero.heroCfg.Skill3);
        skillIds.Add(hero.heroCfg.Skill4);
        skillIds.Add(hero.heroCfg.Skill5);
        skillIds.Add(hero.heroCfg.Skill6);
        skillIds.Add(hero.heroCfg.SkillPassive);
        for (int i = 0, ilen = skillIds.Count; i < ilen; i++)
        {
            int skillId = skillIds[i];
            TDSSKillInfo skillInfo = SGlobalConfig.skill.GetLine(skillId);
            if (skillInfo != null && !string.IsNullOrEmpty(skillInfo.CfgParms))
            {
                //关键字为bulletId
                if (skillInfo.CfgParms.Contains("bulletId"))
                {
                    // Example: "bulletId|12; foo|3" loses its spaces and splits on ';' into
                    // "bulletId|12" and "foo|3". Only the first has exactly two '|' parts with key
                    // bulletId and an integer value, so bullet 12 is added.
                    string[] tempParam1List = skillInfo.CfgParms.Replace(" ", "").Split(';');
                    for (int ii = 0, jlen = tempParam1List.Length; ii < jlen; ii++)
                    {
                        string tempParam1 = tempParam1List[ii];
                        if (!string.IsNullOrEmpty(tempParam1))
                        {
                            string[] tempParam2List = tempParam1.Split('|');
                            //参数结构为：bulletId|12 (12为子弹id)
                            if (tempParam2List.Length == 2 && tempParam2List[0] == "bulletId")
                            {
                                int bulletId = 0;
                                if (int.TryParse(tempParam2List[1], out bulletId))
                                {
                                    addBulletGo(bulletId);
                                }
                            }
                        }
                    }
                }
            }
        }

        foreach (TDBuffInfo tBuffInfo in ConfigManager.GetConfig<ConfigBuff>().m_dataArr)
        {
            if (!ExtendFuncHelper.IsNullOrEmpty(tBuffInfo.OPEffectSlot))
            {
                needAddSlot.Add(tBuffInfo.OPEffectSlot.ToLower());
            }
        }

        //载入血条挂点要。 不然找不到
        needAddSlot.Add("Bip_Head".ToLower());
        // Names are lowered to match the lowercase keys that the slot cache and GetSlot use.
        needAddSlot.Add("Bip_Hips".ToLower());

        // Becomes true once any node name starts with skin_body; decides whether other renderers
        // are pruned afterwards.
        bool isHaveSmr = false;

        ExtendFuncHelper.VisitChild(transform, (go) =>
        {
            //不是表现层的目标，强制设置layer 层为animUnit Layer ， 以为碰撞检测会用到
            if (go.layer != Constant.AnimUnitLayer && go.layer != Constant.AnimUnitShadowLayer && go.layer != Constant.AnimUnitShadowRoleLayer)
            {
                // Nodes already on one of the three AnimUnit layers keep it; all others take the
                // layer property, which is 0 in this class.
                go.layer = this.layer;
            }



            string lowName = go.name.ToLower();
            // Besides the requested names, slot_sign, bip_chest and any node whose name starts
            // with effect_ or slot_ is cached; a later node with the same lowercase name replaces
            // the earlier one.
            if (needAddSlot.Contains(lowName) || lowName.Equals("slot_sign") || lowName.StartsWith("effect_") || lowName.StartsWith("slot_") || lowName.Equals("bip_chest"))
            {
                if (!m_slotCache.ContainsKey(lowName))
                {
                    m_slotCache.Add(lowName, go.transform);
                }
                else
                {
                    m_slotCache[lowName] = go.transform;
                }
            }

            bool isCrySmr = lowName.StartsWith("skin_body");

            //如果包含多个body 蒙皮， 只取第1个body
            isHaveSmr |= isCrySmr;

            // The first renderer met is taken whatever its name, and every skin_body renderer is
            // added as well.
            if (m_smr.Count == 0 || isCrySmr)
            {
                SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
                if (smr != null)
                {
                    SetSkinnedMesh(smr);
                }
            }

            SetGOVisitChild(go);
        }, true);

        //有多个角色身体存在时，只保留第一个取出的
        if (isHaveSmr)
        {
            // Example: for [Cube, skin_body_a] with isHaveSmr set, j=0 removes Cube and both j and
            // i step back; j=0 then checks skin_body_a and keeps it. Only skin_body renderers
            // remain, in their original order.
            for (int i = m_smr.Count, j = 0; j < i; j++)
            {
                if (!m_smr[j].name.ToLower().StartsWith("skin_body"))
                {
                    m_smr.RemoveAt(j);
                    j--;
                    i--;
                    if (i <= 0) break;
                }
            }
        }
    }

    /// <summary>
    /// Duplicates are ignored; each added renderer whose material has _OutlineColor overwrites
    /// m_orginOutLineColor, so the last one wins.
    /// </summary>
    protected void SetSkinnedMesh(SkinnedMeshRenderer smr)
    {
        if (smr != null && !m_smr.Contains(smr))
        {
            m_smr.Add(smr);
        }

        if (smr != null && smr.material != null && smr.material.HasProperty("_OutlineColor"))
        {
            m_orginOutLineColor = smr.material.GetVector("_OutlineColor");
        }
    }

    protected void SetGoLayer(int newLayer)
    {
        // Same layer rule as HandleGOChild: nodes on the AnimUnit layers are left as they are.
        ExtendFuncHelper.VisitChild(transform, (go) =>
        {
            if (go.layer != Constant.AnimUnitLayer && go.layer != Constant.AnimUnitShadowLayer && go.layer != Constant.AnimUnitShadowRoleLayer)
            {
                go.layer = newLayer;
            }
        }, true);
    }

    private void CheckWallCorner()
    {
       
    }


    protected virtual void SetGOVisitChild(GameObject go)
    {
        // Every visited node is recorded by instance ID for IsColliderSelf; a repeated ID replaces
        // its entry and logs a warning.
        if (!m_childGOs.ContainsKey(go.GetInstanceID()))
        {
            m_childGOs.Add(go.GetInstanceID(), go);
        }
        else
        {
            m_childGOs[go.GetInstanceID()] = go;
            Logger.Warning("重复添加子节点");
        }
    }

    //判断目标是否属于该角色
    public bool IsColliderSelf(int instanceID)
    {
        // True only for instance IDs recorded while HandleGOChild walked this model; always false
        // before the model is bound.
        bool result = false;
        if (m_childGOs.ContainsKey(instanceID))
        {
            result = true;
        }
        return result;
    }

    public virtual void SetXRayColor(Color32 color) { }

    public virtual void SetMatAlpha(float alpha)
    {
    }

    //--------------------------------------------
    //--更新
    //--------------------------------------------

    /// <summary>
    /// 由于会挂在HeroMain下面，捆绑性更新，基本不需要单独实现子类了
    /// </summary>
    public virtual void Update()
    {
        // Nothing runs before the model is bound or after Release.
        if (m_released || gameObject == null)
        {
            return;
        }

        //IOS底下，当从明雷进入战场时，HeadHp Start还是会晚于Update，暂时先这么修改
        if (headHp != null && headHp.gameObject != null && !isAddheadCrossWallUI)
        {
            // The flag is set before the call, so the cross-wall UI is attempted once even when
            // the hero is not in the main camp and nothing gets created.
            isAddheadCrossWallUI = true;
            AddHeadCrossWallUI();
        }

        if (heroCtrl != null)
        {
            heroCtrl.Update();
        }

        UpdateStepSound();
    }

    protected virtual void UpdateStepSound()
    {
        // Being in the air stops footsteps and restarts the timer, so the first step after landing
        // waits a full StepTime.
        if (!status.move) return;

        if (status.onAir)
        {
            m_stepTimer = 0;
            SoundManager.Instance.StopSoundFx(m_SoundStepFxTarget);
            return;
        }

        // Heroes with no footstep clips configured never advance the timer.
        if (m_hero == null || m_hero.heroCfg == null || m_hero.heroCfg.StepSoundCount <= 0) return;

        m_stepTimer += Time.deltaTime;
        if (m_stepTimer > m_hero.heroCfg.StepTime)
        {
            m_stepTimer = 0;

            if (m_SoundStepFxTarget.activeInHierarchy && !ExtendFuncHelper.IsNullOrEmpty(m_hero.heroCfg.StepSoundFx))
            {
                // Random.Range with int bounds excludes the maximum, so StepSoundCount 3 yields
                // suffixes _1 to _3, for example StepSoundFx_2.
                SoundManager.Instance.PlaySoundFx(m_SoundStepFxTarget, m_hero.heroCfg.StepSoundFx + "_" + UnityEngine.Random.Range(1, m_hero.heroCfg.StepSoundCount + 1));
            }
        }
    }

    //transform to model 是两种行走的方式，本类行走是通过transform移动， HeroModelUnitMain是移动model
    public virtual void Move(Vector3 moveDir, bool transformToModel) { }

    /// <summary>
    /// Casts from 0.5 above the hero straight down for up to 100 units on the ground mask and
    /// places the hero 0.01 above the hit; with no hit the position is unchanged.
    /// </summary>
    public void FallOnTheGround()
    {
        Vector3 pos = position;
        RaycastHit hitInfo;
        if (Physics.Raycast(pos + Vector3.up * 0.5f, Vector3.down, out hitInfo, 100, Constant.GroundMask))
        {
            pos = hitInfo.point + new Vector3(0, 0.01f, 0);

        }
        position = pos;
    }

    public virtual void AttachSceneCamera() { }

    /// <summary>
    /// Pitch is absolute, written to the camera target's local X, while yaw is added to the model's
    /// current rotation about its up axis on each call.
    /// </summary>
    public virtual void LookRotate(float rotX, float rotY)
    {
        sceneCameraTarget.localEulerAngles = new Vector3(rotX, 0, 0);
        transform.Rotate(Vector3.up, rotY);
    }

    /// <summary>
    /// Lowercases the name, so GetSlot("Bip_Chest") finds the node cached as bip_chest.
    /// </summary>
    public virtual Transform GetSlot(string slotName)
    {
        Transform result = null;
        m_slotCache.TryGetValue(slotName.ToLower(), out result);
        return result;
    }

    /// <summary>
    /// A missing slot is created as an empty child at the model's local origin and cached under its
    /// lowercase name, so later lookups return it.
    /// </summary>
    public virtual Transform GetSlotOrCreate(string name)
    {
        Transform result = null;
        m_slotCache.TryGetValue(name.ToLower(), out result);
        
        if (result == null)
        {
            GameObject go = new GameObject();
            go.name = name;

            var tr = go.transform;
            tr.parent = this.transform;
            tr.localPosition = Vector3.zero;
            tr.localEulerAngles = Vector3.zero;
            tr.localScale = Vector3.one;

            m_slotCache.Add(name.ToLower(), go.transform);
            result = tr;
        }

        return result;
    }

    /// <summary>
    /// Callbacks chain in the order added and fire together, once, when the model finishes loading.
    /// </summary>
    public virtual void AddResLoadedCallBack(Action<HeroModelUnit> cb)
    {
        if (m_resLoadedCallBack == null)
        {
            m_resLoadedCallBack = cb;
        }
        else
        {
            m_resLoadedCallBack += cb;
        }
    }

    //----------------------------------------------
    //部件部分
    //载入角色时的部分部件
    //----------------------------------------------

    public virtual void SetPosNow(Vector3 pos)
    {
        position = pos;
    }

    //目前只有y 轴旋转
    public virtual void SetRotNow(float rotY)
    {
        eulerAngles = new Vector3(0, rotY, 0);
    }

    public virtual void TweenPos(float time, Vector3 pos) { }

    //目前只有y 轴旋转
    public virtual void TweenRot(float time, float angleY) { }

    public virtual void StopTween() { }
    //HeroModelUnitNpc
    public virtual void SetPitchNow(float pitch) { }

    public virtual void SetPitchAngle(float angle, float time) { }

    public virtual void SetFireAngle(float angleX, float angleY)
    {
        
        if (aniCtrl != null)
        {
            aniCtrl.SetFloat("fireAngleX", angleX);
            aniCtrl.SetFloat("fireAngleY", angleY);
        }
    }

    //--------------------------------------------
    //--姿势
    //--------------------------------------------
    public virtual void Jump() { }

    /// <summary>
    /// Third-view heroes without wings switch to jumpEnd at the top of the jump; winged heroes keep
    /// flying.
    /// </summary>
    public virtual void JumpAtTopPoint()
    {
        if (InThirdViewMode() && (hero.heroCfg.HasWing == false))
        {
            aniCtrl.Play("jumpEnd", -1, 0f);
        }
    }

    /// <summary>
    /// Does nothing unless a jump is in progress; the landing clip plays in third-view and
    /// first-view modes, and jump is cleared whatever the mode.
    /// </summary>
    public virtual void JumpFinished()
    {
        if (!status.jump)
        {
            return;
        }

        if (InThirdViewMode())
        {
            aniCtrl.Play("jumpHuanchong", -1, 0f);

            if (hero.heroCfg.HasWing)
            {
                aniCtrl.SetBool("fly", false);
            }
        }
        else if (viewMode == EUnitViewMode.FV)
        {
            aniCtrl.Play("jumpHuanchong", -1, 0f);
        }
        status.jump = false;
    }

    public virtual void Fly()
    {
        if (InThirdViewMode() && hero.heroCfg.HasWing)
        {
            aniCtrl.SetBool("fly", true);
        }
    }

    public virtual void Climb() { }
    /// <summary>
    /// hitBack stays true until HitBackFinished, which returns third-view models to stand.
    /// </summary>
    public virtual void HitBack()
    {
        status.hitBack = true;
        if (InThirdViewMode())
        {
            aniCtrl.Play("hitBack", -1, 0f);
        }
    }

    public virtual void HitBackFinished()
    {
        status.hitBack = false;

        if (InThirdViewMode())
        {
            aniCtrl.Play("stand", -1, 0f);
        }
    }

    public virtual void Drag()
    {
        status.drag = true;
    }

    public virtual void Hook()
    {

    }

    /// <summary>
    /// For the main hero this unit must be a HeroModelUnitMain, whose gravity is reset when the
    /// drag ends.
    /// </summary>
    public virtual void DragFinished()
    {
        if (m_hero is HeroMain)
        {
            HeroModelUnitMain modelUnit = this as HeroModelUnitMain;
            modelUnit.gravity.Reset();
        }

        status.drag = false;

        if (InThirdViewMode())
        {
            
            aniCtrl.Play("stand", -1, 0f);
        }
    }
    /// <summary>
    /// Clears the behook animator flag in every view mode, after resetting gravity as DragFinished
    /// does.
    /// </summary>
    public virtual void HookFinished()
    {
        if (m_hero is HeroMain)
        {
            HeroModelUnitMain modelUnit = this as HeroModelUnitMain;
            modelUnit.gravity.Reset();
        }

        status.hook = false;
        aniCtrl.SetBool("behook", false);
    }

    public virtual void ClimbFinished() { }
    /// <summary>
    /// One bullet id plays nothing and another has its own clip; otherwise head hits and other hits
    /// use different clips. Nothing plays before the hit anchor exists.
    /// </summary>
    public virtual void PlayHitOtherSound(bool isHead, int bullutId)
    {
        if (m_hitOtherSoundFxTarget != null)
        {
            if(bullutId == 1202)
            {
                return;
            }
            else if (bullutId == 801)
            {
                SoundManager.Instance.PlaySoundFx(m_hitOtherSoundFxTarget, "dachui_pugongmingzhong");
            }
            else if (isHead)
            {
                SoundManager.Instance.PlaySoundFx(m_hitOtherSoundFxTarget, "baotou");
            }
            else
            {
                SoundManager.Instance.PlaySoundFx(m_hitOtherSoundFxTarget, "tongyongshouji_1");
            }
        }
    }

    public virtual void ClearState() { }

    //--------------------------------------------
    //--属性
    //--------------------------------------------
    public Transform transform
    {
        get { return m_transform; }
    }

    public GameObject gameObject
    {
        get { return m_go; }
    }

    public bool isVisible
    {
        // Unity's camera visibility of the first body renderer; false when no renderer was
        // collected.
        get { return m_smr.Count == 0 ? false : m_smr[0].isVisible; }
    }

    public bool Visible
    {
        // Reads and writes only the first body renderer's enabled flag; setting it has no effect
        // before a renderer is collected.
        get
        {
            if (m_smr.Count != 0)
            {
                return m_smr[0].enabled;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (m_smr.Count != 0)
            {
                m_smr[0].enabled = value;
            }
        }
    }

    public bool HideCollider
    {
        // Hides by deactivating the Bip_root child and its subtree; a model without that child
        // only logs an error.
        set
        {
            //info: bip_root不是全局挂点，3dmax中，正常的挂点可以提到根目录下：
            Transform bipRootTransform = m_transform.Find("Bip_root");
            if (bipRootTransform != null)
            {
                ExtendFuncHelper.TrySetActive(bipRootTransform.gameObject, !value);
            }
            else
            {
                Logger.Error("HideCollider false!~  Bip_root is null. heroCfgID=" + hero.heroData.heroCfgID);
            }
        }
    }

    public bool modelLoaded
    {
        get { return gameObject != null; }
    }

    public Transform sceneCameraTarget
    {
        get { return m_sceneCameraTarget; }
    }

    public GameObject soundFxTarget
    {
        get { return m_soundFxTarget; }
    }

    /// <summary>
    /// -1 stops every per-type anchor; any other value stops only that type.
    /// </summary>
    public void StopSoundFx(int type = -1)
    {
        foreach (KeyValuePair<int, GameObject> temp in m_soundFxTargets)
        {
            if (type != -1 && temp.Key != type) continue;
            SoundManager.Instance.StopSoundFx(temp.Value);
        }
    }

    /// <summary>
    /// Creates the anchor on first request as a child of the voice anchor, named by the type number
    /// and placed at its origin; later calls return the same object. The model must be loaded.
    /// </summary>
    public GameObject GetSoundFxTarget(int type)
    {
        if (!m_soundFxTargets.ContainsKey(type))
        {
            GameObject go = GameObjectHelper.CreateChildIfNotExisted(m_soundFxTarget.transform, type.ToString());
            go.transform.localPosition = Vector3.zero;
            m_soundFxTargets.Add(type, go);
        }
        return m_soundFxTargets[type];
    }

    public GameObject skillSoundFxTarget
    {
        get { return m_skillSoundFxTarget; }
    }

    public Vector3 sceneCameraTargetLocalEuler
    {
        get
        {
            if (sceneCameraTarget != null)
            {
                return sceneCameraTarget.localEulerAngles;
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

    /// <summary>
    /// The setter toggles every behaviour collected in SetGO. When false it parks the model at the
    /// origin of the cache node, and when true it moves the model to the scene root. Before
    /// loading, only the flag is stored.
    /// </summary>
    public virtual bool active
    {
        get { return m_active; }
        set
        {
            m_active = value;

            if (gameObject != null)
            {
                if (m_arrBehaviour != null)
                {
                    for (int i = 0; i < m_arrBehaviour.Length; ++i)
                    {
                        if (m_arrBehaviour[i] != null)
                            m_arrBehaviour[i].enabled = value;
                    }
                }

                if (!active)
                {
                    m_transform.SetParent(BattleGOChche.GetModelCacheNode());
                    m_transform.localPosition = Vector3.zero;
                }
                else
                {
                    m_transform.SetParent(null);
                }
            }
        }
    }

    /// <summary>
    /// Before the model loads, reads fall back to the hero data and writes are dropped.
    /// </summary>
    public Vector3 position
    {
        get { return m_transform == null ? hero.heroData.pos : m_transform.position; }
        set { if (m_transform != null) m_transform.position = value; }
    }

    public Quaternion localRotation
    {
        get { return m_transform.localRotation; }
        set { m_transform.localRotation = value; }
    }

    /// <summary>
    /// Example: standing with StandHeight 1.8 at y=0 gives a centre at y=0.9.
    /// </summary>
    public Vector3 centerPos
    {
        get
        {
            Vector3 position = this.position;
            position.y = position.y + this.height * 0.5f;
            return position;
        }
    }

    /// <summary>
    /// First-view units use centerPos; others need the bip_chest slot and get Vector3.zero with an
    /// error when it is missing.
    /// </summary>
    public Vector3 chestPos
    {
        get
        {
            if (viewMode == EUnitViewMode.FV)
            {
                return centerPos;
            }
            Transform slot = GetSlot("Bip_Chest");
            if (slot == null)
            {
                Logger.Error(transform.name + " 未找到挂点 Bip_Chest");
                return Vector3.zero;
            }
            return slot.position;
        }
    }

    public Vector3 eulerAngles
    {
        get { return m_transform == null ? hero.heroData.eulerAngle : m_transform.eulerAngles; }
        set { if (m_transform != null) m_transform.eulerAngles = value; }
    }
    public Vector3 localEulerAngles
    {
        get { return m_transform.localEulerAngles; }
        set { if (m_transform != null) m_transform.localEulerAngles = value; }
    }

    /// <summary>
    /// Default axes are returned before the model loads.
    /// </summary>
    public Vector3 face
    {
        get { return m_transform != null ? m_transform.forward : Vector3.forward; }
    }

    public Vector3 right
    {
        get { return m_transform != null ? m_transform.right : Vector3.right; }
    }

    /// <summary>
    /// standOrCrouch true selects StandHeight, false CrouchHeight.
    /// </summary>
    public float height
    {
        get { return status.standOrCrouch ? hero.heroCfg.StandHeight : hero.heroCfg.CrouchHeight; }
    }

    public virtual ActionCtrlAni aniCtrl
    {
        get { return m_aniCtrl; }
    }

    public HeroModelUnitCtrl heroCtrl
    {
        get { return m_heroCtrl; }
    }

    public HeroBase hero
    {
        get { return m_hero; }
    }

    public HeroStatus status
    {
        get { return m_status; }
    }

    public MoveActionState moveState
    {
        get { return m_moveState; }
        set { m_moveState = value; }
    }

    /// <summary>
    /// Base units return 0; HandleGOChild uses this for nodes not on the AnimUnit layers.
    /// </summary>
    public virtual int layer
    {
        get { return 0; }
    }

    protected HeroInfoMono heroInfoMono
    {
        get { return m_heroInfoMono; }
    }

    public HeadHp headHp
    {
        get { return m_headHp; }
    }

    public HeadCrossWall HeadCrossWall
    {
        get { return m_headCrossWall; }
    }

    public HeadCrossWallDying HeadCrossWallDying
    {
        get { return m_headCrossWallDying; }
    }

    public EUnitViewMode viewMode
    {
        get { return m_viewMode; }
    }

    public bool InThirdViewMode()
    {
        // REVIVE counts as third-person along with TV.
        return (viewMode == EUnitViewMode.TV || viewMode == EUnitViewMode.REVIVE);
    }

    public bool isHeroMain
    {
        get
        {
            if (m_hero == null) return false;

            //优化，不用string 比较了
            return m_hero is HeroMain;
        }
    }

    public virtual float Energy
    {
        set { }
    }

    public List<SkinnedMeshRenderer> smr
    {
        get { return m_smr; }
    }

    public virtual bool canESP
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Grounded according to IsOnCar, with no move action in progress.
    /// </summary>
    public bool StandOnCar()
    {
        return IsOnCar() && moveState == MoveActionState.None;
    }

    protected const float MAX_JET_DETECT_HEIGHT = 1f;
    protected const float MIN_JET_DETECT_HEIGHT = 0.1f;

    /// <summary>
    /// Example: the radius-0.55 sphere starts with its bottom at the hero's feet. Ground 0.05 below
    /// gives a hit distance near 0.05, within 0.1, so the result is true. Ground 0.5 below is hit
    /// but too far, so the result is false. No hit within 1 unit also gives false.
    /// </summary>
    public bool IsOnCar()
    {
        RaycastHit hitInfo;
        float radius = 0.55f;
        Vector3 startPos = position + Vector3.up * radius * 1f;
        if (Physics.SphereCast(startPos, radius, Vector3.down, out hitInfo, MAX_JET_DETECT_HEIGHT, Constant.GroundMask))
        {
            float heightToGround = hitInfo.distance;
            if (heightToGround <= MIN_JET_DETECT_HEIGHT)
            {   
                return true;
            }
        }
        return false;
    }
}
