/*
 * Zarya's beam weapon unit. It fires only while PanelZarya.IsLine is set and draws the beam as a
 * WeaponLine loaded on first fire and attached to the gun's fire slot. It keeps two effects: one
 * for the surface material hit and one for a hero hit. Each is reused while its effect name stays
 * the same and replaced when the name changes. GetFireRay prefers an auto-aim ray at the enemy
 * nearest screen centre within a small circle, falling back to the base ray. Weapon range is fixed
 * at 16.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// Zarya左键射击效果
/// </summary>
public class WeaponUnitGunZarya : WeaponUnitGun
{
    /// <summary>
    /// Energy divisor for the beam width; at this energy the width reaches m_Line_Width.
    /// </summary>
    public static int Max_Energy = 100;
    public static int EXIT_PLAYER = 1004;
    public static float s_Line_Duration = 0.3f;
    /// <summary>The beam's bullet id; its hits play their sound at most once per HIT_SOUND_INTERVAL seconds.</summary>
    public static int BULLET_ID { get { return ConfigMisc.GetInt("zarya_beam_bullet_id"); } }
    public const float HIT_SOUND_INTERVAL = 0.2f;
    public static int 졠좄 { get { return BULLET_ID; } }

    /// <summary>
    /// Parsed once when the class loads; the invariant culture keeps the decimal separator
    /// independent of the device locale.
    /// </summary>
    private static float m_Line_Width = float.Parse(ConfigMisc.GetValue("zarya_line_width"), System.Globalization.CultureInfo.InvariantCulture);     //光柱的宽度

    private global::졶.WeaponLine m_pLine;
    /// <summary>
    /// Set while the beam prefab load is pending, so PlayBulletFire does not start a second load;
    /// cleared by SwitchOff.
    /// </summary>
    private bool m_bLineLoading;
    /// <summary>
    /// Name of the effect held in m_pEffect, compared to decide between reuse and replacement;
    /// m_sHitEffStr pairs with m_pHitEffect the same way.
    /// </summary>
    private string m_sLineEffStr;
    private SEffect m_pEffect;
    private string m_sHitEffStr;
    private SEffect m_pHitEffect;

    public override void MPSwitchOn(int matId, bool isMainHero)
    {
        base.MPSwitchOn(matId, isMainHero);
    }

    /// <summary>
    /// Mirrors WeaponUnitMissileZarya.GunFire: this unit fires only while IsLine is true, and the
    /// missile unit only while it is false.
    /// </summary>
    protected override void GunFire()
    {
        //不再做视角区分，以英雄控制结果为准
        if (PanelZarya.IsLine)
        {
            base.GunFire();
        }
    }

    /// <summary>
    /// Material hit: picks the effect for the struck body part from the first-view or third-view
    /// list, then reuses, restarts or replaces m_pEffect. Nothing renders when material effects are
    /// disabled, or in third view without the quality option.
    /// </summary>
    protected override void RenderHitMaterial(Vector3 from, Vector3 to, int matId, int bodyID, string effStr, float oldEffTime = 0f)
    {
        if (!SGameSetting.EnableMaterialEffect || (!m_hero.isFV && !QualityManager.enableOPDanHeng))
            return;
        ConfigBulletHitMaterialEffLine material = ConfigManager.GetConfig<ConfigBulletHitMaterialEff>().GetLine(matId);
        if (material == null)
            return;

        //击中目标太近 不播放持续击中特效  
        if (m_hero.isHeroMain)
        {
            // Main hero: if from equals the camera point at full range (16), both effects stop and
            // nothing renders.
            if (from == GetTargetHitPos())
            {
                if (m_pEffect != null)
                    m_pEffect.Stop(false);
                if (m_pHitEffect != null)
                    m_pHitEffect.Stop(false);
                return;
            }
        }
        else
        {
            // Other heroes: stop when from lies within 1 of full range from the fire position,
            // that is 15 or more of the 16.
            var dis = from - GetFirePosition(m_hero.isFV ? EUnitViewMode.FV : EUnitViewMode.OP);
            if (dis.magnitude >= GetWeaponUnitRange() - 1f)
            {
                if (m_pEffect != null)
                    m_pEffect.Stop(false);
                if (m_pHitEffect != null)
                    m_pHitEffect.Stop(false);
                return;
            }
        }

        string effName = "";
        switch (effStr)
        {
            case "mat_effect_gun":
                {
                    // bodyID is 1-based, so 1 maps to index 0. An index outside the chosen table
                    // leaves effName empty, which stops the effect below.
                    int idx = bodyID - 1;
                    if (m_hero.isFV && idx >= 0 && idx < material.HitEffect.Length)
                    {
                        effName = material.HitEffect[idx];
                    }
                    else if (!m_hero.isFV && idx >= 0 && idx < material.HitEffectOP.Length)
                    {
                        effName = material.HitEffectOP[idx];
                    }
                }
                break;
        }

        if (string.IsNullOrEmpty(effName))
        {
            if (m_pEffect != null)
                m_pEffect.Stop(false);
            return;
        }

        //已经有这个特效了
        if (m_sLineEffStr == effName && m_pEffect != null)
        {
            // && binds before ||, so either a hidden line or an inactive effect object restarts
            // the same effect; otherwise it keeps running untouched.
            if (m_pLine != null && !m_pLine.IsShowing() || m_pEffect.transform != null && !m_pEffect.transform.gameObject.activeInHierarchy)
            {
                m_pEffect.Play();
            }
            return;
        }

        // For a different effect name, stop and release the old effect before fetching the new
        // one.
        if (m_pEffect != null)
        {
            m_pEffect.Stop(false);
            m_pEffect.Release();
        }
        var effect = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(StringEx.ExGetCampEffect(effName, m_hero));
        m_pEffect = effect;

        m_sLineEffStr = effName;

        if (m_pEffect != null)
        {
            m_pEffect.Init(global::졶.SceneManager.singleton.m_effectsParent, from, to, Space.World, 0);
            m_pEffect.Play();
            // A body id below 1 is clamped to 1 for the material config lookup.
            var config = ConfigManager.GetConfig<ConfigMaterial>().GetLine(bodyID < 1 ? 1 : bodyID);
            // The callback rescales by distance from the hero's centre, but only in first view
            // with no model unit and a HitEffectRange other than 0 or 1. It captures the local
            // effect, so a later replacement of m_pEffect does not redirect it.
            m_pEffect.SetCallBack((o) =>
            {
                if(m_hero != null && !m_hero.released && m_hero.modelUnit == null && m_hero.isFV && config != null && config.HitEffectRange != 0 && config.HitEffectRange != 1)
                    effect.transform.localScale = SEffectManager.getHitScale(Vector3.Distance(m_hero.centerPos, effect.transform.position), config.HitEffectMin,config.HitEffectMax,config.HitEffectRange);
            });
        }
    }

    /// <summary>
    /// Hero hit: stops any material effect first and, in first view, shows hit tips and sound using
    /// the distance. It then runs the same reuse-or-replace logic on m_pHitEffect, parented to the
    /// struck hero's model.
    /// </summary>
    protected override void RenderHitMaterial(HeroBase hero, Vector3 from, Vector3 to, int matId, int bodyID, string effStr)
    {
        if (m_pEffect != null)
        {
            m_pEffect.Stop(false);
        }

        if (hero == null)
            return;
        if (m_hero.isFV)
        {
            var dis = Vector3.Distance(m_hero.position, from);
            GameUtil.ShowHitTipsAndSound(m_hero, bodyID, matId, dis, 0.0f);
        }

        string strEffect = SEffectManager.GetHitEffect(matId, HeroBase.GetMaterialBodyPartId(bodyID), m_hero.isFV);//从弹道表查询
        if (ExtendFuncHelper.IsNullOrEmpty(strEffect))
        {
            if(m_pHitEffect != null)
                m_pHitEffect.Stop(false);
            return;
        }

        //已经有这个特效了
        if (m_sHitEffStr == strEffect && m_pHitEffect != null)
        {
            if (m_pLine != null && !m_pLine.IsShowing() || !m_pHitEffect.transform.gameObject.activeInHierarchy)
            {
                m_pHitEffect.Play();
            }
            return;
        }
        if (m_pHitEffect != null)
        {
            m_pHitEffect.Stop(false);
            m_pHitEffect.Release();
        }
        m_sHitEffStr = strEffect;
        var effect = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(StringEx.ExGetCampEffect(m_sHitEffStr, m_hero));
        m_pHitEffect = effect;

        if (m_pHitEffect != null)
        {
            // Unlike the material path, bodyID is used here without clamping.
            var config = ConfigManager.GetConfig<ConfigMaterial>().GetLine(bodyID);
            m_pHitEffect.Init(hero.modelUnit.transform, from, to, Space.World, 0);
            m_pHitEffect.Play();
            m_pHitEffect.SetCallBack((o) =>
            {
                if(m_hero != null && !m_hero.released && m_hero.modelUnit == null && m_hero.isFV  && config != null && config.HitEffectRange != 0 && config.HitEffectRange != 1)
                    effect.transform.localScale = SEffectManager.getHitScale(Vector3.Distance(m_hero.centerPos, effect.transform.position), config.HitEffectMin, config.HitEffectMax, config.HitEffectRange);
            });
        }
    }

    /// <summary>
    /// The line reports its end point here. While the target state is alive, each active effect
    /// follows that point; otherwise both effects stop.
    /// </summary>
    private void UpdateEffectAndTargetPos(Vector3 targetPos, bool targetStateAlive)
    {
        if (targetStateAlive)   //射线击中了模型
        {
            if (m_pEffect != null && m_pEffect.transform != null && m_pEffect.transform.gameObject.activeInHierarchy)
                m_pEffect.transform.position = targetPos;
            if (m_pHitEffect != null && m_pHitEffect.transform != null && m_pHitEffect.transform.gameObject.activeInHierarchy)
                m_pHitEffect.transform.position = targetPos;
        }
        else         //没有击中模型 停止特效
        {
            if (m_pEffect != null)
                m_pEffect.Stop(false);
            if (m_pHitEffect != null)
                m_pHitEffect.Stop(false);
        }
    }

    /// <summary>
    /// Every call starts the fire animation, but the beam shows only from the
    /// BulletEffectFrequency-th call on. For example, frequency 3 returns on counts 1 and 2 and
    /// shows from 3.
    /// </summary>
    protected override void PlayBulletFire(Vector3 pos, EUnitViewMode mode)
    {
        m_hero.modelUnit.aniCtrl.SetAni("fireon", true);
        if (ExtendFuncHelper.IsNullOrEmpty(m_cfgBullet.Model))
            return;
        //发射子弹时
        bulletEffectTotalCount++;
        if (m_cfgBullet.BulletEffectFrequency > 0 && bulletEffectTotalCount < m_cfgBullet.BulletEffectFrequency)//间歇性发射子弹
        {
            return;
        }
        //特效不存在 准备加载
        if (m_pLine == null && !m_bLineLoading)
        {
            // If the load callback runs synchronously, m_pLine is already set for the check below;
            // otherwise the line first shows on a later call.
            m_bLineLoading = true;
            LoadFireEffect(mode);
        }
        if (m_pLine != null)
        {
            m_pLine.Show(pos);
            // Width grows linearly from 1 at zero energy to m_Line_Width at Max_Energy. For
            // example, width 3 at energy 50 gives 1 + 2 * 50 / 100 = 2.
            m_pLine.SetWidth(1 + (m_Line_Width - 1) * m_hero.heroData.Energy / Max_Energy);
        }
    }

    /// <summary>
    /// First view loads Model and other views load Model2, with the name resolved using the hero's
    /// enemy flag.
    /// </summary>
    private void LoadFireEffect(EUnitViewMode mode)
    {
        string sourceName;
        if (mode == EUnitViewMode.FV)
        {
            sourceName = m_cfgBullet.Model;
        }
        else
        {
            sourceName = m_cfgBullet.Model2;
        }
        //创建光柱特效
        string effstr = SEffectManager.GetEffectName(sourceName, m_hero.isEnemy);
        string preStr = PathHelper.GetEffectPrefabPath(effstr);
        ResourceManager.LoadBattlePrefab(preStr, LoadEffectLine1, EResType.Battle, false, false);
    }

    /// <summary>
    /// Adapter for the loader's callback signature; the id is ignored.
    /// </summary>
    private void LoadEffectLine1(GameObject asset, uint _)
    {
        LoadEffectLine1(asset);
    }

    private void LoadEffectLine1(GameObject asset)
    {
        string slotName = string.Empty;
        // A fire slot index past the end wraps to 0; with no slots at all, slotName stays empty.
        if (m_firePositionIndex < m_cfgBullet.GunFireSlot.Length)
            slotName = m_cfgBullet.GunFireSlot[m_firePositionIndex];
        else if (m_cfgBullet.GunFireSlot.Length > 0)
        {
            //index超过了 修正子弹索引
            m_firePositionIndex = 0;
            slotName = m_cfgBullet.GunFireSlot[m_firePositionIndex];
        }

        Transform slot = m_weapon.modelUnitMgr.GetSlot(slotName);
        Transform node = asset.transform;
        node.SetParent(slot);
        node.localPosition = Vector3.zero;
        node.localEulerAngles = Vector3.zero;
        node.localScale = Vector3.one;
        // Wires the line back to this unit: it gets its ray from GetFireRay, reports end points to
        // UpdateEffectAndTargetPos and calls LineStopCallBack when it stops.
        m_pLine = ExtendFuncHelper.AddMissingComponent<global::졶.WeaponLine>(asset);
        m_pLine.followTarget = slot;
        m_pLine.weapon = this;
        m_pLine.GetRay = GetFireRay;
        m_pLine.PositionUpdate = UpdateEffectAndTargetPos;
        m_pLine.StopCallBack = LineStopCallBack;
    }

    //获取最保险的攻击方式
    protected override Ray GetFireRay()
    {
        Ray ray;
        //判断是否可以锁定
        if (CanAutoAim(out ray))
        {
            return ray;
        }
        return base.GetFireRay();
    }

    //获取自动锁定数据
    private bool CanAutoAim(out Ray outray)
    {
        // Among selected, live, visible enemies, keeps the one whose point is closest to screen
        // centre, inside 0.078125 screen heights, and reachable by a ray. It then returns a camera
        // ray to that point.
        HeroBase enemyTarget = null;
        Vector3 enemyPos = Vector3.zero;
        float lastDis = float.MaxValue;

        Dictionary<int, HeroBase> heroes = global::졶.WorldManager.singleton.GetHeroDict();
        var farthestDistance = GetWeaponUnitRange();
        //遍历所有英雄，找最靠近屏幕中心的敌人
        foreach (var hero in heroes)
        {
            HeroBase enemy;
            enemy = hero.Value;
            if (enemy.heroData != null && enemy.heroData.heroSelected && !enemy.released && enemy.heroData.alive && enemy.isEnemy && enemy.isVisible)
            {
                Vector3 p = Vector3.zero;
                p = enemy.centerPos;
                   
                // The point's height comes from where the base fire ray hits any enemy or
                // enemy-shield collider within range; without such a hit, the enemy's centre
                // height stays.
                var ray = base.GetFireRay();
                if (Physics.Raycast(ray, out var hit, farthestDistance, SGameSetting.LAYER_MASK_OTHER_PLAYER_ENEMY | SGameSetting.LAYER_MASK_OTHER_PLAYER_ENEMY_SHIELD))
                {
                    p.y = hit.point.y;
                }

                //判断屏幕中该敌人是否在自动锁定的范围
                Vector2 viewpos = ViewportPos(p);
                float x = Mathf.Abs(viewpos.x);
                float y = Mathf.Abs(viewpos.y);
                // Squared distances are compared. For example, offsets (0.05, 0.05) give 0.005,
                // under 0.078125² ≈ 0.0061, so that enemy stays a candidate.
                float range = 0.078125f;
                var w = x * x + y * y;
                //超出锁定范围
                if (w > range * range)
                {
                    continue;
                }
                //不比已选目标更靠近中心
                if (w >= lastDis)
                {
                    continue;
                }
                //射线打不到该敌人
                if (!CheckTargetVisable(enemy, p))
                {
                    continue;
                }
                lastDis = w;
                enemyTarget = enemy;
                enemyPos = p;
            }
        }
        if (enemyTarget == null)
        {
            outray = new Ray();
            return false;
        }
        outray = CameraManager.singleton.GetRay(enemyPos);
        return true;
    }

    //判断射线是否打到对应
    private bool CheckTargetVisable(HeroBase target, Vector3 del)
    {
        // Casts from the camera slot toward the point, first as a ray and then, if that misses, as
        // a 0.5 sphere. The target counts only if the hit collider sits under its model's
        // transform.
        Vector3 pos = CameraManager.singleton.positionSlot;
        Vector3 dir = del - pos;
        RaycastHit raycastHit;
        int layMask = SGameSetting.LAYER_MASK_AUTOTARGET | SGameSetting.LAYER_MASK_OTHER_PLAYER_ENEMY;
        if (!Physics.Raycast(pos, dir, out raycastHit, GetWeaponUnitRange(), layMask) && !Physics.SphereCast(pos, 0.5f, dir, out raycastHit, GetWeaponUnitRange(), layMask))
            return false;
        Transform transform = raycastHit.collider.gameObject.transform;
        // Walk up the hit collider's parents until the target's model root is found or the chain
        // ends.
        while (transform != null)
        {
            if (transform == target.modelUnit.transform)
                break;
            transform = transform.parent;
        }
        if (transform == null)
            return false;
        return true;
    }

    private Vector2 ViewportPos(Vector3 enemyPos)
    {
        //世界坐标向屏幕坐标转换
        var pos = Camera.main.WorldToScreenPoint(enemyPos);

        // Offsets from screen centre in screen heights, so both axes share one unit. On 1920x1080,
        // a point at (1044, 540) gives about (0.078, 0).
        Vector2 ret;
        ret.x = (pos.x - Screen.width / 2) / Screen.height;
        ret.y = (pos.y - Screen.height / 2) / Screen.height;
        return ret;
    }

    /// <summary>
    /// This range feeds the effect cutoffs, the auto-aim raycast and the visibility checks.
    /// </summary>
    protected override float GetWeaponUnitRange()
    {
        return 16f;
    }

    protected override Vector3 GetTargetHitPos()
    {
        return CameraManager.singleton.GetPoint(16f);
    }

    protected override int IPartName2BodyPart(string strBodyPart)
    {
        var id = base.IPartName2BodyPart(strBodyPart);

        // Body part 1 is reported as 2 for this weapon; every other id passes through unchanged.
        if (id == 1)
        {
            id = 2;
        }

        return id;
    }

    public override void SwitchOff()
    {
        base.SwitchOff();
        // With the reference cleared, the next PlayBulletFire loads a fresh line.
        m_pLine = null;
        m_bLineLoading = false;
    }

    public override void Release()
    {
        base.Release();
        // Hides the line object, clears both effect names and releases both effects.
        if (m_pLine != null)
        {
            m_pLine.gameObject.TrySetActive(false);
        }
        m_sLineEffStr = "";
        if (m_pEffect != null)
        {
            m_pEffect.Release();
        }
        m_sHitEffStr = "";
        if (m_pHitEffect != null)
        {
            m_pHitEffect.Release();
        }
    }

    private void LineStopCallBack()
    {
        // Stops the fire sound on the bullet FX slot (looked up by lowercased name), then ends the
        // fire animation.
        if (m_weapon != null && m_weapon.modelUnitMgr != null)
        {
            Transform transform = m_weapon.modelUnitMgr.GetSlot(m_cfgBullet.BulletFxSlot.ToLower());
            if (transform != null)
            {
                SoundManager.Instance.StopSoundFx(transform.gameObject);
            }
        }
        m_hero.modelUnit.aniCtrl.SetAni("fireon", false);
    }
}
