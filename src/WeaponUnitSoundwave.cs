/*
 * A weapon unit whose hits are found on the client. Fire sends an attack message with a new
 * missile index and then waits the bullet's DelayTime. OnFireHit then sweeps fans of rays from the
 * fire ray's origin, collecting up to ten distinct targets within DamageMinDis. HitEnemies turns
 * hits on known heroes into hit records and sends them in one message, tagged with the index that
 * Fire stored.
 */
using System.Collections.Generic;
using UnityEngine;
public class WeaponUnitSoundwave : WeaponUnit
{
    private const float LaunchTime = 2f;
    /// <summary>
    /// Roll step between ray fans, so the fans sit at 0, 30, 60, 90, 120 and 150 degrees about the
    /// aim direction.
    /// </summary>
    private const float OneDegree = 30;
    /// <summary>
    /// The sweep stops once this many distinct targets are stored.
    /// </summary>
    private const int hitTargetMaxCount = 10;
    private const float bulletFeedBackDegree = 90f;
    /// <summary>
    /// Missile index sent with the attack message and read again by HitEnemies for the hit message.
    /// </summary>
    private int clientSoundwaveIndex;
    protected override void Fire()
    {
        base.Fire();
        clientSoundwaveIndex = SBulletBase.GetMissleIndex();
        NetClient.Send(new tos_fight_atk
            {
                fireDir = Vector3.zero,
                
                index = clientSoundwaveIndex,
                bullet_id = GetBulletID(),
                action = FirePositionCnt(),
                time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
            });
        // DelayTime is in milliseconds, so 250 waits 0.25 seconds before OnFireHit runs.
        float delayHitTime = GetBulletData().DelayTime * 0.001f;

        TimerManager.SetTimeOut(delayHitTime, OnFireHit);
    }

    internal override void NoticeHit(toc_fight_atk msg)
    {
        base.NoticeHit(msg);
    }

    internal override void FireToClient(toc_fight_fire msg)
    {
    }

    void OnFireHit()
    {
        // The hero may have been released or died during the delay.
        if (m_hero.released || !m_hero.heroData.alive) return;
        Ray ray = GetFireRay();
        float raylength = GetBulletData().DamageMaxDis;
        // The sweep rays use DamageMinDis as their length.
        float AOEDistance = GetBulletData().DamageMinDis;
        Vector3 origin = ray.origin;
        Vector3 direction = ray.direction;
        Ray fireRay = new Ray();
        // Hits are keyed by target instance id, so a target crossed by several rays counts once.
        Dictionary<int,RaycastHit> hitTargetCaches = new Dictionary<int, RaycastHit>();
        int currentCirCenum = 0;
        RaycastHit hit;
        int hitLayMask =LayerUtil.GetWeaponUnitTargetLayerMask(GetBulletData().DamageTarget) | LayerUtil.GetBuildingLayerMask() | LayerMask.GetMask(SGameSetting.LAYER_NAME_OTHER_PLAYER_ENEMY_SHIELD);
        fireRay.origin = origin;
        for (float addDegreeLevel = 0f; addDegreeLevel < 180; addDegreeLevel += OneDegree)
        {
            float currentDegree = 0;
            bool isLeftMove = true;
            // Each direction is built from the angle before it is stepped. The left half casts 0,
            // -2, ..., -44; the angle then resets to 0 and the right half casts 0, 2, ..., 44,
            // stopping once the angle reaches 45.
            while (true)
            {
                Vector3 dirNew = RotateAroundY(direction, currentDegree);
                dirNew = Quaternion.AngleAxis(addDegreeLevel, direction) * dirNew;
                fireRay.direction = dirNew;
                if (currentDegree >= 45f && !isLeftMove)
                {
                    break;
                }
                if (isLeftMove)
                {
                    currentDegree = ((currentDegree - 2f) < -45f) ? -45f : (currentDegree - 2f);
                    if (currentDegree <= -45f)
                    {
                        isLeftMove = false;
                        currentDegree = 0;
                    }
                }
                else
                {
                    currentDegree = ((currentDegree + 2f) > 45f) ? 45f : (currentDegree + 2f);
                }
                // The angle is already stepped, so the continue statements below move on to the
                // next direction instead of repeating this one.
                if (Physics.Raycast(fireRay, out hit, AOEDistance, hitLayMask))
                {
                    // Raycast reports the nearest hit, so a ray that hits a building first yields
                    // no target.
                    if (LayerUtil.IsBuildLayer(hit.collider.gameObject.layer))
                    {
                        continue;
                    }
                    Transform root = hit.transform.root;
                    // A shield is keyed by its own collider transform, so it counts apart from its
                    // owner's root.
                    if (LayerUtil.IsEnemyShieldLayer(hit.collider.gameObject.layer))
                    {
                        root = hit.collider.transform;
                    }
                    if (hitTargetCaches.ContainsKey(root.GetInstanceID()))
                    {
                        continue;
                    }
                    hitTargetCaches.Add(root.GetInstanceID(), hit);
                    // Pushing addDegreeLevel to 180 ends the outer loop after this break; a
                    // maximum of 0 would never stop the sweep.
                    if (++currentCirCenum >= hitTargetMaxCount && hitTargetMaxCount != 0)
                    {
                        addDegreeLevel = 180;
                        break;
                    }
                }
            }
        }
        if (currentCirCenum <= 0)
        {
            return;
        }
        HitEnemies(hitTargetCaches, origin);
    }

