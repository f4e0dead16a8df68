/*
 * A single missile launch is replaced with four base launches, scheduled by timer at 0, 0.15, 0.3
 * and 0.45 seconds, each passing the bullet ID as the bullet type.
 */
using UnityEngine;

public class WeaponUnitMissile_LingYin : WeaponUnitMissile
{
    protected override void OneMissleFire(int bulletType)
    {
        int num = this.GetBulletData().RepeatCount;
        num = ((num <= 4) ? num : 4);
        for (int i = 0; i < 4; i++)
        {
            float time = (float)i * 0.15f;
            TimerManager.SetTimeOut(time, new System.Action<object>(this.DelayedFire), this.GetBulletID(), false);
        }
    }

    private void DelayedFire(object bulletType)
    {
        int type = (int)bulletType;
        base.OneMissleFire(type);
    }
}
