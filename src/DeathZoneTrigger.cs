using System;
using UnityEngine;

public class DeathZoneTrigger : MonoBehaviour
{
    void Awake()
    {
        gameObject.layer = SGameSetting.LAYER_VALUE_MAINPLAYER_TRIGGER;
        Collider coll = gameObject.GetComponent<Collider>();
        coll.isTrigger = true;
    }

    void OnTriggerStay(Collider other)
    {
        // Lowercasing makes the "arm" prefix test ignore case.
        string name = other.gameObject.name.ToLower();
        if (name.StartsWith("arm"))
        {
            Vector3 hitPos = other.transform.position;
            ConfigBulletLine line = ConfigManager.GetConfig<ConfigBullet>().GetLine(1001);
            // One hit entry, always for the main hero's id, whichever "arm" collider triggered it.
            p_hitg_info_toc[] infoArr = new p_hitg_info_toc[1];
            p_hitg_info_toc info = new p_hitg_info_toc();
            info.id = BattleDataCenter.singleton.heroMainID;
            info.pos = hitPos;
            info.bodyPart = 2;
            info.timeStamp = HeroMain.singleton.lastRecvUDPTime;
            infoArr[0] = info;
            // The start, fire and hit positions are all the same point, and time counts from the
            // client start time in real seconds.
            NetLayer.Send(new tos_fight_fireg()
            {
                fromPos = hitPos,
                hitList = infoArr,
                index = 0,
                firePos = hitPos,
                bullet_id = line.ID,
                is_instance = true,
                time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
            });
        }
    }
}
