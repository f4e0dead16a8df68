/*
 * Fires a single dart toward the point found by a camera raycast, announcing each shot to the
 * server and spawning the local bullet with the same missile index. Held-fire handling is empty,
 * and Update only advances the action state for the main hero.
 */
using UnityEngine;
using CameraSystem;

internal class WeaponUnitSleepDart : WeaponUnitMissile
{
    public override void Update()
    {
        if (m_isHeroMain)
        {
            m_action.UpdateStatus();
        }
    }

    protected override void OnMouseContinuous()
    {
    }

    protected override void OneMissleFire(int firePose)
    {
        int index = SBulletBase.GetMissleIndex();
        // The first-view fire position is used both for the raycast and as the bullet's start, so
        // the bullet's direction is the hit point minus this position.
        Vector3 firePos = GetFirePosition(EUnitViewMode.FV);
        FireDirParam dirParam = CalcRayCastDir(firePos);
        tos_fight_atk atk = new tos_fight_atk()
        {
            firePose = firePose,
            fireDir = dirParam.hitPos,
            index = index,
            bullet_id = GetBulletData().ID,
            action = FirePositionCnt(),
            time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime
        };
        Global.Send(atk);
        SBulletManager.BulletFireParam fireParam = new SBulletManager.BulletFireParam()
        {
            firePos = firePos,
            fireDir = dirParam.hitPos - firePos,
            missleIndex = index,
            rotateAxis = CameraManager.singleton.rightCamera
        };
        SBulletBase bullet = GetBulletMgr().GetBullet(GetBulletData());
        bullet.Fire(fireParam);
    }

    protected override Ray GetFireRay()
    {
        // When the main hero has an assist-selected enemy, the ray is aimed at that enemy's center
        // instead of along the weapon's own ray.
        if (m_hero.isHeroMain && (m_hero as HeroMain).AssistSelectEnemy != null)
        {
            return CameraManager.singleton.GetRay((m_hero as HeroMain).AssistSelectEnemy.centerPos);
        }
        return GetWeaponPkg().GetFireRay(this);
    }
}
