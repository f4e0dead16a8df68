/*
 * Loads and drives a hero's model for display. Init calls LoadRes, which only runs once the battle
 * scene is initialised and otherwise retries on the "game_battle_scene_loaded" event. The model
 * comes from BattleGOChche or, when none is cached, from ResourceManager. On arrival, SetGO binds
 * the animator, indexes named slot transforms and skinned meshes, disables colliders, applies the
 * remembered active state and runs any queued calls. SetPoition and PlayAction made before loading
 * are queued through AddLoadResCallBack. UpdateInfo, called per frame, moves the transform and
 * feeds move, direction, turn and pitch parameters to the animator. Release returns the object to
 * the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class HeroModelTv
{
    private GameObject m_go;
    private Transform m_transform;
    private ActionCtrlAni m_aniCtrl;
    /// <summary>
    /// Remembers the active state requested before the model loads, so SetGO can apply it.
    /// </summary>
    private bool m_needSetActive;
    /// <summary>
    /// Checked in SetGO, so a load that completes after Release destroys the arriving object
    /// instead of using it.
    /// </summary>
    protected bool m_released;
    private CapsuleCollider m_mainCollider;
    private Transform m_sceneCameraTarget;
    /// <summary>
    /// Keys are lower-case child names; GetSlot lower-cases its argument to match.
    /// </summary>
    protected Dictionary<string, Transform> m_slotCache;
    private Dictionary<int, GameObject> m_allChildGameObjs;
    protected Shader m_orginShader;
    protected Vector4 m_orginOutLineColor;
    /// <summary>
    /// Movement direction from CalcMoveDir, each -1, 0 or 1. The m_tmp pair below holds the values
    /// being eased toward it.
    /// </summary>
    protected float m_dirForwardBack;
    protected float m_dirLeftRight;
    protected float m_tmpForwardBack;
    protected float m_tmpLeftRight;
    /// <summary>
    /// isVisible and Visible look only at the first entry; HandleGOChild arranges for it to be a
    /// skin_body mesh when one exists.
    /// </summary>
    protected List<SkinnedMeshRenderer> m_smr = new List<SkinnedMeshRenderer>();
    protected HeroBase m_hero;
    /// <summary>
    /// Yaw when the hero stopped moving or last played a turn animation; UpdateHorizAngle measures
    /// turning from it.
    /// </summary>
    protected float m_lastHorizAngle;
    /// <summary>
    /// Starts true so the first idle frame is treated as a stop and records the reference yaw.
    /// </summary>
    protected bool m_lastIsMove = true;
    protected bool m_lastIsJump;
    /// <summary>
    /// Once set, LoadRes will not start a second load request.
    /// </summary>
    protected bool m_resLoading;
    protected string m_model;
    /// <summary>
    /// Multicast delegate of deferred calls; SetGO invokes it once and then clears it.
    /// </summary>
    private Action m_loadResCallBack;

    public virtual void Init(string model, HeroBase hero)
    {
        this.m_hero = hero;
        this.m_allChildGameObjs = new Dictionary<int, GameObject>();
        this.m_slotCache = new Dictionary<string, Transform>();
        this.m_aniCtrl = new ActionCtrlAni();
        this.m_model = model;
        this.LoadRes();
        this.AddOrRemoveEventListeners(true);
    }

    public virtual void LoadRes()
    {
        // Returning before m_resLoading is set lets the scene-loaded event call LoadRes again
        // later.
        if(!global::졶.SceneManager.singleton.m_isInitBattleScene) {
            return;
        }
        if(this.m_resLoading) {
            return;
        }
        this.m_resLoading = true;
        System.Action<GameObject, uint> onLoaded = new System.Action<GameObject, uint>(this.OnResLoaded);
        // A cached object is used synchronously through the same callback, with id 0.
        GameObject heroGO = BattleGOChche.GetHeroGO(this.m_model);
        if(heroGO == null) {
            string rolePrefabPath = PathHelper.GetRolePrefabPath(this.m_model);
            ResourceManager.LoadBattlePrefab(rolePrefabPath, onLoaded, EResType.Battle, false, false);
        } else {
            onLoaded.Invoke(heroGO, 0u);
        }
    }

    private void OnResLoaded(GameObject go, uint id)
    {
        this.SetGO(go);
    }

    protected virtual void AddOrRemoveEventListeners(bool val)
    {
        GameDispatcher.AddOrRemoveEventListener("game_battle_scene_loaded", new EventCallback(this.LoadRes), val);
    }

    public virtual void UpdateInfo(Vector3 pos, Vector3 dir, float angle)
    {
        if(this.m_go != null && this.m_go.activeSelf) {
            // CalcMoveDir must run before the position is overwritten, because it compares the new
            // position with the old one.
            bool isMove = this.CalcMoveDir(pos, this.m_transform.position);
            this.m_transform.position = pos;
            this.m_transform.eulerAngles = dir;
            this.PlayMoveAni(isMove);
            this.UpdateDir();
            this.SetPitchAngle(angle);
        }
    }

    public void PlayMoveAni(bool isMove)
    {
        this.m_aniCtrl.SetBool("move", isMove);
        if(isMove) {
            this.m_aniCtrl.SetFloat("horizAngle", 0.5f);
        } else {
            // On the frame movement stops, the current yaw becomes the turn reference.
            // UpdateHorizAngle still sees m_lastIsMove true on that frame and returns early,
            // because it is only updated afterwards.
            if(this.m_lastIsMove != isMove) {
                this.m_lastHorizAngle = this.transform.eulerAngles.y;
            }
            this.UpdateHorizAngle();
        }
        this.m_lastIsMove = isMove;
    }

    protected virtual void UpdateHorizAngle()
    {
        if(this.m_lastIsMove || this.m_lastIsJump) {
            return;
        }
        // Wraps the yaw change into -180..180. Example: yaw 10 against a reference of 350 gives
        // -340, which becomes 20.
        float angleDelta = this.transform.eulerAngles.y - this.m_lastHorizAngle;
        if(angleDelta > 180f) {
            angleDelta -= 360f;
        } else if(angleDelta < -180f) {
            angleDelta += 360f;
        }
        // A turn of 90 degrees or more plays a turn animation and moves the reference to the
        // current yaw, so the next turn is measured from here.
        if(angleDelta >= 90f) {
            this.m_aniCtrl.Play("turnRight", -1, 0f);
            this.m_lastHorizAngle = this.transform.eulerAngles.y;
            this.m_aniCtrl.SetFloat("horizAngle", 0.5f);
            return;
        }
        if(angleDelta <= -90f) {
            this.m_aniCtrl.Play("turnLeft", -1, 0f);
            this.m_lastHorizAngle = this.transform.eulerAngles.y;
            this.m_aniCtrl.SetFloat("horizAngle", 0.5f);
            return;
        }
        // Maps -90..90 degrees onto 1..0 with 0.5 at rest. Example: angleDelta 45 gives 0.5 - 0.25 =
        // 0.25.
        float value = 0.5f - angleDelta / 90f * 0.5f;
        this.m_aniCtrl.SetFloat("horizAngle", value);
    }

    public virtual void SetPitchAngle(float angle)
    {
        // Maps pitch to 0..1 with level at 0.5. Example: 350 becomes -10, giving 80 / 180 ≈ 0.44.
        if(angle > 180f) {
            angle -= 360f;
        }
        float value = (angle + 90f) / 180f;
        this.m_aniCtrl.SetFloat("pitchAngle", value);
    }

    /// <summary>
    /// Stops listening for scene loads and hands the object back to BattleGOChche instead of
    /// destroying it.
    /// </summary>
    public virtual void Release()
    {
        this.m_released = true;
        this.AddOrRemoveEventListeners(false);
        if(this.m_go != null) {
            this.m_aniCtrl.Stop(true);
            BattleGOChche.CacheHeroGO(this.m_go);
        }
    }

    protected virtual void SetGO(GameObject go)
    {
        // A null result from a load is ignored, leaving the model unloaded.
        if(go == null) return;
        if(this.m_released) {
            UnityEngine.Object.Destroy(go);
            return;
        }
        TextureManager.ResetRefer(go);
        this.m_go = go;
        this.m_transform = go.transform;
        this.m_sceneCameraTarget = new GameObject("SceneCameraTarget").transform;
        this.m_sceneCameraTarget.SetParent(this.transform);
        this.m_sceneCameraTarget = GameObjectHelper.CreateChildIfNotExisted(this.transform, "SceneCameraTarget").transform;
        // Needs m_transform set above, because it walks this.transform.
        this.HandleGOChild();
        Transform autoTarget = this.transform.FindChild("autoTarget");
        if(autoTarget != null) {
            ExtendFuncHelper.TrySetActive(autoTarget.gameObject, false);
        }
        Transform assistSelect = this.transform.FindChild("assistSelect");
        if(assistSelect != null) {
            ExtendFuncHelper.TrySetActive(assistSelect.gameObject, false);
        }
        Animator animator = go.GetComponent<Animator>();
        this.m_aniCtrl.SetAnimator(animator);
        this.m_aniCtrl.Stop(false);
        // Includes inactive children when searching for the capsule collider; this and every
        // BoxCollider are then disabled.
        this.m_mainCollider = go.GetComponentInChildren<CapsuleCollider>(true);
        this.SetBoxColliderActive(false);
        // Applies the active state requested while loading.
        this.SetActive(this.m_needSetActive);
        // Deferred calls run in the order they were queued; clearing the delegate afterwards makes
        // each one run only once.
        if(this.m_loadResCallBack != null) {
            this.m_loadResCallBack();
        }
        this.m_loadResCallBack = null;
    }

    private void SetBoxColliderActive(bool isActive)
    {
        if(this.m_mainCollider != null) {
            this.m_mainCollider.enabled = isActive;
        }
        // Dereferences m_go, so this may only be called after a model is set.
        BoxCollider[] componentsInChildren = this.m_go.GetComponentsInChildren<BoxCollider>();
        for(int i = 0; i < componentsInChildren.Length; i++) {
            BoxCollider boxCollider = componentsInChildren[i];
            boxCollider.enabled = isActive;
        }
    }

    public void SetPoition(Vector3 pos, Vector3 face, Vector3 cameraSlotPos, Vector3 cameraSlotRot)
    {
        // Before the model loads, a closure replaying the same call is queued and runs from SetGO.
        if(this.m_transform == null) {
            Action value = null;
            if(value == null) {
                value = delegate
                {
                    this.SetPoition(pos, face, cameraSlotPos, cameraSlotRot);
                };
            }
            this.AddLoadResCallBack(value);
            return;
        }
        this.m_transform.position = pos;
        this.m_transform.eulerAngles = face;
        this.m_sceneCameraTarget.localEulerAngles = cameraSlotRot;
        this.m_sceneCameraTarget.localPosition = cameraSlotPos;
    }

    public void PlayAction(string aniName, string paramName, bool paramValue)
    {
        if(this.m_transform == null) {
            Action value = null;
            if(value == null) {
                value = delegate
                {
                    this.PlayAction(aniName, paramName, paramValue);
                };
            }
            this.AddLoadResCallBack(value);
            return;
        }
        // The bool parameter is set before the clip plays, but only when a name is given.
        if(!ExtendFuncHelper.IsNullOrEmpty(paramName)) {
            this.m_aniCtrl.SetBool(paramName, paramValue);
        }
        this.m_aniCtrl.Play(aniName, -1, 0f);
    }

    public void AddLoadResCallBack(Action cb)
    {
        // Combining keeps earlier callbacks and appends this one after them.
        if(this.m_loadResCallBack != null) {
            this.m_loadResCallBack += cb;
            return;
        }
        this.m_loadResCallBack = cb;
    }

    public void ResetHorizAngle()
    {
        this.m_lastIsJump = false;
        this.m_lastIsMove = true;
        this.m_aniCtrl.SetFloat("horizAngle", 0.5f);
    }

    public void SetActive(bool value)
    {
        this.m_needSetActive = value;
        if(this.m_go != null) {
            ExtendFuncHelper.TrySetActive(this.m_go, value);
        }
    }

    public Transform GetSlot(string slotName)
    {
        Transform result = null;
        // Returns null when no child with that lower-cased name was cached.
        this.m_slotCache.TryGetValue(slotName.ToLower(), out result);
        return result;
    }

    /// <summary>
    /// Collects wanted slot names from several sources: weapons whose HeroID matches the hero, the
    /// hero's weapon models, bullet ids parsed from skill parameters, every buff's effect slot, and
    /// the head and hips bones. It then visits every child to set layers, cache slots and collect
    /// skinned meshes.
    /// </summary>
    protected void HandleGOChild()
    {
        Action<int> addSmrBulletRes = null;
        List<string> slotNames = new List<string>();
        Action<int> addWeaponModelRes = delegate (int weaponModelId)
        {
            ConfigWeaponModelLine line = ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(weaponModelId);
            if(line == null) {
                return;
            }
            if(!ExtendFuncHelper.IsNullOrEmpty(line.SlotTV)) {
                slotNames.Add(line.SlotTV.ToLower());
            }
            if(!ExtendFuncHelper.IsNullOrEmpty(line.SlotTV2)) {
                slotNames.Add(line.SlotTV2.ToLower());
            }
        };
        addSmrBulletRes = delegate (int bulletId)
        {
            ConfigBulletLine line = SGlobalConfig.bullet.GetLine(bulletId);
            if(line == null) {
                return;
            }
            if(!ExtendFuncHelper.IsNullOrEmpty(line.CartridgeSlot)) {
                slotNames.Add(line.CartridgeSlot.ToLower());
            }
            for(int i = 0; i < line.GunFireSlot.Length; i++) {
                slotNames.Add(line.GunFireSlot[i].ToLower());
            }
        };
        List<ConfigWeaponLine> list = new List<ConfigWeaponLine>();
        for(int i = 0; i < SGlobalConfig.weapon.m_dataArr.Length; i++) {
            ConfigWeaponLine configWeaponLine = SGlobalConfig.weapon.m_dataArr[i];
            if(configWeaponLine.HeroID == this.m_hero.heroData.heroCfgID) {
                list.Add(configWeaponLine);
            }
        }
        foreach(ConfigWeaponLine current in list) {
            if(current.Bullet1 != 0) {
                addSmrBulletRes(current.Bullet1);
            }
            if(current.Bullet2 != 0) {
                addSmrBulletRes(current.Bullet2);
            }
            if(current.WeaponModel != 0) {
                addWeaponModelRes(current.WeaponModel);
            }
        }
        if(this.m_hero.heroCfg != null && this.m_hero.heroCfg.Weapons != null) {
            for(int i = 0; i < this.m_hero.heroCfg.Weapons.Length; i++) {
                addWeaponModelRes(this.m_hero.heroCfg.Weapons[i]);
            }
        }
        List<int> skillIds = new List<int>();
        skillIds.Add(this.hero.heroCfg.Skill1);
        skillIds.Add(this.hero.heroCfg.Skill2);
        skillIds.Add(this.hero.heroCfg.Skill3);
        skillIds.Add(this.hero.heroCfg.Skill4);
        skillIds.Add(this.hero.heroCfg.Skill5);
        skillIds.Add(this.hero.heroCfg.Skill6);
        skillIds.Add(this.hero.heroCfg.SkillPassive);
        for(int i = 0; i < skillIds.Count; i++) {
            int skillId = skillIds[i];
            TDSSKillInfo line2 = SGlobalConfig.skill.GetLine(skillId);
            if(line2 != null && !string.IsNullOrEmpty(line2.CfgParms) && line2.CfgParms.Contains("bulletId")) {
                // CfgParms has its spaces removed and is split into ';' entries of the form
                // key|value. Example: "bulletId|12;x|3" adds bullet 12; any other key, or a value
                // that is not a number, is skipped.
                string[] array = line2.CfgParms.Replace(" ", "").Split(new char[]
                {
                    ';'
                });
                int j = 0;
                int entryCount = array.Length;
                while(j < entryCount) {
                    string entry = array[j];
                    if(!string.IsNullOrEmpty(entry)) {
                        string[] pair = entry.Split(new char[]
                        {
                            '|'
                        });
                        if(pair.Length == 2 && pair[0] == "bulletId") {
                            int result = 0;
                            if(int.TryParse(pair[1], out result)) {
                                addSmrBulletRes(result);
                            }
                        }
                    }
                    j++;
                }
            }
        }
        // Buff slots are taken from every buff in the config, not only this hero's.
        foreach(TDBuffInfo current2 in ConfigManager.GetConfig<ConfigBuff>().m_dataArr) {
            if(!ExtendFuncHelper.IsNullOrEmpty(current2.OPEffectSlot)) {
                slotNames.Add(current2.OPEffectSlot.ToLower());
            }
        }
        slotNames.Add("Bip_Head".ToLower());
        slotNames.Add("Bip_Hips".ToLower());
        bool foundBodySmr = false;
        ExtendFuncHelper.VisitChild(this.transform, delegate (GameObject child)
        {
            // Children on the waist, head and chest layers keep their layer; all others move to
            // this.layer.
            if(child.layer != Constant.WaistLayer 
                && child.layer != Constant.HeadLayer
                && child.layer != Constant.ChestLayer) {
                child.layer = this.layer;
            }
            string name = child.name.ToLower();
            // Children are cached when they are named in slotNames or named slot_sign or
            // bip_chest, or when their name starts with effect_ or slot_. A later child with the
            // same name replaces the earlier entry.
            if(slotNames.Contains(name) || name.Equals("slot_sign") 
                || name.StartsWith("effect_") || name.StartsWith("slot_") 
                || name.Equals("bip_chest")) {
                if(!this.m_slotCache.ContainsKey(name)) {
                    this.m_slotCache.Add(name, child.transform);
                } else {
                    this.m_slotCache[name] = child.transform;
                }
            }
            bool isBody = name.StartsWith("skin_body");
            foundBodySmr = (foundBodySmr || isBody);
            // Keeps the first skinned mesh met plus every skin_body mesh.
            if(this.m_smr.Count == 0 || isBody) {
                SkinnedMeshRenderer component = child.GetComponent<SkinnedMeshRenderer>();
                if(component != null) {
                    this.SetSkinnedMesh(component);
                }
            }
            this.SetGOVisitChild(child);
        }, true);
        // When a skin_body mesh exists, every other mesh is removed. After each removal, j and
        // count step back so the element that shifted into slot j is checked too.
        if(foundBodySmr) {
            int count = this.m_smr.Count;
            int j = 0;
            while(j < count) {
                if(!this.m_smr[j].name.ToLower().StartsWith("skin_body")) {
                    this.m_smr.RemoveAt(j);
                    j--;
                    count--;
                    if(count <= 0) {
                        break;
                    }
                }
                j++;
            }
        }
    }

    protected virtual void SetGOVisitChild(GameObject go)
    {
        // A repeated instance id overwrites the stored entry and logs a warning.
        if(!this.m_allChildGameObjs.ContainsKey(go.GetInstanceID())) {
            this.m_allChildGameObjs.Add(go.GetInstanceID(), go);
            return;
        }
        this.m_allChildGameObjs[go.GetInstanceID()] = go;
        Logger.Warning("重复添加子节点", null);
    }

    protected void SetSkinnedMesh(SkinnedMeshRenderer smr)
    {
        if(smr != null && !this.m_smr.Contains(smr)) {
            this.m_smr.Add(smr);
        }
        // The outline colour comes from the last added mesh whose material has _OutlineColor.
        if(smr != null && smr.material != null && smr.material.HasProperty("_OutlineColor")) {
            this.m_orginOutLineColor = smr.material.GetVector("_OutlineColor");
        }
    }

    private bool CalcMoveDir(Vector3 newPos, Vector3 oldPos)
    {
        Vector2 oldFlat = new Vector2(oldPos.x, oldPos.z);
        Vector2 newFlat = new Vector2(newPos.x, newPos.z);
        Vector2 step = newFlat - oldFlat;
        Vector3 forward = this.transform.forward;
        Vector3 right = this.transform.right;
        int forwardBack = 0;
        // Dot products of the XZ step with the old facing, using a 0.01 dead zone. Example:
        // forward (0,0,1) and a step of x 0.005, z 0.5 give forward 1 and sideways 0, so it
        // returns true.
        float forwardDot = forward.x * step.x + forward.z * step.y;
        if(forwardDot > 0.01f) {
            forwardBack = 1;
        } else if(forwardDot < -0.01f) {
            forwardBack = -1;
        }
        int leftRight = 0;
        float rightDot = right.x * step.x + right.z * step.y;
        if(rightDot > 0.01f) {
            leftRight = 1;
        } else if(rightDot < -0.01f) {
            leftRight = -1;
        }
        this.m_dirForwardBack = forwardBack;
        this.m_dirLeftRight = leftRight;
        return forwardBack != 0 || leftRight != 0;
    }

    private void UpdateDir()
    {
        // Runs only while the eased pair differs from the targets. The animator receives the
        // target directions, and the eased pair advances by RATE_LERP * deltaTime toward them.
        if(this.m_tmpForwardBack != this.m_dirForwardBack || this.m_tmpLeftRight != this.m_dirLeftRight) {
            float t = SConstValue.RATE_LERP * Time.deltaTime;
            float forwardBack = Mathf.Lerp(this.m_tmpForwardBack, this.m_dirForwardBack, t);
            float leftRight = Mathf.Lerp(this.m_tmpLeftRight, this.m_dirLeftRight, t);
            this.m_aniCtrl.SetFloat("dirForwardBack", this.m_dirForwardBack);
            this.m_aniCtrl.SetFloat("dirLeftRight", this.m_dirLeftRight);
            this.m_tmpForwardBack = forwardBack;
            this.m_tmpLeftRight = leftRight;
        }
    }

    public virtual void Jump()
    {
        this.m_aniCtrl.Play("jumpStart", -1, 0f);
        // m_lastIsJump suppresses turn animations in UpdateHorizAngle until JumpFinished clears
        // it.
        this.m_lastIsJump = true;
        this.m_aniCtrl.SetFloat("horizAngle", 0.5f);
        this.m_lastHorizAngle = this.transform.eulerAngles.y;
    }

    public virtual void JumpAtTopPoint()
    {
        // Heroes with HasWing skip the jumpEnd clip at the top of the jump.
        if(!this.m_hero.heroCfg.HasWing) {
            this.m_aniCtrl.Play("jumpEnd", -1, 0f);
        }
    }

    public virtual void JumpFinished()
    {
        // The landing clip plays only if the hero's status still says it is jumping; winged heroes
        // also have fly cleared.
        if(this.m_hero.status.jump) {
            this.m_aniCtrl.Play("jumpHuanchong", -1, 0f);
        }
        if(this.m_hero.heroCfg.HasWing) {
            this.m_aniCtrl.SetBool("fly", false);
        }
        this.m_lastIsJump = false;
    }

    public virtual void Die()
    {
        this.ResetHorizAngle();
    }

    public Transform transform
    {
        get
        {
            return this.m_transform;
        }
    }

    public Transform sceneCameraTarget
    {
        get
        {
            return this.m_sceneCameraTarget;
        }
    }

    public ActionCtrlAni aniCtrl
    {
        get
        {
            return this.m_aniCtrl;
        }
    }

    /// <summary>
    /// Every non-hit-zone child is moved to this layer in HandleGOChild.
    /// </summary>
    public int layer
    {
        get
        {
            return Constant.PlayerLayer;
        }
    }

    public bool isLoaded
    {
        get
        {
            return this.m_go != null;
        }
    }

    public bool isVisible
    {
        get
        {
            // Uses only the first mesh's renderer visibility, and is false before any mesh is
            // collected.
            return this.m_smr.Count != 0 && this.m_smr[0].isVisible;
        }
    }

    public bool Visible
    {
        get
        {
            return this.m_smr.Count != 0 && this.m_smr[0].enabled;
        }
        set
        {
            // Toggles only the first renderer; with no mesh collected, setting does nothing.
            if(this.m_smr.Count != 0) {
                this.m_smr[0].enabled = value;
            }
        }
    }

    public HeroBase hero
    {
        get
        {
            return this.m_hero;
        }
    }
}
