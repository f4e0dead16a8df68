/*
 * Fire reports the attack to the server with a new missile index. After the bullet's delay,
 * OnDelayDamage sweeps horizontal rays around the aim direction and collects at most ten distinct
 * hit objects. SendHits then reports each hit hero once, using the same missile index.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponUnitMissile_LingYinYinBo : WeaponUnit
{
    private int mMissileIndex;
    private const float ANGLE_STEP = 2f;
    private const int MAX_HIT_COUNT = 10;
    private const float ANGLE_RANGE = 60f;

    protected override void Fire()
    {
        base.Fire();
        // Kept in a field because the later hit report reuses it.
        mMissileIndex = SBulletBase.GetMissleIndex();
        NetClient.Send(new tos_fight_atk
        {
            fireDir = Vector3.zero,
            index = mMissileIndex,
            bullet_id = GetBulletID(),
            action = FirePositionCnt(),
            time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
        });
        Logger.Log("Fight Fire index = {0}", mMissileIndex);
        // DelayTime is in milliseconds, so 250 becomes a 0.25 s delay.
        float delayTime = GetBulletData().DelayTime * 0.001f;
        TimerManager.SetTimeOut(delayTime, new System.Action(OnDelayDamage), false);
    }

    private void OnDelayDamage()
    {
        //occor damage 发生伤害
        if (GetHero().released || !GetHero().heroData.alive)
        {
            return;
        }
        Ray ray = GetFireRay();
        float minDis = GetBulletData().DamageMinDis;
        Vector3 origin = ray.origin;
        Vector3 direction = ray.direction;
        Ray ray2 = default(Ray);
        Dictionary<int, RaycastHit> dictionary = new Dictionary<int, RaycastHit>();
        int hitCount = 0;
        RaycastHit raycastHit;
        // Buildings are in the mask, so a wall in front of a target takes the hit instead.
        int layerMask = LayerUtil.GetBuildingLayerMask() | (LayerUtil.GetEnemyLayerMask() | LayerUtil.GetFriendLayerMask());
        ray2.origin = origin;
        float angle = 0f;
        bool sweepingDown = true;
        // The direction is set before the angle moves. Rays therefore go out at 0, −2 … −28
        // degrees; the angle then resets to 0 and rays go out at 0, 2 … 28. The loop ends when the
        // upward angle reaches 30, before casting there, for at most 30 rays.
        while (true)
        {
            ray2.direction = RotateAroundUp(direction, angle);
            if (angle >= 30f && !sweepingDown)
            {
                break;
            }
            if (sweepingDown)
            {
                angle = ((angle - ANGLE_STEP < -30f) ? (-30f) : (angle - ANGLE_STEP));
                if (angle <= -30f)
                {
                    sweepingDown = false;
                    angle = 0f;
                }
            }
            else
            {
                angle = ((angle + ANGLE_STEP > 30f) ? 30f : (angle + ANGLE_STEP));
            }
            Color redColor = Color.red;
            // Draws each ray in the Scene view for five seconds.
            Debug.DrawLine(ray2.origin, ray2.origin + ray2.direction * minDis, redColor, 5);
            if (!Physics.Raycast(ray2, out raycastHit, minDis, layerMask))
            {
                continue;
            }
            // Hits on the UI layer are skipped. Other hits are grouped by root object, so a
            // character with many colliders counts once and keeps the first ray that reached it.
            if (raycastHit.collider.gameObject.layer != SGameSetting.LAYER_VALUE_UI)
            {
                Transform transform = raycastHit.transform.root;
                if (!dictionary.ContainsKey(transform.GetInstanceID()))
                {
                    dictionary.Add(transform.GetInstanceID(), raycastHit);
                    // Stops after ten distinct roots; a zero limit would mean no cap.
                    if (++hitCount >= MAX_HIT_COUNT && MAX_HIT_COUNT != 0)
                    {
                        break;
                    }
                }
            }
        }
        if (hitCount > 0)
        {
            SendHits(dictionary, origin);
        }
    }

    protected void SendHits(Dictionary<int, RaycastHit> hits, Vector3 firePos)
    {
        // Each hero ID is reported once, even if several hits resolve to it.
        List<int> seenIds = new List<int>();
        List<p_hitg_info_toc> hitInfos = new List<p_hitg_info_toc>();
        foreach (RaycastHit value in hits.Values)
        {
            GameObject gameObject = null;
            Transform transform = value.collider.transform.root;
            if (transform != null)
            {
                gameObject = transform.gameObject;
            }
            else
            {
                gameObject = value.collider.gameObject;
            }
            // The hero is looked up by the hash code of the hit's root object.
            HeroBase heroBase = global::졶.WorldManager.singleton.GetHeroByHash(gameObject.GetHashCode());
            if (heroBase != null)
            {
                int id = heroBase.id;
                if (seenIds.IndexOf(id) == -1)
                {
                    seenIds.Add(id);
                    int targetId = heroBase.id;
                    int bodyPartID = HeroBase.GetBodyPartID(value.collider.gameObject.name);
                    // Body part 4 redirects the hit to a servant and is reported as part 2. A
                    // collider named quantumShield targets the last ServantZarya among GetHero()'s
                    // servants; otherwise the hit hero's first servant is the target if it exists.
                    // With neither, the hero keeps the hit.
                    if (bodyPartID == 4)
                    {
                        if (value.collider.gameObject.name.Equals("quantumShield"))
                        {
                            foreach (Servant item in GetHero().servants.Values)
                            {
                                if (item is ServantZarya)
                                {
                                    targetId = item.id;
                                }
                            }
                        }
                        else if (heroBase.GetServant(0) != null)
                        {
                            targetId = heroBase.GetServant(0).id;
                        }
                        bodyPartID = 2;
                    }
                    // The hit hero's current position and last UDP receive time are sent, not the
                    // ray's hit point.
                    p_hitg_info_toc item2 = new p_hitg_info_toc
                    {
                        id = targetId,
                        pos = heroBase.position,
                        bodyPart = bodyPartID,
                        timeStamp = heroBase.lastRecvUDPTime
                    };
                    hitInfos.Add(item2);
                }
            }
        }
        if (hitInfos.Count > 0)
        {
            // The bullet ID and instance flag come from the bullet config line; fromPos and
            // firePos both carry the ray origin.
            ConfigBulletLine line = ConfigManager.GetConfig<ConfigBullet>().GetLine(GetBulletID());
            NetClient.Send(new tos_fight_fireg
            {
                fromPos = firePos,
                hitList = hitInfos.ToArray(),
                index = mMissileIndex,
                firePos = firePos,
                bullet_id = line.ID,
                is_instance = line.is_instance,
                time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
            });
            Logger.Log("Fight Hit {0}", hitInfos.Count);
        }
    }

    private Vector3 RotateAroundUp(Vector3 dir, float angle)
    {
        return Quaternion.AngleAxis(angle, Vector3.up) * dir;
    }
}
