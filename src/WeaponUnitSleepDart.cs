using UnityEngine;
using CameraSystem;

internal class WeaponUnitSleepDart : WeaponUnitMissile
{
    public override void Update()
    {
        if (m_isWorking)
        {
            m_status.UpdateStatus();
        }
    }

    protected override void UpdateFire()
    {
    }

    /// <summary>
    /// The same index goes to the server message and to the local bullet, so a later hit report can
    /// be matched to this shot.
    /// </summary>
    protected override void Fire(int firePose)
    {
        int index = SBulletBase.GetMissleIndex();
        Vector3 firePos = GetFirePos(EUnitViewMode.FV);
        FireDirParam dirParam = GetFireDir(firePos);
        tos_fight_atk atk = new tos_fight_atk()
        {
            firePose = firePose,
            fireDir = dirParam.hitPos,
            index = index,
            bullet_id = GetConfig().ID,
            action = GetActionId(),
            time = Time.realtimeSinceStartup - Global.Instance.gameRT.GetStartTime()
        };
        Global.Send(atk);
        SBulletManager.BulletFireParam fireParam = new SBulletManager.BulletFireParam()
        {
            firePos = firePos,
            fireDir = dirParam.hitPos - firePos,
            missleIndex = index,
            rotateAxis = CameraManager.singleton.rightCamera
        };
        SBulletBase bullet = GetBulletMgr().GetBullet(GetConfig());
        bullet.Fire(fireParam);
    }

    /// <summary>
    /// When the main hero has an assist-selected enemy, aim goes at that enemy's center instead of
    /// along the weapon's fire ray.
    /// </summary>
    protected override Ray GetAimRay()
    {
        if (m_owner.isHeroMain && (m_owner as HeroMain).AssistSelectEnemy != null)
        {
            return CameraManager.singleton.GetRay((m_owner as HeroMain).AssistSelectEnemy.centerPos);
        }
        return GetWeapon().GetFireRay(this);
    }
}
