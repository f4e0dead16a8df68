/*
 * Missile unit that fans a burst sideways. Each shot turns the fire ray by the AngleOffSet entry
 * for its place in the burst, -6, 0 and then 6 degrees, about the camera target's up axis. Shots
 * replayed from NoticeHit aim at the received point and set no rotate axis.
 */
using UnityEngine;

class WeaponUnitShuriken : WeaponUnitMissile
{
    float[] AngleOffSet = { -6.0f, 0.0f, 6.0f };

    protected override void OneMissleFire(int index)
    {
        BaseGunFire();
        int theIndex = SBulletBase.GetMissleIndex();
        Vector3 castPos = GetFirePosition(EUnitViewMode.FV);
        // A single shot leaves currRepeatCount at 0 and so takes the -6 degree entry.
        FireDirParam dirParam = CalcRayCastDir(AngleOffSet[currRepeatCount]);
        NetClient.Send(new tos_fight_atk { firePose = index, fireDir = dirParam.hitPos, index = theIndex, bullet_id = GetBulletData().ID, action = FirePositionCnt(), time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime, seq = currRepeatCount });
        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam()
        {
            firePos = castPos,
            fireDir = dirParam.hitPos - castPos,
            hasClip = dirParam.rayHit,
            clipPos = dirParam.hitPos,
            missleIndex = theIndex,
            rotateAxis = CameraManager.singleton.rightCamera
        };
        SBulletBase bullet = GetBulletMgr().GetBullet(GetBulletData());
        bullet.Fire(param);
    }

    internal override void NoticeHit(toc_fight_atk msg)
    {
        base.NoticeHit(msg);
        Vector3 castPos = GetFirePosition(isFV() ? EUnitViewMode.FV : EUnitViewMode.TV);
        Vector3 fireDir = msg.fireDir - castPos;
        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam()
        {
            firePos = castPos,
            fireDir = fireDir
        };
        SBulletBase bullet = GetBulletMgr().GetBullet(GetBulletData());
        bullet.Fire(param);
    }

    protected FireDirParam CalcRayCastDir(float offset)
    {
        //stores return result
        FireDirParam result = new FireDirParam();
        Vector3 up = m_hero.modelUnit.sceneCameraTarget.up;
        RaycastHit rayHit;
        Ray ray = GetFireRay();
        ray.direction = Quaternion.AngleAxis(offset, up) * ray.direction;
        if (Physics.Raycast(ray, out rayHit, 1000, MapLayerMask.groundMask))
        {
            //击中
            result.rayHit = true;
            result.hitPos = rayHit.point;
            result.fireDir = ray.direction;
        }
        else
        {
            result.rayHit = false;
            //没击中
            result.hitPos = CameraManager.singleton.positionSlot + (Quaternion.AngleAxis(offset, up) * CameraManager.singleton.forwardCamera).normalized * 50;
            result.fireDir = ray.direction;
        }
        return result;
    }

}
