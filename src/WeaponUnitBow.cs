/*
 * Fires the charged bow shot. Firing sends a tos_fight_poweroff message with the release time read
 * from SHanzoSkillManager, then fires a local bullet configured with the charge duration.
 * NoticeHit builds the same kind of bullet for a shot reported in a toc_fight_atk message. Init
 * must run before either, because both paths read the skill manager it caches.
 */
using UnityEngine;

/// <summary>
/// 黑影-弓
/// </summary>
class WeaponUnitBow : WeaponUnitMissile
{
    SHanzoSkillManager m_skillMgr;

    public override void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
    {
        base.Init(weapon, bulletID, weaponIndex);
        m_skillMgr = 젠젮.skillMgr as SHanzoSkillManager;
    }

    protected override void OnMouseContinuous()
    {
    }

    protected override void OneMissleFire(int firePose)
    {
        base.졭();

        int missileIndex = SBulletBase.GetMissleIndex();
        Vector3 bornPos = 졶(EUnitViewMode.FV);
        FireDirParam fireParam = 졶(bornPos);

        //모델 상태 복원
        젠젮.modelUnit.aniCtrl.졶("poweron", false);

        // 发射箭
        tos_fight_poweroff msg = new tos_fight_poweroff();
        msg.fireDir = fireParam.fireDir;
        // The pose is sent as 1 regardless of the firePose argument.
        msg.firePose = 1;
        msg.timeStamp = m_skillMgr.GetPowerOffTime();
        msg.bullet_id = 졫().ID;
        global::졶.점.Send(msg);

        global::졶.젡 config = new global::졶.젡();
        config.졸좈 = bornPos;
        config.졸젗 = fireParam.fireDir;
        config.졸져 = missileIndex;
        config.졸졹 = 졪().isEnemy;
        config.졸졏 = m_skillMgr.GetPowerOnDuration();
        SBulletBase bullet = 젬().GetBullet(졫());
        bullet.Fire(config);
    }

    internal override void NoticeHit(toc_fight_atk msg)
    {
        // The index passed to UnitFire becomes -1 when the condition holds, but the bullet config
        // still takes msg.index below.
        int index = 졘() ? -1 : msg.index;
        졈().UnitFire(this, index);

        Vector3 bornPos = 졶((EUnitViewMode)(졘() ? 1 : 2));

        global::졶.젡 config = new global::졶.젡();
        config.졸좈 = bornPos;
        config.졸젗 = msg.fireDir;
        config.졸져 = msg.index;
        config.졸졹 = 졪().isEnemy;
        // The duration comes from the local skill manager, not from the received message.
        config.졸졏 = m_skillMgr.GetPowerOnDuration();
        SBulletBase bullet = 젬().GetBullet(졫());
        bullet.Fire(config);
    }
}