    protected void HitEnemies(Dictionary<int, RaycastHit> dicHitEnemies, Vector3 startPos)
    {
        Vector3 endPos = Vector3.zero;
        var hitList = new List<p_hitg_info_toc>();
        foreach (RaycastHit hit in dicHitEnemies.Values)
        {
            endPos = hit.point;

            GameObject gameObject = null;
            // Heroes are looked up by the hash code of the collider's root GameObject, and hits
            // with no matching hero are dropped.
            Transform root = hit.collider.transform.root;
            if (root != null)
            {
                gameObject = root.gameObject;
            }
            else
            {
                gameObject = hit.collider.gameObject;
            }

            GameObject hitPartGo = hit.collider.gameObject;

            HeroBase hero = global::졶.WorldManager.singleton.GetHeroByHash(gameObject.GetHashCode());

            if (hero != null)
            {
                int bodyPart = HeroBase.GetBodyPartID(hitPartGo.name);
                int targetID = m_hero.id;
                // Shield hits report body part 2 and, when m_hero has a servant at index 0, that
                // servant's id.
                if (LayerUtil.IsEnemyShieldLayer(hit.collider.gameObject.layer))
                {
                    var servant = m_hero.GetServant(0);
                    if (servant != null)
                    {
                        targetID = servant.id;
                    }
                    bodyPart = 2;
                }

                var info = new p_hitg_info_toc
                {
                    id = targetID,
                    pos = m_hero.position,
                    bodyPart = bodyPart,
                    timeStamp = m_hero.lastRecvUDPTime,
                };
              
                hitList.Add(info);
            }
        }
        if (hitList.Count > 0)
        {
           
            var bulletConfig = ConfigManager.GetConfig<ConfigBullet>().GetLine(GetBulletID());
            // Carries the same index as the attack message sent in Fire, plus the bullet line's ID
            // and is_instance.
            NetClient.Send(new tos_fight_fireg
                {
                    fromPos = startPos,
                    hitList = hitList.ToArray(),
                    index = clientSoundwaveIndex,
                    firePos = startPos,
                    bullet_id = bulletConfig.ID,
                    is_instance = bulletConfig.is_instance,
                });
        }
    }
   private Vector3 RotateAroundY(Vector3 padVectore3, float angle)
    {
        // Turns the vector by angle degrees about world up.
        return Quaternion.AngleAxis(angle, Vector3.up) * padVectore3;
    }
}
