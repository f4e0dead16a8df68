/*
 * Drives the third-person model of another player's hero. It picks a render layer from the hero's
 * camp, gathers colliders and materials while the model's GameObject is walked, and swaps shaders
 * and outline colours to show banding styles. Update smooths movement direction and pitch into
 * animator parameters, lowers a dead body to the ground, and refreshes friendly health outlines.
 * Every fifth frame it also rescales outline width by distance to the main hero. Position and
 * rotation go through tweener components added in SetGO, with set-now fallbacks when those are
 * absent. The flags m_lastIsMove and m_lastIsJump are shared by the movement, jump, death and turn
 * code, so turn animations play only while the hero is neither moving nor jumping.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroModelUnitOtherTV : HeroModelUnitOther
{
    /// <summary>
    /// Current banding visibility and style. Styles 1 and 4 use the X-ray shader, 2 the friendly
    /// HP-tip shader, 3 a one-sided transparent shader, and any other value the plain banding
    /// shader.
    /// </summary>
    protected bool m_bIsShowBanding;
    protected int m_showBandStyle;
    /// <summary>
    /// Banding state saved when ShowBanding leaves a style other than 4, so ShowSkillerBanding can
    /// return to it after the temporary style 4.
    /// </summary>
    protected bool m_bIsShowBandingLast;
    protected int m_showBandStyleLast;
    /// <summary>
    /// Layer chosen by GetLayerByCamp; the layer property also returns it.
    /// </summary>
    protected int m_goLayer;

    /// <summary>
    /// Colliders switched together by EnableCollider. They come from the model's children in
    /// SetGOVisitChild and from AddCollider; enemy "selfhit" colliders are left out, so they stay
    /// disabled.
    /// </summary>
    private List<Collider> m_colliderList;
    /// <summary>
    /// Per-renderer material instances collected while visiting children, then written by
    /// SetXRayColor and SetMatAlpha.
    /// </summary>
    private List<Material> m_matList = new List<Material>();
    /// <summary>
    /// Smoothed and target movement-direction values, each -1, 0 or 1 as targets.
    /// PlayMoveOrStandAni sets the targets and UpdatePos eases toward them.
    /// </summary>
    private float m_curForwardBack;
    private float m_curForwardLeft;
    private float m_targetForwardBack;
    private float m_targetForwardLeft;
    /// <summary>
    /// True while the hero moves. It starts true and Die sets it true, so UpdateHorizAngle plays no
    /// turn animation until PlayMoveAni reports a stop.
    /// </summary>
    protected bool m_lastIsMove = true;

    /// <summary>
    /// Outline colours chosen by UpdateHpBanding from the health fraction: index 0 at exactly zero,
    /// 1 below half, 2 below full, 3 at full.
    /// </summary>
    protected Vector4[] m_outLineColorArr = 
    {
        new Vector4(0.87f, 0.66f, 0.55f,0.5f),      //没血了
        new Vector4(0.91f, 0.56f, 0.21f,0.5f),      //血低于50%
        new Vector4(0.83f, 0.6f, 0.2f,0.5f),        //满血以下
        new Vector4(0.55f, 0.81f, 0.52f,0.5f),      //满血
    };

    /// <summary>
    /// Yaw taken as the turn baseline; UpdateHorizAngle measures how far the body has turned from
    /// it.
    /// </summary>
    protected float m_lastHorizAngle;
    protected string m_turnRightAni = "turnRight";
    protected string m_turnLeftAni = "turnLeft";

    protected bool m_lastIsJump;
    /// <summary>
    /// Smoothed and target pitch in degrees; UpdatePitch eases the first toward the second.
    /// </summary>
    private float m_curPitchAngle;
    private float m_targetPitchAngle;
    private float m_OutlineWidth = 0.015f;
    /// <summary>
    /// Frame counter for OnOutLineUpdate. It counts up to 5, the width is recalculated at 5, and
    /// then it resets to 1.
    /// </summary>
    private int m_UpdateOutlineWidth = 1;
    /// <summary>
    /// realtimeSinceStartup of the last hit animation played, used by Behit to throttle it.
    /// </summary>
    protected float m_LastHitTime;
    /// <summary>
    /// Ground point found at death; UpdateDiePos lowers the body toward it.
    /// </summary>
    protected Vector3 dieGroundPos;
    protected HeadCrossWallEnemy m_headCrossWallEnemy;
    protected HeadKiller m_headKiller;
    protected HeadChat m_headChat;

    /// <summary>
    /// Outline colour last applied by OnHeroOutColorChange. ShowBanding compares it with the
    /// original colour to decide whether outlines need restoring.
    /// </summary>
    protected Vector4 m_outLineColor;

    /// <summary>
    /// Sets the layer, status and collider list before InitCtrl. The list created here is later
    /// filled by SetGOVisitChild and AddCollider.
    /// </summary>
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        m_goLayer = GetLayerByCamp();
        m_status = new HeroStatusOther();
        m_colliderList = new List<Collider>();
        InitCtrl();
    }

    protected override void InitCtrl()
    {
        m_heroCtrl = new HeroModelUnitCtrlOther();
        m_heroCtrl.Init(hero, this);
    }

    /// <summary>
    /// Adds or removes the ChangeBanding listener for "hero_change" together with the base
    /// listeners, so banding is re-evaluated whenever that event fires.
    /// </summary>
    protected override void AddOrRemoveEventListeners(bool val)
    {
        base.AddOrRemoveEventListeners(val);
        GameDispatcher.AddOrRemoveEventListener<HeroBase>("hero_change",ChangeBanding,val);
    }

    /// <summary>
    /// Friendly heroes get style 2 banding only when the main hero's config id is in the
    /// skin-banding list. Otherwise banding is hidden with style -1.
    /// </summary>
    private void ChangeBanding(HeroBase heroBase)
    {
        int[] skinBandingRaceArr = SGameSetting.skinBandingRaceArr;
        bool bIsSkinBanding = Util.ArrayContain(skinBandingRaceArr, BattleDataCenter.singleton.heroMainCfgID);
        if (bIsSkinBanding && !hero.isEnemy)
        {
            ShowBanding(true, 2);
        }
        else
        {
            ShowBanding(false, -1);
        }
    }

    /// <summary>
    /// Re-enables the tracked colliders and destroys any head UI that was created on demand, then
    /// runs the base release.
    /// </summary>
    public override void Release()
    {
        EnableCollider(true);
        if (m_headCrossWallEnemy != null)
        {
            m_headCrossWallEnemy.Destory();
        }
        if (m_headChat != null)
        {
            m_headChat.Destory();
        }
        if (m_headKiller != null)
        {
            m_headKiller.Destory();
        }
        base.Release();
    }

    /// <summary>
    /// Runs once the model GameObject is assigned. After the base setup it applies banding and adds
    /// the tweeners. It also reapplies state requested before the object existed, such as the
    /// quantum shield flag.
    /// </summary>
    protected override void SetGO(GameObject go)
    {
        base.SetGO(go);
        ChangeBanding(hero);

        m_posTweener = ExtendFuncHelper.AddMissingComponent<PosTweener>(go);
        m_posTweener.AddOnFinished(OnTweenPosFinished);
        // Each rotation tween step calls UpdateHorizAngle, so turn animations follow the tweened
        // yaw.
        m_rotTweener = ExtendFuncHelper.AddMissingComponent<global::졶.RotTweener>(go);
        m_rotTweener.AddOnUpdate(UpdateHorizAngle);
        AutoAim.AddAutoTargetObject(this);
        // Dispatches the tween-finished event right away, before any tween has run.
        OnTweenPosFinished();
        m_outLineColor = m_orginOutLineColor;
        // Takes the current yaw as the turn baseline, so the first rotation is measured from here.
        m_lastHorizAngle = transform.eulerAngles.y;
        if (m_isShowQuantumShieldCollider)
            ShowQuantumShieldCollider(m_isShowQuantumShieldCollider);

        UpdateCamp();
        // Snaps pitch to its stored target without easing.
        SetPitchNow(m_targetPitchAngle);
    }

    /// <summary>
    /// Called for each child GameObject. Solid colliders are tracked, colliders with a
    /// CoincideTrigger become triggers on the coincide layer, and each renderer's material is
    /// collected.
    /// </summary>
    protected override void SetGOVisitChild(GameObject go)
    {
        base.SetGOVisitChild(go);
        //碰撞检测 碰撞盒存在并且不是阳光触发信息
        Collider collider = go.GetComponent<Collider>();
        CoincideTrigger coincide = go.GetComponent<CoincideTrigger>();
        if (collider != null && coincide == null)
        {
            collider.isTrigger = false;
            //敌人被攻击key
            if (collider.name == "selfhit" && hero.isEnemy)
            {
                // Disabled and never added to m_colliderList, so EnableCollider(true) does not
                // turn it back on.
                collider.enabled = false;
            }
            else
            {
                m_colliderList.Add(collider);
            }
        }
        else if (coincide != null)
        {
            collider.isTrigger = true;
            go.layer = SGameSetting.LAYER_VALUE_COINCIDE_TRIGGER;
        }
        Renderer render = go.GetComponent<Renderer>();
        if (render)
        {
            render.useLightProbes = false;
            GameObjectHelper.RefreshMaterial(render.transform);
            // Reading render.material gives this renderer its own material instance, so later
            // colour and alpha writes touch only this model.
            m_matList.Add(render.material);
        }
    }

    private void OnTweenPosFinished()
    {
        hero.Dispatch("event_tween_pos_finished");
    }

    /// <summary>
    /// Null entries, including destroyed Unity objects, are skipped.
    /// </summary>
    public void EnableCollider(bool value)
    {
        foreach (var collider in m_colliderList)
        {
            if (collider != null)
            {
                collider.enabled = value;
            }
        }
    }

    public override void AddCollider(Collider col)
    {
        m_colliderList.Add(col);
    }

    bool m_isShowQuantumShieldCollider;
    Collider m_shieldCollider;
    public void ShowQuantumShieldCollider(bool show)
    {
        // The request is stored before the transform check, so SetGO can reapply it if the model
        // does not exist yet.
        m_isShowQuantumShieldCollider = show;
        if (transform == null)
            return;

        if (show)
        {
            // The shield child and its sphere collider are created on first use and reused
            // afterwards. The child sits at half the model height on the main-player-enemy layer.
            Transform shield = transform.FindChild("quantumShield");
            if (shield == null)
            {
                shield = new GameObject("quantumShield").transform;
                shield.SetParent(this.transform);
                shield.localPosition = new Vector3(0, height / 2, 0);
                shield.gameObject.layer = SGameSetting.LAYER_VALUE_MAIN_PLAYER_ENEMY;
            }

            if (m_shieldCollider == null)
            {
                m_shieldCollider = ExtendFuncHelper.AddMissingComponent<SphereCollider>(shield.gameObject) as Collider;
                (m_shieldCollider as SphereCollider).radius = 1.2f;
            }

            // The shield is added to the collider list only once, as DelCollider removes only one
            // entry per call.
            if (!m_colliderList.Contains(m_shieldCollider))
                AddCollider(m_shieldCollider);
            m_shieldCollider.enabled = true;
        }
        else
        {
            // Hiding removes the shield from the tracked list and disables it, so a later
            // EnableCollider(true) leaves it off.
            DelCollider(m_shieldCollider);
            if (m_shieldCollider != null)
            {
                m_shieldCollider.enabled = false;
            }
        }
    }

    /// <summary>
    /// Only heroes in the enemy camp get this UI. It is created lazily 0.15 above the model height
    /// and then only toggled.
    /// </summary>
    public void ShowHeadCrossWallEnemyUI(bool value)
    {
        if (hero.heroData.camp != BattleDataCenter.singleton.enemyCamp)
        {
            return;
        }
        if (m_headCrossWallEnemy == null)
        {
            m_headCrossWallEnemy = HeadCrossWallEnemy.CreateCossWallUI(transform, new Vector3(0f, height + 0.15f, 0f));
            m_headCrossWallEnemy.SetHeroData(hero);
        }
        m_headCrossWallEnemy.Visible = value;
    }

    /// <summary>
    /// Same rule as ShowHeadCrossWallEnemyUI, but the widget is attached to the "slot_sign" slot.
    /// </summary>
    public void ShowHeadCrossWallEnemyKillerUI(bool value)
    {
        if (hero.heroData.camp != BattleDataCenter.singleton.enemyCamp)
        {
            return;
        }
        if (m_headKiller == null)
        {
            m_headKiller = HeadKiller.CreateCossWallUI(GetSlot("slot_sign"), new Vector3(0f, 0, 0f));
            m_headKiller.SetHeroData(hero);
        }
        m_headKiller.Visible = value;
    }

    /// <summary>
    /// Shows a quick-chat icon for the configured duration. Missing lines and durations of zero or
    /// less are ignored, and the widget is created once on the sign slot and then reused.
    /// </summary>
    public void ShowHeadChatUI(int configId)
    {
        ConfigQuickInputLine quickInputInfo = ConfigManager.GetConfig<ConfigQuickInput>().GetLine(configId);
        if (quickInputInfo != null && quickInputInfo.Duration > 0)
        {
            if (m_headChat == null)
            {
                m_headChat = HeadChat.CreateCossWallUI(GetSlot("slot_sign"), new Vector3(0f, 0.35f, 0f));
                m_headChat.SetHeroData(hero);
            }
            m_headChat.Show(quickInputInfo.Icon, quickInputInfo.Duration);
        }
    }

    /// <summary>
    /// List.Remove drops only the first match and does nothing for a collider not in the list.
    /// </summary>
    public void DelCollider(Collider col)
    {
        m_colliderList.Remove(col);
    }

    /// <summary>
    /// Style 4 is a temporary overlay. Example: from (true, 2), ShowSkillerBanding(true) saves
    /// (true, 2) and shows style 4; ShowSkillerBanding(false) then calls ShowBanding(true, 2).
    /// </summary>
    public void ShowSkillerBanding(bool isShow)
    {
        if (isShow)
        {
            ShowBanding(isShow, 4);
        }
        else
        {
            ShowBanding(m_bIsShowBandingLast, m_showBandStyleLast);
        }
    }

    /// <summary>
    /// Applies a banding style by swapping the shader on each skinned mesh, defaulting to m_smr. It
    /// does nothing when there are no meshes or when the requested state equals the current one.
    /// </summary>
    public virtual void ShowBanding(bool isShow, int type, List<SkinnedMeshRenderer> smr = null)
    {
        //开镜黑龙显示banding做掉
        if (!isShow && HeroMain.singleton != null && hero.isEnemy)
        {
            // An enemy's banding is kept instead of hidden while the main hero has buff 10053 or
            // its IRSearchEnemySkill_Hanzocs action is swinging.
            if (HeroMain.singleton.HasBuff(10053))
            {
                return;
            }
            else
            {
                IRSearchEnemySkill_Hanzocs skillClimb = HeroMain.singleton.skillMgr.GetSkill<IRSearchEnemySkill_Hanzocs>();
                if (skillClimb != null && skillClimb.action.status == EActionStatus.Swinging)
                {
                    return;
                }
            }
        }

        if (smr == null)
            smr = m_smr;
        if (smr != null && smr.Count != 0)
        {
            if (m_bIsShowBanding == isShow && type == m_showBandStyle)
            {
                return;
            }
            // The previous state is saved only when leaving a style other than 4, so repeated
            // style-4 calls never overwrite the state ShowSkillerBanding restores.
            if (m_showBandStyle != 4)
            {
                m_bIsShowBandingLast = m_bIsShowBanding;
                m_showBandStyleLast = m_showBandStyle;
            }
            m_bIsShowBanding = isShow;
            m_showBandStyle = type;

            // Style 1 takes this branch even when isShow is false, so hiding with style 1 still
            // applies the X-ray shader.
            if (isShow || m_showBandStyle == 1)
            {
                string shader_path = "";
                if (m_showBandStyle == 1 || m_showBandStyle == 4)
                {
                    shader_path = "FPS/Texture_Banding_XRay";
                }
                else if (m_showBandStyle == 2)
                {
                    shader_path = "FPS/Texture_Color_FriendHpTip_Alpha";
                }
                else if (m_showBandStyle == 3)
                {
                    shader_path = "FPS/Transparent_AlphaSet_OneSide";
                }
                else
                {
                    shader_path = "FPS/Texture_Banding";
                }
                Shader shader = ResourceManager.LoadShader(shader_path);
                if (shader)
                {
                    for (int i = 0; i < smr.Count; i++)
                    {
                        if (smr[i] != null)
                        {
                            ExtendFuncHelper.ReplaceShader<SkinnedMeshRenderer>(smr[i].gameObject, "", null, shader, smr[i].useLightProbes, true, false);
                            // The HP outline is refreshed for each mesh after its shader swap;
                            // only style 2 changes its colour there.
                            UpdateHpBanding(smr[i]);
                        }
                    }
                }
            }
            else
            {
                // When an original shader is stored, hiding restores it and resets outlines only
                // if the last applied colour differs from the original, then stops.
                if (m_orginShader != null)
                {
                    //还原shader
                    bool restoreOutLine = m_outLineColor != m_orginOutLineColor;
                    for (int i = 0; i < smr.Count; i++)
                    {
                        if (smr[i] != null)
                        {
                            ExtendFuncHelper.ReplaceShader<SkinnedMeshRenderer>(smr[i].gameObject, "", null, m_orginShader, smr[i].useLightProbes, true, false);
                            if (restoreOutLine)
                            {
                                OnHeroOutColorChange(smr[i].gameObject, m_orginOutLineColor);
                            }
                        }
                    }
                    return;
                }
                // Without a stored original shader, a living enemy keeps the banding shader with a
                // red outline. Everyone else gets the plain texture shader with the original
                // outline.
                string shader_path = hero.isEnemy && hero.heroData.alive ? "FPS/Texture_Banding" : "FPS/Texture";
                Shader shader = ResourceManager.LoadShader(shader_path);
                if (shader)
                {
                    for (int i = 0; i < smr.Count; i++)
                    {
                        if (smr[i] != null)
                        {
                            ExtendFuncHelper.ReplaceShader<SkinnedMeshRenderer>(smr[i].gameObject, "", null, shader, smr[i].useLightProbes, true, false);
                            if (hero.isEnemy)
                            {
                                OnHeroOutColorChange(smr[i].gameObject, Color.red);
                            }
                            else
                            {
                                OnHeroOutColorChange(smr[i].gameObject, m_orginOutLineColor);
                            }
                        }
                    }
                }
            }
            return;
        }
    }

    /// <summary>
    /// With no mesh given it recurses over each non-null entry of m_smr. For a friendly hero with
    /// an active head HP bar in style 2, it colours the mesh and the current weapon by health.
    /// Whenever banding is off, the weapon outline returns to the original colour.
    /// </summary>
    public void UpdateHpBanding(SkinnedMeshRenderer smr = null)
    {
        if (smr == null)
        {
            for (int iSmr = 0; iSmr < m_smr.Count; iSmr++)
            {
                if(m_smr[iSmr] != null)
                UpdateHpBanding(m_smr[iSmr]);
            }
            return;
        }
        if (!hero.isEnemy && headHp != null && headHp.gameObject != null && headHp.gameObject.activeSelf && m_showBandStyle == 2 && smr != null)
        {
            // Example: CurLife 30 and MaxLife 100 give 0.3, which is non-zero and below 0.5, so
            // index 1 is used; 100 of 100 gives 1 and index 3.
            float percent = (float)hero.heroData.CurLife / hero.heroData.MaxLife;
            Vector4 outColor;
            if (percent == 0)
            {
                outColor = m_outLineColorArr[0];
            }
            else if (percent < 0.5)
            {
                outColor = m_outLineColorArr[1];
            }
            else if (percent < 1)
            {
                outColor = m_outLineColorArr[2];
            }
            else
            {
                outColor = m_outLineColorArr[3];
            }
            //修改描边颜色
            OnHeroOutColorChange(smr.gameObject, outColor);
            //设置武器描边
            if (hero.weaponMgr != null && hero.weaponMgr.curWeapon != null && hero.weaponMgr.curWeapon.modelUnitMgr != null)
            {
                hero.weaponMgr.curWeapon.modelUnitMgr.OnHeroOutColorChange(outColor);
            }
        }
        if (!m_bIsShowBanding)
        {
            //设置武器描边
            if (hero.weaponMgr != null && hero.weaponMgr.curWeapon != null && hero.weaponMgr.curWeapon.modelUnitMgr != null)
            {
                hero.weaponMgr.curWeapon.modelUnitMgr.OnHeroOutColorChange(m_orginOutLineColor);
            }
        }
    }

    private void OnHeroOutColorChange(GameObject go,Vector4 color)
    {
        // The colour is kept per unit, not per object, so each object's materials are checked
        // instead: only those that already hold the colour are left unchanged.
        m_outLineColor = color;
        Renderer[] renderList = go.GetComponentsInChildren<Renderer>(true);
        for (int i = 0, len = renderList.Length; i < len; ++i)
        {
            Renderer render = renderList[i];
            foreach (var mat in render.materials)
            {
                if (mat.HasProperty("_OutlineColor") && mat.GetVector("_OutlineColor") != m_outLineColor) //设置过的就不设置了
                {
                    mat.SetVector("_OutlineColor", m_outLineColor);
                }
            }
        }
    }

    /// <summary>
    /// Scales outline width with distance from the main hero: 0.015 up to 10 units, then 0.001 more
    /// per extra unit, so 110 units gives 0.115. Beyond 995 units the value exceeds 1, the update
    /// is skipped, and widths stay as they were.
    /// </summary>
    private void OnOutLineUpdate()
    {
        if (HeroMain.singleton != null && m_smr != null)
        {
            float dvalue = Mathf.Max(0.015f, 0.015f + (Vector3.Distance(HeroMain.singleton.position, hero.position) - 10 ) / 1000);
            if (dvalue > 1)
            {
                return;
            }
            // For the model matching HeroMainPharah.M_HeroID, where the model config id equals the
            // hero config's model, the width is written negated.
            if (m_hero.heroModelCfg.ID == m_hero.heroCfg.Model && m_hero.heroModelCfg.ID == HeroMainPharah.M_HeroID)
            {
                dvalue = -dvalue;
            }
            for (int iSmr = 0; iSmr < m_smr.Count; iSmr++)
            {
                if (m_smr[iSmr] != null)
                {
                    Renderer[] rendArr = m_smr[iSmr].GetComponentsInChildren<Renderer>(true);
                    for (int i = 0, len = rendArr.Length; i < len; ++i)
                    {
                        Renderer rend = rendArr[i];
                        foreach (var item in rend.materials)
                        {
                            if (item.HasProperty("_OutlineWidth"))
                            {
                                item.SetFloat("_OutlineWidth", dvalue);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops once released or without a GameObject. Otherwise it eases direction and pitch, lowers
    /// a dead body, and refreshes HP outlines when the main hero is a benevolent player and this
    /// hero is friendly.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if(m_released || gameObject == null)
        {
            return;
        }
        UpdatePos();
        UpdatePitch();
        if(!hero.heroData.alive)
        {
            UpdateDiePos();
        }
        if (HeroMain.singleton != null && HeroMain.singleton.heroData.IsBenevolentPlayer && !hero.isEnemy)
        {
            UpdateHpBanding();
        }
        //不是每一帧更新
        if (m_UpdateOutlineWidth % 5 == 0)
        {
            OnOutLineUpdate();
            // Resetting to 1 keeps the cycle at five calls: values 1 to 4 only increment, and 5
            // runs the update.
            m_UpdateOutlineWidth = 1;
        }
        else
        {
            m_UpdateOutlineWidth++;
        }
    }

    protected virtual void UpdateDiePos()
    {
        // Lowers the body 0.1 per frame and clamps it at the ground point. Example: from y 0.25 to
        // ground 0 it goes 0.15, then 0.05, then 0.
        if(hero.position.y > dieGroundPos.y)
        {
            Vector3 pos = hero.position;
            pos.y -= 0.1f;

            if(pos.y < dieGroundPos.y)
            {
                pos.y = dieGroundPos.y;
            }
            SetPosNow(pos);
        }
    }

    /// <summary>
    /// Writes the colour into every collected material instance; SetMatAlpha does the same for
    /// _Alpha.
    /// </summary>
    public override void SetXRayColor(Color32 color)
    {
        if (m_matList != null)
        {
            for (int i = 0, len = m_matList.Count; i < len; i++)
            {
                m_matList[i].SetColor("_Color", color);
            }
        }
    }

    public override void SetMatAlpha(float alpha)
    {
        if (m_matList != null)
        {
            for (int i = 0, len = m_matList.Count; i < len; i++)
            {
                m_matList[i].SetFloat("_Alpha", alpha);
            }
        }
    }

    /// <summary>
    /// Re-applies camp-dependent state. It recomputes the layer, rebuilds the dying head UI,
    /// rebinds the HP bar, and drops the cross-wall UI, clearing its flag so it can be added again.
    /// Last, it hides banding with style 0.
    /// </summary>
    public void UpdateCamp()
    {
        m_goLayer = GetLayerByCamp();
        SetLayer(m_goLayer);
        if (m_headCrossWallDying != null)
        {
            m_headCrossWallDying.Destory();
            m_headCrossWallDying = null;
        }
        AddHeadCrossWallDyingUI();

        if(headHp != null)
        {
            headHp.SetHeroData(m_hero);
            headHp.Show(true);
        }
        if (m_headCrossWall != null)
        {
            m_headCrossWall.Destory();
            m_headCrossWall = null;
        }
        isAddheadCrossWallUI = false;
        ShowBanding(false, 0);
        
    }

    public void SetLayer(int newLayer)
    {
        if (transform == null) return;
        SetGoLayer(newLayer);
    }

    void UpdatePos()
    {
        // Stops once both values are within 0.0001 of their targets. Otherwise each moves a
        // fraction RATE_LERP × deltaTime of the remaining gap per frame.
        if (Mathf.Abs(m_curForwardBack - m_targetForwardBack) < 0.0001f && Mathf.Abs(m_curForwardLeft - m_targetForwardLeft) < 0.0001f)
        {
            return;
        }
        float lerpT = SConstValue.RATE_LERP * Time.deltaTime;
        float tempForwardBack, tempForwardLeft;
        tempForwardBack = Mathf.Lerp(m_curForwardBack, m_targetForwardBack, lerpT);
        tempForwardLeft = Mathf.Lerp(m_curForwardLeft, m_targetForwardLeft, lerpT);
        aniCtrl.SetFloat("dirForwardBack", m_targetForwardBack);
        aniCtrl.SetFloat("dirLeftRight", m_targetForwardLeft);
        m_curForwardBack = tempForwardBack;
        m_curForwardLeft = tempForwardLeft;
    }

    /// <summary>
    /// Eases pitch toward the target and maps it into the animator's 0..1 range: -90 gives 0, 0
    /// gives 0.5 and 45 gives 0.75. The scene camera target gets the same pitch as a local X
    /// rotation.
    /// </summary>
    void UpdatePitch()
    {
        if (Mathf.Abs(m_targetPitchAngle - m_curPitchAngle) < 0.00001)
            return;

        float angle = Mathf.Lerp(m_curPitchAngle, m_targetPitchAngle, SConstValue.RATE_LERP * Time.deltaTime);
        float aniNum = (angle + 90) / 180;
        aniCtrl.SetFloat("pitchAngle", aniNum);
        if(sceneCameraTarget != null)
        {
            sceneCameraTarget.localEulerAngles = new Vector3(angle, 0f, 0f);
        }
        m_curPitchAngle = angle;
    }

    /// <summary>
    /// Resets the camera target's local transform before passing it to the current camera mode as
    /// its anchor point.
    /// </summary>
    public override void AttachSceneCamera()
    {
        base.AttachSceneCamera();
        ExtendFuncHelper.ResetLocal(sceneCameraTarget);
        CameraManager.singleton.cameraCtrl.curMode.SetPCamPoint(sceneCameraTarget);
    }

    /// <summary>
    /// Takes the first-person view's target pitch, so the pitch carries over when the view
    /// switches.
    /// </summary>
    public override void SwitchViewOn()
    {
        base.SwitchViewOn();
        if(hero.modelUnitFV != null)
        {
            SetPitchNow(hero.modelUnitFV.TargetPitch);
        }
    }

    public override void SwitchViewOff()
    {
        base.SwitchViewOff();
    }

    /// <summary>
    /// Without a position tweener the move is instant and the finished event is dispatched at once,
    /// so listeners receive it either way.
    /// </summary>
    public override void TweenPos(float time, Vector3 pos)
    {
        if (m_posTweener != null)
        {
            m_posTweener.enabled = true;
            m_posTweener.TweenPos(time, pos);
        }
        else
        {
            SetPosNow(pos);
            OnTweenPosFinished();
        }
    }

    /// <summary>
    /// Without a rotation tweener the yaw is set instantly and the turn check is called directly,
    /// since no tween update callback will run it.
    /// </summary>
    public override void TweenRot(float time, float angleY)
    {
        if (m_rotTweener != null)
        {
            m_rotTweener.enabled = true;
            m_rotTweener.TweenRot(time, angleY);
        }
        else
        {
            SetRotNow(angleY);
            UpdateHorizAngle();
        }
    }

    /// <summary>
    /// Only the position tween is stopped; a running rotation tween continues.
    /// </summary>
    public override void StopTween()
    {
        if (m_posTweener != null)
        {
            m_posTweener.enabled = false;
        }
    }

    /// <summary>
    /// Disables the tweener first, so a running tween cannot overwrite the new position; SetRotNow
    /// does the same for rotation.
    /// </summary>
    public override void SetPosNow(Vector3 pos)
    {
        if (m_posTweener != null)
        {
            m_posTweener.enabled = false;
        }

        base.SetPosNow(pos);
    }

    public override void SetRotNow(float rotY)
    {
        if (m_rotTweener != null)
        {
            m_rotTweener.enabled = false;
        }
        base.SetRotNow(rotY);
    }

    /// <summary>
    /// Sets current and target pitch together, so UpdatePitch has nothing left to ease.
    /// </summary>
    public override void SetPitchNow(float pitch)
    {
        m_curPitchAngle = m_targetPitchAngle = pitch;
        if(aniCtrl != null)
        {
            float aniNum = (pitch + 90) / 180;
            aniCtrl.SetFloat("pitchAngle", aniNum);
        }
        if(sceneCameraTarget != null)
        {
            sceneCameraTarget.localEulerAngles = new Vector3(pitch, 0, 0);
        }
    }

    /// <summary>
    /// Only the target changes here; UpdatePitch eases the standardized angle into place over later
    /// frames.
    /// </summary>
    public override void SetPitchAngle(float angle, float time)
    {
        base.SetPitchAngle(angle, time);
        m_targetPitchAngle = GameUtil.StandardizeAngle(ref angle);
    }

    /// <summary>
    /// Plays the double-jump clip from its start in the double-jump state, and the jump start
    /// otherwise. Setting m_lastIsJump blocks turn animations until JumpFinished, and the turn
    /// parameter and yaw baseline are reset.
    /// </summary>
    public override void Jump()
    {
        status.jump = true;
        if (moveState == MoveActionState.DoubleJump)
        {
            status.doubleJump = true;
            aniCtrl.Play("dart_jump2", -1, 0);
        }
        else
        {
            aniCtrl.Play("jumpStart");
        }
        heroCtrl.Jump();
        m_lastIsJump = true;
        aniCtrl.SetFloat("horizAngle", 0.5f);
        m_lastHorizAngle = transform.eulerAngles.y;
    }

    /// <summary>
    /// The landing clip plays only if a jump was flagged; every jump flag and the move state are
    /// cleared afterwards.
    /// </summary>
    public override void JumpFinished()
    {
        if (status.jump)
        {
            aniCtrl.Play("jumpHuanchong");
        }
        if (hero.heroCfg.HasWing)
        {
            aniCtrl.SetBool("fly", false);
        }
        status.jump = false;
        status.doubleJump = false;
        moveState = MoveActionState.None;
        m_lastIsJump = false;
    }

    public override void Fly()
    {
        status.fly = true;
        moveState = MoveActionState.Fly;
        if (hero.heroCfg.HasWing)
        {
            aniCtrl.SetBool("fly", true);
        }
    }

    public override void HitBack()
    {
        aniCtrl.Play("hitBack");
    }

    /// <summary>
    /// Hides the current weapon model for the climb; ClimbFinished shows it again according to the
    /// hero's visibility flag.
    /// </summary>
    public override void Climb()
    {
        status.climb = true;
        moveState = MoveActionState.Climb;
        m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(false);
        aniCtrl.Play("climb", 0.533f, -1, false);
    }

    public override void ClimbFinished()
    {
        status.climb = false;
        m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(hero.m_isVisible);
        aniCtrl.Play("stand", 4);
        // Hero config 1007 also plays "New State", then a sword idle if a "sword" state exists,
        // otherwise a dart idle.
        if (m_hero.heroCfg.ID == 1007)
        {
            aniCtrl.Play("New State", 4);
            if (aniCtrl.HasState("sword"))
            {
                aniCtrl.Play("sword_idle");
            }
            else
            {
                aniCtrl.Play("dart_idle");
            }
        }
    }

    public override void Hook()
    {
        status.hook = true;
        moveState = MoveActionState.Hook;
    }

    public override void HitBackFinished()
    {
        aniCtrl.Play("stand");
    }

    public override void Crouch()
    {
        aniCtrl.Play("crouch");
    }

    public override void Stand()
    {
        aniCtrl.Play("stand");
    }

    /// <summary>
    /// The hit animation is throttled by HitPlayTime: with 0.5, hits at 10.0 and 10.3 seconds play
    /// one animation. The effect is skipped if the main hero attacked or the bullet is
    /// WeaponUnitGunZarya's, and otherwise plays even when the animation was throttled.
    /// </summary>
    public override void Behit(HeroBeHitParam param)
    {
        if (gameObject != null)
        {
            if (Time.realtimeSinceStartup - m_LastHitTime > m_hero.heroCfg.HitPlayTime)
            {
                ConfigBulletLine line = ConfigManager.GetConfig<ConfigBullet>().GetLine(param.bulletId);
                if (line != null && !ExtendFuncHelper.IsNullOrEmpty(line.BeHitAction))
                {
                    aniCtrl.Play(line.BeHitAction, -1, 0);
                }
                else
                {
                    aniCtrl.Play("behit", -1, 0);
                }
                m_LastHitTime = Time.realtimeSinceStartup;
            }
            if(param.attacker.isHeroMain || param.bulletId == WeaponUnitGunZarya.BULLET_ID)
            {
                return;
            }
            Vector3 hitPos = param.hitPos;
            string effectName = SEffectManager.GetPlayerHitEffect(param.bulletId, param.hitInfo.bodyPart, true);
           if(ExtendFuncHelper.IsNullOrEmpty(effectName))
            {
                Logger.Error(string.Format("子弹击中特效配置没配，bullet:{0} bodyPart:{1}", param.bulletId,param.hitInfo.bodyPart));
            }
            SEffectTimeAndScale effect = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(effectName);
            if (effect != null)
            {
                effect.Init(null, hitPos, UnityEngine.Space.World, 0, -1, "");
                effect.Play();
                // 动态改变特效大小
                ConfigMaterialLine lineInfo = ConfigManager.GetConfig<ConfigMaterial>().GetLine(param.hitInfo.bodyPart);
                // The callback rescales the effect by the main hero's distance from it, using the
                // body part's min, max and range, unless the range is 0 or 1.
                effect.SetCallBack((object o) => {
                    if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && lineInfo != null)
                    {
                        float dis = Vector3.Distance(HeroMain.singleton.centerPos, effect.transform.position);
                        if (0 != lineInfo.HitEffectRange && 1 != lineInfo.HitEffectRange)
                        {
                            effect.transform.localScale = SEffectManager.getHitScale(dis, lineInfo.HitEffectMin, lineInfo.HitEffectMax, lineInfo.HitEffectRange);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Wraps the yaw turned since the baseline into -180..180, so a turn from 350 to 10 becomes 20
    /// instead of -340. At 90 degrees or more either way, a turn clip plays and the baseline moves
    /// to the current yaw. Otherwise horizAngle maps the turn linearly, so 20 gives about 0.389.
    /// </summary>
    protected virtual void UpdateHorizAngle()
    {
        if (m_lastIsMove || m_lastIsJump)
        {
            return;
        }
        float curRotY = transform.eulerAngles.y;
        float angle = curRotY - m_lastHorizAngle;
        if (angle > 180)
        {
            angle = angle - 360;
        }
        else if (angle < -180)
        {
            angle = angle + 360;
        }
        if (angle >= 90f)
        {
            aniCtrl.Play(m_turnRightAni);
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.SetFloat("horizAngle", 0.5f);
        }
        else if (angle <= -90f)
        {
            aniCtrl.Play(m_turnLeftAni);
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.SetFloat("horizAngle", 0.5f);
        }
        else
        {
            aniCtrl.SetFloat("horizAngle", 0.5f - angle / 90f * 0.5f);
        }
    }

    /// <summary>
    /// Projects the move onto the XZ plane and dots it with the body's forward and right axes.
    /// moveDir is not normalised, so an axis needs more than 0.1 units of travel to count. A 0.05
    /// step forward yields 0 on both axes and is treated as standing.
    /// </summary>
    public override void PlayMoveOrStandAni(Vector3 targetPos, Vector3 prePos)
    {
        Vector2 preVec2 = new Vector2(prePos.x,prePos.z);
        Vector2 targetVec2 = new Vector2(targetPos.x,targetPos.z);
        Vector2 moveDir = targetVec2 - preVec2;
        Vector3 forward = transform.forward;
        Vector3 right = transform.right;
        int forwardBackDir = 0;
        float dot = forward.x * moveDir.x + forward.z * moveDir.y;
        if (dot > 0.1f)
        {
            forwardBackDir = 1;
        }
        else if (dot < -0.1f)
        {
            forwardBackDir = -1;
        }
        int leftRightDir = 0;
        dot = right.x * moveDir.x + right.z * moveDir.y;
        if (dot > 0.1f)
        {
            leftRightDir = 1;
        }
        else if (dot < -0.1f)
        {
            leftRightDir = -1;
        }

        m_targetForwardBack = forwardBackDir;
        m_targetForwardLeft = leftRightDir;
        bool isMove = !(forwardBackDir == 0 && leftRightDir == 0);
        PlayMoveAni(isMove);
    }

    /// <summary>
    /// When movement starts, the smoothed direction values reset near zero with the sign of each
    /// target before the move flag is set. When it stops, the move flag is cleared first, the yaw
    /// baseline is reset, and every direction value returns to zero.
    /// </summary>
    public override void PlayMoveAni(bool isMove)
    {
        if (isMove)
        {
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.SetFloat("horizAngle", 0.5f); 
            if (m_lastIsMove != isMove)
            {
                if (m_targetForwardBack >= 0)
                {
                    m_curForwardBack = 0;
                }
                else
                {
                    m_curForwardBack = -0.001f;
                }
                aniCtrl.SetFloat("dirForwardBack", m_curForwardBack);
                if (m_targetForwardLeft >= 0)
                {
                    m_curForwardLeft = 0;
                }
                else
                {
                    m_curForwardLeft = -0.001f;
                }
                aniCtrl.SetFloat("dirLeftRight", m_curForwardLeft);
            }
            aniCtrl.SetBool("move", isMove);
        }
        else
        {
            aniCtrl.SetBool("move", isMove);
            if (m_lastIsMove != isMove)
            {
                m_lastHorizAngle = transform.eulerAngles.y;
                UpdateHorizAngle();
                m_targetForwardBack = 0;
                m_targetForwardLeft = 0;
                m_curForwardBack = 0;
                m_curForwardLeft = 0;
                aniCtrl.SetFloat("dirForwardBack", 0);
                aniCtrl.SetFloat("dirLeftRight", 0);
            }
        }
        m_lastIsMove = isMove;
    }

    /// <summary>
    /// Finishes any climb or hook in progress and records the ground point below for UpdateDiePos.
    /// It then disables colliders and the animator, and chooses a death clip from the facing, the
    /// killer's position and whether part 1 was hit. Setting m_lastIsMove true stops turn
    /// animations while dead.
    /// </summary>
    public override void Die(HeroDieParam param)
    {
        if (gameObject == null)
        {
            return;
        }
        if(status.climb)
        {
            ClimbFinished();
        }
        if(status.hook)
        {
            HookFinished();
        }
        Vector3 dieGroundPos = global::졶.SceneManager.GetGround(position);
        this.dieGroundPos = dieGroundPos;
        m_lastIsMove = true;
        m_lastIsJump = false;
        aniCtrl.SetFloat("horizAngle", 0.5f);
        EnableCollider(false);
        aniCtrl.enabled = false;
        status.Reset();
        heroCtrl.Die();
        if (hero.heroCfg.HasWing)
        {
            aniCtrl.SetBool("fly", false);
        }
        bool isHead = param.dieInfo.part == 1;
        bool isBack = false;
        string dieAction = DieFromGroundAni.GetDieAniName(transform.forward, position, param.killerPos, isHead, isBack);
        ShowBanding(false, 0);
        aniCtrl.Play(dieAction);
    }

    public override void Revive()
    {
        // Re-enables colliders and the animator, restores position and rotation from the hero
        // data, then re-evaluates banding and stance.
        EnableCollider(true);
        aniCtrl.enabled = true;
        position = hero.heroData.pos;
        eulerAngles = hero.heroData.eulerAngle;
        m_showBandStyle = 4399; //反向赋给该值方便设置相关隐藏
        // The forced style differs from any value ChangeBanding passes, so ShowBanding's
        // same-state check fails and the shader is always reapplied.
        ChangeBanding(hero);
        if (status.standOrCrouch)
        {
            Stand();
        }
        else
        {
            Crouch();
        }
        active = true;
    }

    protected int GetLayerByCamp()
    {
        // Friendly layer when the hero shares the main hero's camp, enemy layer otherwise.
        if (BattleDataCenter.singleton.heroMainCamp == hero.heroData.camp)
        {
            return SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND;
        }
        else
        {
            return SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY;
        }
    }

    public HeroOther hero
    {
        get
        {
            return m_hero as HeroOther;
        }
    }

    protected HeroModelUnitCtrlOther heroCtrl { get { return m_heroCtrl as HeroModelUnitCtrlOther; } }

    public override int layer
    {
        get
        {
            return m_goLayer;
        }
    }

    public override float TargetPitch
    {
        get
        {
            return m_targetPitchAngle;
        }
    }

    public override bool canESP
    {
        get
        {
            // Styles 1 and 4 use the X-ray shader and 2 the friendly HP-tip shader; style 3 and
            // plain banding do not count.
            return m_bIsShowBanding && (m_showBandStyle == 1 || m_showBandStyle == 2 || m_showBandStyle == 4);
        }
    }
}
