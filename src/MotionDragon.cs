/*
 * Runs a line projectile whose child "Cylinder" grows along its local y axis and deals damage over
 * time to enemy players inside it. Trigger enter and exit keep a list of hero IDs inside the
 * cylinder. Every 0.1 seconds Update sends one hit message listing those that are still alive. A
 * kill removes the hero from the list, and a round start finishes the projectile. Finishing
 * collapses the cylinder, empties the list and unsubscribes both events.
 */
using System.Collections.Generic;
using UnityEngine;

public class MotionDragon : MotionLine
{
    /// <summary>
    /// Hero IDs currently inside the cylinder; it is filled by trigger enter and emptied by trigger
    /// exit, kills and finishing.
    /// </summary>
    protected List<int> playersInDragon;
    protected float lasthitTime = 0;

    /// <summary>
    /// 直接搜索的方式查找龙炮Go
    /// </summary>
    protected Transform m_dragonGo;

    /// <summary>
    /// Listeners are added here once per object, but OnMotionFinished removes them, so after the
    /// first finish later kills and round starts no longer reach this object.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        playersInDragon = new List<int>();
        GameDispatcher.AddEventListener<HeroBase, HeroBase>("player_killed", OnPlayerLost);
        GameDispatcher.AddEventListener("game_battle_round_start", OnRoundStart);

        m_dragonGo = m_tran.Find("Cylinder");
        // The cylinder starts with zero height and grows in Update.
        m_dragonGo.localScale = new Vector3(m_dragonGo.localScale.x, 0f, m_dragonGo.localScale.z);
    }

    private void OnRoundStart()
    {
        OnMotionFinished();
    }

    private void OnPlayerLost(HeroBase killer, HeroBase target)
    {
        if (playersInDragon.Contains(target.heroData.id))
            playersInDragon.Remove(target.heroData.id);
    }

    /// <summary>
    /// Replaces the base handling entirely: hits are neither counted nor used to finish the motion.
    /// Only colliders on the enemy-player layer add a hero, shields are ignored, and each root is
    /// added once, keyed by its instance ID.
    /// </summary>
    protected override void OnTriggerEnter(Collider collider)
    {
        if (m_initParam.hero == null || m_initParam.hero.modelUnit == null)
            return;

        if (m_initParam.hero.modelUnit.IsColliderSelf(collider.gameObject.GetInstanceID()))
            return;//跳过自己

        m_collider = collider;
        m_hitPos = tranBullet.position;

        if (collider.gameObject.layer == SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY)
        {
            if (collider.name.StartsWith("shield"))
                return;
            
            Transform root = collider.transform.root;
            int hashCode = root.GetInstanceID();
            if (m_hitPlayers.Contains(hashCode))
            {
                return;
            }
            
            Transform cho = root;
            while (cho.parent != null)
            {
                cho = cho.parent;
            }
            // The hero ID is read from the HeroInfoMono on the root object.
            HeroInfoMono info = cho.gameObject.GetComponent<HeroInfoMono>();

            playersInDragon.Add(info.heroID);
            m_hitPlayers.Add(hashCode);
        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter and removes a hero only if its root was added on entry.
    /// </summary>
    protected void OnTriggerExit(Collider collider)
    {
        if (m_initParam.hero == null || m_initParam.hero.modelUnit == null)
            return;

        if (m_initParam.hero.modelUnit.IsColliderSelf(collider.gameObject.GetInstanceID()))
            return;//跳过自己

        m_collider = collider;
        m_hitPos = tranBullet.position;

        if (collider.gameObject.layer == SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY)
        {
            if (collider.name.StartsWith("shield"))
                return;
            
            Transform root = collider.transform.root;
            int hashCode = root.GetInstanceID();
            if (!m_hitPlayers.Contains(hashCode))
            {
                return;
            }

            Transform cho = root;
            while (cho.parent != null)
            {
                cho = cho.parent;
            }
            HeroInfoMono info = cho.gameObject.GetComponent<HeroInfoMono>();

            playersInDragon.Remove(info.heroID);
            m_hitPlayers.Remove(hashCode);
        }
    }

    protected override void Update()
    {
        base.Update();

        // Height grows 7.5 units per second and is capped at 20, so from zero it takes about 2.67
        // seconds (20 / 7.5). Speed is 6 while growing. Once the height reaches 20 the check still
        // passes each frame, is clamped back to 20 and keeps the speed at 12.
        if (m_dragonGo.localScale.y <= 20)
        {
            float nextScale = m_dragonGo.localScale.y + Time.deltaTime * 7.5f;
            if (nextScale >= 20)
            {
                nextScale = 20;
                m_speed = 12;
            }
            else
            {
                m_speed = 6;
            }
            m_dragonGo.localScale = new Vector3(m_dragonGo.localScale.x, nextScale,
                m_dragonGo.localScale.z);
        }

        // Ticks every 0.1 seconds of level time and sends a message even when the list is empty.
        // Dead heroes found in the list are dropped, and each live one is sent with its position
        // and last UDP receive time.
        if (Time.timeSinceLevelLoad - lasthitTime >= 0.1f)
        {   
            List<p_hitg_info_toc> hitList = new List<p_hitg_info_toc>();
            for (int i = 0; i < playersInDragon.Count; i++)
            {
                HeroBase hero = global::졶.WorldManager.singleton.GetHero(playersInDragon[i]);
                if (hero != null)
                {
                    if (hero.heroData.alive)
                    {
                        p_hitg_info_toc hitInfo = new p_hitg_info_toc()
                        {
                            id = playersInDragon[i],
                            pos = hero.position,
                            bodyPart = 0,
                            timeStamp = hero.lastRecvUDPTime
                        };
                        hitList.Add(hitInfo);
                    }
                    else
                    {
                        playersInDragon.RemoveAt(i);
                    }
                }
            }
            
            tos_fight_hit tos_hit = new tos_fight_hit
            {
                hitList = hitList.ToArray(),
                skillId = 10065,//龙炮伤害id
                atkIdx = -1,
                bullet_id = 605,
            };
            Global.Send(tos_hit);
            
            lasthitTime = Time.timeSinceLevelLoad;
        }
    }

    /// <summary>
    /// Records the collision without counting it or finishing, so physical contacts do not stop
    /// this projectile.
    /// </summary>
    protected override void OnCollisionEnter(Collision collision)
    {
        if (m_initParam.hero == null || m_initParam.hero.modelUnit == null)
            return;
        if (m_initParam.hero.modelUnit.IsColliderSelf(collision.gameObject.GetInstanceID()))
            return;//跳过自己
        
        m_collision = collision;
        m_hitPos = tranBullet.position;
    }
    
    /// <summary>
    /// Unsubscribes again on destroy, for an object that never reached OnMotionFinished.
    /// </summary>
    void OnDestroy()
    {
        GameDispatcher.RemoveEventListener<HeroBase, HeroBase>("player_killed", OnPlayerLost);
        GameDispatcher.RemoveEventListener("game_battle_round_start", OnRoundStart);
    }

    protected override void OnMotionFinished()
    {
        //使炮弹不继续工作
        m_outDistance = true;
        m_dragonGo.localScale = new Vector3(m_dragonGo.localScale.x, 0f,
            m_dragonGo.localScale.z);
            
        base.OnMotionFinished();
        playersInDragon.Clear();
        GameDispatcher.RemoveEventListener<HeroBase, HeroBase>("player_killed", OnPlayerLost);
        GameDispatcher.RemoveEventListener("game_battle_round_start", OnRoundStart);
    }
}
