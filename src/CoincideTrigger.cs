/*
 * Each physics step while any collider stays inside, the main hero's model is pushed horizontally
 * away from this trigger's centre.
 */
using System;
using UnityEngine;


public class CoincideTrigger : MonoBehaviour
{
    void Awake()
    {
        gameObject.layer = SGameSetting.LAYER_VALUE_COINCIDE_TRIGGER;
        Collider coll = gameObject.GetComponent<Collider>();
        coll.isTrigger = true;
    }

    void OnTriggerStay(Collider other)
    {
        if (HeroMain.singleton != null)
        {
            Vector3 dir = HeroMain.singleton.heroCtrl.modelUnitMain.transform.position - transform.position;
            dir.y = 0;
            dir.Normalize();
            // Normalize leaves a zero vector at zero, so a hero at the exact centre in x and z is
            // pushed backward from the direction it faces.
            if (dir == Vector3.zero)//圆心特殊处理
                dir = -HeroMain.singleton.heroCtrl.modelUnitMain.transform.forward;

            // 0.1 units per physics step, so at 50 steps per second the push is 5 units per
            // second.
            dir = dir * 0.1f;// 每次增加的系数
            HeroMain.singleton.heroCtrl.modelUnitMain.Move(dir, false);
        }
    }
}
