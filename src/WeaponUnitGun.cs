/*
 * Gun unit that resolves each shot with raycasts. A local Fire casts one ray per pellet (Shrapnel
 * count), collects hit records, plays tracers and impact effects, then reports every pellet's hits
 * in a single UploadHit call. For another hero's shot, FireToClient replays tracers toward the
 * server's hit position and raycasts locally only to place impact effects. effectHitCount and
 * hitCount are reset at each shot and cap the impact effects per shot, while
 * bulletEffectTotalCount thins tracers across shots by BulletEffectFrequency.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WeaponUnitGun : WeaponUnit
{
    #region Api
    public override void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
    {
        base.Init(weapon, bulletID, weaponIndex);
        // Read after base.Init because it needs the bullet line; the motion line drives tracer
        // flight in PlayBulletFire.
        m_cfgMotionLine = SGlobalConfig.motionLine.GetLine(GetBulletData().MotionID);
    }

    public override void PreloadBulletEffect()
    {
        if (GetBulletData() == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(GetBulletData().Model))
        {
            var effectName = SEffectManager.GetEffectName(GetBulletData().Model, GetHero().isEnemy);
            // Pools one tracer per pellet, so a full shotgun volley finds all its tracers already
            // loaded.
            for (int i = 0; i < GetBulletData().Shrapnel; i++)
            {
                SEffectMove effect = new SEffectMove();
                effect.Init(effectName);
                effect.Init(global::졶.SceneManager.singleton.m_effectsParent,m_hero.position, Space.World, SGameSetting.LAYER_VALUE_DEFAULT);
                
                SEffectManager.singleton.Reclaim(effect);
            }
        }
    }

    protected override void Fire()
    {
        base.Fire();
        
        // send fire information
        hitCount = 0;
        // Both counters are reset per shot, so the impact caps apply across all pellets of one
        // shot.
        effectHitCount = 0;

        var firstHitPos = Vector3.zero;
        // One hit array per pellet; the first pellet's end point becomes the hitPos reported to
        // the server.
        WeaponHitData[][] allBullet = new WeaponHitData[GetBulletData().Shrapnel][];
        for (int i = 0; i < allBullet.Length; i++)
        {
            Vector3 hitPos;
            allBullet[i] = Fire(GetFireRay() , GetBulletData().ID , out hitPos).ToArray();

            // show shoot effect
            PlayBulletFire(hitPos, EUnitViewMode.FV);

            if (i == 0)
            {
                firstHitPos = hitPos;
            }
        }
        UploadHit(allBullet, GetBulletData().ID, firstHitPos);
    }

    protected virtual void PlayBulletFire(Vector3 target, EUnitViewMode mode)
    {
        if (ExtendFuncHelper.IsNullOrEmpty(GetBulletData().Model))
        {
            return;
        }
       
        var effectName = "";
        this.bulletEffectTotalCount++;
        // A frequency of 0 or less shows every tracer. Otherwise only every Nth call plays one:
        // with 3, the counter goes 1 and 2 without a tracer, then 3 plays one and resets to 0.
        var playEffect = (GetBulletData().BulletEffectFrequency <= 0) || (this.bulletEffectTotalCount >= GetBulletData().BulletEffectFrequency);

        if (playEffect)
        {
            this.bulletEffectTotalCount = 0;
        
            Vector3 pos = GetFirePosition(mode);
            Vector3 dis = target - pos;
            
            string resFileName;
            // First view uses Model; third person uses Model2 and jitters the flight vector by up
            // to 0.3 per axis.
            if (mode == EUnitViewMode.FV)
            {
                resFileName = GetBulletData().Model;
            }
            else
            {
                resFileName = GetBulletData().Model2;
                dis += new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f),UnityEngine.Random.Range(-0.3f, 0.3f),UnityEngine.Random.Range(-0.3f, 0.3f));
            }
            var motionInit = new MotionLineInitParam()
            {
                startPos = pos,
                distance = dis.magnitude,
                flyDir = dis,
                noPhysics = true,
                cfg = m_cfgMotionLine,
                hero = m_hero
            };
            // In first view with FVDaleyTime above 0, the tracer shows after a delay, and a
            // positive preview setting overrides that delay.
            if (mode == EUnitViewMode.FV && m_cfgMotionLine.FVDaleyTime > 0)
            {
                effectName = SEffectManager.GetEffectName(resFileName, GetHero().isEnemy);
                var p = SEffectManager.singleton.GetEffect<SEffectMove>(effectName);
                {
                    p.Init(null, pos, dis, Space.World, layer: SGameSetting.LAYER_VALUE_LIGHT);
                    if (SGameSetting.EnableEffectPreview > 0.0f)
                        p.PlayWithDaleyShow(motionInit, SGameSetting.EnableEffectPreview);
                    else
                        p.PlayWithDaleyShow(motionInit, m_cfgMotionLine.FVDaleyTime);
                }
            }
            else
            {
                effectName = SEffectManager.GetEffectName(resFileName, GetHero().isEnemy);
                var p = SEffectManager.singleton.GetEffect<SEffectMove>(effectName);
                {
                    p.Init(null, pos, dis, Space.World, layer: SGameSetting.LAYER_VALUE_LIGHT);
                    p.Play(motionInit);
                }
            }
        }        
    }
    
    internal override void FireToClient(toc_fight_fire param)
    {
        base.FireToClient(param);
        hitCount = 0;
        effectHitCount = 0;

        // For each pellet, plays a tracer and casts a local ray from the muzzle toward the server
        // hit position, only to place the impact effect. In third person the normalized direction
        // gets up to 0.03 of jitter per axis.
        for (int i = 0; i < GetBulletData().Shrapnel; i++)
        {
            // show shoot effect
            PlayBulletFire(param.hitPos , isFV() ? EUnitViewMode.FV : EUnitViewMode.TPS);
            Vector3 position = GetFirePosition(isFV() ? EUnitViewMode.FV : EUnitViewMode.TPS);
            Vector3 dir = Vector3.Normalize(param.hitPos - position);
            if (!isFV())
            {
                dir += new Vector3(UnityEngine.Random.Range(-0.03f, 0.03f),UnityEngine.Random.Range(-0.03f, 0.03f),UnityEngine.Random.Range(-0.03f, 0.03f));
            }
            PlayHitEffect(position, dir , "mat_effect_gun");
        }
    }

    protected virtual void PlayHitEffect(Vector3 pos, Vector3 dir, string materialType)
    {
        if (SGameSetting.EnableHitEffect == false )
            return;

        // At most 8 impact effects per shot, counted with those placed by the local Fire.
        if (effectHitCount >= MAX_ALLOWED_SHREDDED_APPEAR_COUNT)
        {
            return;
        }
        RaycastHit hit;
        // The mask depends on the bullet's damage target and on which side the shooter is on.
        if (Physics.Raycast(pos, dir, out hit, 1000, LayerUtil.GetWeaponUnitTargetLayerMask(GetBulletData().DamageTarget, GetHero().isEnemy)))
        {
            var matType = global::졶.SceneManager.GetMaterialEffect(hit.collider.gameObject);
            if (LayerUtil.IsFriendShieldLayer(hit.collider.gameObject.layer))
            {
                // A friendly shield layer forces material type 10 for the impact.
                matType = 10;
            }
            this.RenderHitMaterial(hit.point, hit.normal , GetBulletData().ID , matType , materialType);
            effectHitCount++;
            // Hit tips and sounds play only when the shooter is in first view. The hero is found
            // from the hash of the collider's root object.
            if (GetHero().isFV)
            {
                GameObject collisionObj = hit.collider.gameObject;
                if (LayerUtil.IsWeaponUnitTargetLayer(collisionObj.layer, GetBulletData().DamageTarget) == true)
                {
                    GameObject rootObj = null;
                    Transform root = collisionObj.transform.root;
                    if (root != null)
                    {
                        rootObj = root.gameObject;
                    }
                    else
                    {
                        rootObj = collisionObj;
                    }
                    HeroBase hero = global::졶.WorldManager.singleton.GetHeroByHash(rootObj.GetHashCode());
                    if (hero == null)
                    {
                        return;
                    }
                    if (!hero.canBeAttacked)
                    {
                        return;
                    }
                    int bodyPart = IPartName2BodyPart(collisionObj.name);

                    // Body part 4 on an opposing layer is counted as a body hit (2). An error is
                    // logged when the hero has no shield servant, unless the collider is named
                    // quantumShield.
                    if (((GetHero().isEnemy == true && LayerUtil.IsFriendLayer(collisionObj.layer) == true) || 
                        (GetHero().isEnemy == false && LayerUtil.IsEnemyLayer(collisionObj.layer) == true)) && bodyPart == 4)
                    {
                        if (!collisionObj.name.Equals("quantumShield") && hero.GetServant((int)ULogic.EServantSlot.Shield) == null)
                        {
                            Logger.Error("Hit SHIELD but can't find servant!!  hero:" + hero.id + "   cfg:" + hero.heroData.heroCfgID);
                        }

                        bodyPart = 2;
                    }

                    var hitPos = hit.point;
                    {
                        var dis = Vector3.Distance(GetHero().position, hitPos);
                        GameUtil.ShowHitTipsAndSound(GetHero(), bodyPart, GetBulletID(), dis, 0, hero);
                    }
                }
            }
        }
    }

    protected List<WeaponHitData> Fire(Ray ray, int bullet ,out Vector3 endPos)
    {
        endPos = CameraManager.rayEndPos;
        List<WeaponHitData> responseList = new List<WeaponHitData>();
        // The target mask is always built with the non-enemy side and joined with building and
        // water layers.
        int hitLayerMask = LayerUtil.GetWeaponUnitTargetLayerMask(GetBulletData().DamageTarget, false) | LayerUtil.GetBuildingLayerMask() | SGameSetting.LAYER_MASK_WATER;

        RaycastHit[] hitMulti = Physics.RaycastAll(ray, GetWeaponUnitRange() , hitLayerMask);
        var hitsList = new List<RaycastHit>(hitMulti);
        // Sorts hits by distance, nearest first.
        hitsList.Sort(delegate(RaycastHit a, RaycastHit b)
                      {
                          return (a.distance - b.distance >= 0) ? 1 : -1;
                      });
        // Only the nearest hit is processed, so a ray never passes through one target to reach
        // another.
        var count = hitsList.Count > 1 ? 1 : hitsList.Count;
        RaycastHit hit;
        Vector3 firstPoint = Vector3.zero;
        List<HeroBase> hitHerosList = new List<HeroBase>();
        var buildingEffectMark = false;
        for (int i = 0; i < count; ++i)
        {
            hit = hitsList[i];
            var hitGameObj = hit.collider.gameObject;
            var hitTransform = hitGameObj.transform;
            // A building impact effect is placed only for the first hit with a nonzero material
            // and under the effect cap, and it moves endPos there.
            if (i == 0 && (buildingEffectMark == false) && LayerUtil.IsBuildLayer(hitGameObj.layer) && (effectHitCount < MAX_ALLOWED_SHREDDED_APPEAR_COUNT))
            {
                var bodyPart = global::졶.SceneManager.GetMaterialEffect(hitGameObj);
                if (bodyPart != 0)
                {
                    buildingEffectMark = true;
                    RenderHitMaterial(hit.point, hit.normal, bullet, bodyPart, "mat_effect_gun");
                    effectHitCount++;
                    endPos = hit.point;
                }
            }

            if (firstPoint == Vector3.zero)
                firstPoint = hit.point;

            var hitData = new WeaponHitData() { canHit = false , hitPos = hit.point };

            // A building with material 0 yields a record with canHit false, which is not added to
            // the response list.
            if (LayerUtil.IsBuildLayer(hitGameObj.layer))
            {
                var materialType = global::졶.SceneManager.GetMaterialEffect(hitGameObj);
                if (materialType != 0)
                    hitData = new WeaponHitData() { canHit = true, materialID = materialType };                  
            }
            else if (LayerUtil.IsWeaponUnitTargetLayer(hitGameObj.layer, GetBulletData().DamageTarget))
            {
                GameObject rootGameObj = null;
                Transform rootTran = hitTransform.root;
                if (rootTran != null)
                {
                    rootGameObj = rootTran.gameObject;
                }
                else
                {
                    rootGameObj = hitGameObj;
                }

                HeroBase hitHero = global::졶.WorldManager.singleton.GetHeroByHash(rootGameObj.GetHashCode());
                // Skips a missing hero, one already hit by this ray, or one that cannot be
                // attacked.
                if (hitHero == null || hitHerosList.Contains(hitHero) || !hitHero.canBeAttacked)
                    continue;

                hitHerosList.Add(hitHero);
                
                var bodyPart = IPartName2BodyPart(hitGameObj.name);

                int actorID = hitHero.id;
                // Any ServantZarya servant takes the hit as a body hit (2) with its own id; if
                // there are several, the last one iterated wins.
                foreach (var servant in hitHero.servants)
                {
                    if (servant.Value is ServantZarya)
                    {
                        actorID = servant.Value.id;
                        bodyPart = 2;
                    }
                }

                // Body part 4 on the enemy layer goes to the shield servant as a body hit (2); the
                // actor id stays the hero's if no shield is found.
                if (LayerUtil.IsEnemyLayer(hitGameObj.layer) && (bodyPart == 4))
                {
                    var getShield = hitHero.GetServant((int)ULogic.EServantSlot.Shield);
                    if (getShield != null)
                    {
                        actorID = getShield.id;
                    }
                    else
                    {
                        Logger.Error("Hit SHIELD but can't find servant!!  hero:" + hitHero.id + "   cfg:" + hitHero.heroData.heroCfgID);
                    }
                    bodyPart = 2;
                }

                // A headshot (1) becomes a body hit (2) when the bullet forbids headshots.
                if ((bodyPart == 1) && (GetBulletData().ForbidHeadShot == true))
                {
                    bodyPart = 2;
                }

                // The record carries the target's model position and its last UDP receive time.
                hitData = new WeaponHitData()
                {
                    canHit = true,
                    materialID = global::졶.SceneManager.GetMaterialEffect(hitGameObj),
                    bodyPart = bodyPart,
                    actor = actorID,
                    pos = hitHero.modelUnit.position,
                    timestamp = hitHero.lastRecvUDPTime
                };

                // A hero impact effect plays only for the first hit, at most 4 per shot, and moves
                // endPos to the hit point.
                if ((i == 0) && (hitCount < 4))
                {
                    RenderHitMaterial(hitHero, hit.point, hit.normal, bullet, bodyPart, "mat_effect_gun");
                    hitCount++;
                    endPos = hit.point;
                }

                if (GetHero().isHeroMain)
                {
                    var dis = Vector3.Distance(GetHero().position, hit.point);
                    GameUtil.ShowHitTipsAndSound(GetHero(), bodyPart, GetBulletID(), dis, 0, hitHero);
                }
            }
            if (hitData.canHit == true)
            {
                responseList.Add(hitData);
            }
        }


        // If no impact set endPos, it falls back to the first element of the raw RaycastAll array,
        // not the sorted list. With no hits at all, GetTargetHitPos is used.
        if (hitMulti.Length > 0)
        {
            if (endPos == global::CameraManager.rayEndPos)
                endPos = hitMulti[0].point;
        }
        else
        {
            endPos = GetTargetHitPos();
        }

        return responseList;
    }

    protected virtual int IPartName2BodyPart(string colliderName)
    {
        return HeroBase.GetBodyPartID(colliderName);
    }
    #endregion

    #region Field
    /// <summary>
    /// Cap on impact effects per shot, shared by Fire and PlayHitEffect.
    /// </summary>
    protected const int MAX_ALLOWED_SHREDDED_APPEAR_COUNT = 8;
    protected ConfigMotionLineLine m_cfgMotionLine;
    protected int bulletEffectTotalCount;
    protected int effectHitCount;
    #endregion
    /// <summary>
    /// Counts hero impact effects within one shot, capped at 4 in Fire.
    /// </summary>
    private int hitCount;

    /// <summary>
    /// Maximum ray length for a shot; subclasses can override it.
    /// </summary>
    protected virtual float GetWeaponUnitRange()
    {
        return 1000f;
    }

    protected virtual Vector3 GetTargetHitPos()
    {
        // Aim point 100 units along the camera, used as the tracer end when the ray hits nothing.
        return CameraManager.singleton.GetPoint(100);
    }

    // The members above under the names some gun units call them by.
    internal int 졗졍 { get { return bulletEffectTotalCount; } set { bulletEffectTotalCount = value; } }

    internal int 졗졨 { get { return effectHitCount; } set { effectHitCount = value; } }

    internal List<WeaponHitData> 졶(Ray ray, int bullet, out Vector3 endPos) { return Fire(ray, bullet, out endPos); }

    internal void 졶(Vector3 target, EUnitViewMode mode) { PlayBulletFire(target, mode); }

    internal void 졶(Vector3 pos, Vector3 dir, string materialType) { PlayHitEffect(pos, dir, materialType); }
}
