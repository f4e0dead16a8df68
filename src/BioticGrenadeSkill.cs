/*
 * Fires this skill's grenade bullet, built from bullet config row 1109, through a bullet manager
 * that the skill owns. CastSkill refills the current weapon's ammo at once and schedules
 * MPUseBullet after the configured delay. MPUseBullet aims from the muzzle toward the camera's
 * ground hit, sends the attack to the server and fires a local bullet. Incoming attack packets
 * reach OnFightAtk or OnFightMultiAtk and go to OPUseBullet, which raycasts along the given
 * direction and fires a bullet without sending anything.
 */
using UnityEngine;

public class BioticGrenadeSkill : SkillBase
{
    /// <summary>
    /// Config row id looked up in Init; the same id is sent as bullet_id in MPUseBullet.
    /// </summary>
    int BulletId = 1109;
    ConfigBulletLine m_BulletinfoEx;
    /// <summary>
    /// Created in Init and released in Release, so every bullet this skill fires is drawn from this
    /// manager.
    /// </summary>
    private SBulletManager m_BulletMgrEx;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_BulletinfoEx = SGlobalConfig.bullet.GetLine(BulletId);
        m_BulletMgrEx = new SBulletManager();
        m_BulletMgrEx.Init(m_hero);
    }

    public override void Release()
    {
        base.Release();

        m_BulletMgrEx.Release();
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);

        // DelayTime is scaled by 0.001, so a DelayTime of 500 hands 0.5 to the timer. The ammo
        // refill below runs right away, before the bullet fires.
        TimerManager.SetTimeOut(m_BulletinfoEx.DelayTime * 0.001f, MPUseBullet, false);

        //ReloadAmmoComplete
        m_hero.weaponMgr.curWeapon.ReloadAmmoComplete(true);
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
    }

    internal override void OnFightMultiAtk(toc_fight_multi_atk packet)
    {
        base.OnFightMultiAtk(packet);
        // One bullet per entry, and here fireDir is passed on as a direction.
        for (var i = 0; i < packet.list.Length; ++i)
        {
            OPUseBullet(packet.list[i].fromPos, packet.list[i].fireDir);
        }
    }

    internal override void OnFightAtk(toc_fight_atk packet)
    {
        base.OnFightAtk(packet);
        var ff_pos = GetMissleFirePos(m_hero.isFV ? EUnitViewMode.FV : EUnitViewMode.TV);

        // The single-attack packet's fireDir has the muzzle position subtracted from it, so it is
        // treated as a world point. That matches the hit position MPUseBullet sends in that field.
        var dir = packet.fireDir - ff_pos;
        OPUseBullet(ff_pos, dir);
    }

    public void MPUseBullet()
    {
        // The timer can fire after the skill or hero was released or after the hero died; each of
        // these checks skips the shot.
        if (released || m_hero.released)
        {
            return;
        }

        if (!m_hero.heroData.alive)
        {
            return;
        }

        // The same missile index goes into both the packet and the local bullet.
        var missleIndex = SBulletBase.GetMissleIndex();
        var pos_96 = GetMissleFirePos(EUnitViewMode.FV);
        var fireParm = GetFireDir(pos_96);

        // fireDir carries the aim point (hitPos), not a direction. time is seconds since the
        // battle's client start time.
        tos_fight_atk send = new tos_fight_atk
        {
            firePose = Skillid,
            fireDir = fireParm.hitPos,
            index = missleIndex,
            bullet_id = BulletId,
            action = 0,
            time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
            type = 1,
        };
        NetClient.Send(send);


        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam();
        param.firePos = pos_96;
        param.fireDir = fireParm.fireDir;
        param.missleIndex = missleIndex;
        param.skillId = m_skillid;

        SBulletBase bullet = m_BulletMgrEx.GetBullet(m_BulletinfoEx);
        bullet.Fire(param);
    }

    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {
        var fireParm = GetFireDir(startPos, dir);
        var missleIndex = SBulletBase.GetMissleIndex();
        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam();
        param.firePos = startPos;
        param.fireDir = fireParm.fireDir;
        param.missleIndex = missleIndex;
        param.skillId = Skillid;
        SBulletBase bullet = m_BulletMgrEx.GetBullet(m_BulletinfoEx);
        bullet.Fire(param);
    }

    protected FireDirParam GetFireDir(Vector3 startPos)
    {
        FireDirParam param = new FireDirParam();
        RaycastHit raycastHit;
        var ray = CameraManager.singleton.ray;
        // Only the ground is tested, up to 1000 units along the camera ray. On a hit the bullet
        // heads from the muzzle to that point. On a miss it takes the camera ray's direction and
        // reports a point 50 units ahead of the camera slot.
        if (Physics.Raycast(ray, out raycastHit, 1000,
          MapLayerMask.groundMask))
        {
            param.rayHit = true;
            param.hitPos = raycastHit.point;
            param.fireDir = raycastHit.point - startPos;
        }
        else
        {
            param.rayHit = false;
            param.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50.0f;
            param.fireDir = ray.direction;
        }

        //辅助瞄准修正
        if (m_hero.isHeroMain && (m_hero as HeroMain).AssistSelectEnemy != null)
        {
            // Assist aim replaces only the direction, pointing it at the selected enemy's center.
            // hitPos keeps the raycast point, so the aim point sent in the packet does not change.
            param.fireDir = (m_hero as HeroMain).AssistSelectEnemy.centerPos - startPos;
        }

        return param;
    }

    protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
    {
        FireDirParam param = new FireDirParam();
        RaycastHit raycastHit;
        // Besides the ground, this ray can stop on hero models and on the bullet layer; the shift
        // is applied before the ORs. On a miss the given direction is kept. OPUseBullet reads only
        // fireDir.
        if (Physics.Raycast(startPos, dir, out raycastHit, 1000,
            MapLayerMask.groundMask | MapLayerMask.heroModelMask | 1 << SGameSetting.LAYER_VALUE_BULLET))
        {
            param.rayHit = true;
            param.hitPos = raycastHit.point;
            param.fireDir = raycastHit.point - startPos;
        }
        else
        {
            param.rayHit = false;
            param.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50.0f;
            param.fireDir = dir;
        }

        return param;
    }

    protected Vector3 GetMissleFirePos(EUnitViewMode viewModel)
    {
        Vector3 result;
        Transform transform = null;
        // Only the first configured fire slot is used. When no slot is configured or GetSlot
        // returns null, the hero's center is used instead.
        if (m_BulletinfoEx.GunFireSlot.Length > 0)
        {
            transform = m_hero.modelUnit.GetSlot(m_BulletinfoEx.GunFireSlot[0]);
        }
        if (transform == null)
        {
            result = m_hero.centerPos;
        }
        else
        {
            result = transform.position;
        }
        if (viewModel == EUnitViewMode.FV)
        {
            // In first-person the muzzle is seen through the first-person camera. Its screen point
            // is therefore turned back into the world through CameraManager's camera, with screen
            // z carrying the depth measured from the first-person camera.
            Vector3 pos2 = m_hero.fvCamera.WorldToScreenPoint(result);
            result = CameraManager.singleton.ScreenToWorldPoint(pos2);
        }
        return result;
    }
}
