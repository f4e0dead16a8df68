/*
 * Fires an uncharged arrow. Each shot takes a new missile index and sends a tos_fight_atk message
 * with that index and the aim point. It then fires a local bullet built from the same index, spawn
 * point and fire direction.
 */
using UnityEngine;

/// <summary>
/// 猫箭
/// </summary>
class WeaponUnitBoomArrowBow : WeaponUnitMissile
{
    /// <summary>
    /// Left empty, so this callback does nothing for this weapon unit.
    /// </summary>
    protected override void OnMouseContinuous()
    {
    }

    protected override void OneMissleFire(int firePose)
    {
        base.졭();

        int missileIndex = SBulletBase.GetMissleIndex();
        Vector3 bornPos = 졶(EUnitViewMode.FV);
        FireDirParam fireParam = 졶(bornPos);

        // 发射箭
        tos_fight_atk msg = new tos_fight_atk();
        msg.firePose = firePose;
        // The message carries the hit position, while the local bullet below uses the fire
        // direction.
        msg.fireDir = fireParam.hitPos;
        msg.index = missileIndex;
        msg.bullet_id = 졫().ID;
        msg.action = 젝();
        msg.time = Time.realtimeSinceStartup - global::졶.젗.졒졆.젛();
        global::졶.점.Send(msg);

        global::졶.젡 config = new global::졶.젡();
        config.졸좈 = bornPos;
        config.졸젗 = fireParam.fireDir;
        config.졸져 = missileIndex;
        config.졸졹 = 졪().isEnemy;
        config.졸졏 = 0;
        SBulletBase bullet = 젬().GetBullet(졫());
        bullet.Fire(config);
    }
}
