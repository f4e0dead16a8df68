/*
 * Fires one configured bullet (id 1009) for the local caster and replays it for remote casters. A
 * local cast goes CastSkill → MPUseBullet: it finds the muzzle point, raycasts from the camera ray
 * to find an aim point, sends a tos_fight_atk message carrying that point, and then fires a bullet
 * from the skill's own SBulletManager. Server echoes arrive through OnFightAtk or OnFightMultiAtk
 * and end in OPUseBullet, which casts from the muzzle point instead of the camera. Init must run
 * before any firing, because it sets up the bullet config and manager. Only the latest local
 * bullet is kept, so ClearState can reclaim it.
 */
using UnityEngine;

public class GravitySpewingSkill : SkillBase
{
    /// <summary>
    /// This bullet id is used for the config line lookup and is also sent as bullet_id in the
    /// attack message.
    /// </summary>
    private int m_flyBulletID = 1009;

    private ConfigBulletLine m_bl;

    /// <summary>
    /// Each skill instance owns this manager: Init creates it and Release releases it.
    /// </summary>
    private SBulletManager m_bm;
    /// <summary>
    /// Each local shot overwrites this field, so ClearState only reaches the most recent local
    /// bullet. Remote bullets are never stored here.
    /// </summary>
    private SBulletBase m_bullet;



    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bl = SGlobalConfig.bullet.GetLine(m_flyBulletID);
        m_bm = new SBulletManager();
        m_bm.Init(m_hero);
    }

    public override void Release()
    {
        base.Release();
        m_bm.Release();
    }
    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);
        MPUseBullet();
    }
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
    }
    public void MPUseBullet()
    {
        // Firing stops here if the skill or hero has been released or the hero is dead. In that
        // case nothing is sent and nothing is spawned.
        if (this.released || m_hero.released || !m_hero.heroData.alive)
            return;

        // The same missile index goes into the server message and the local bullet's fire
        // parameters.
        int index = SBulletBase.GetMissleIndex();
        Vector3 startPos = GetMissleFirePos(EUnitViewMode.FV);
        FireDirParam pm = GetFireDir(startPos);

        // fireDir is filled with the aim point (pm.hitPos), not a direction. time is measured from
        // the battle's client start time.
        var msg = new tos_fight_atk
        {
            firePose = Skillid,
            fireDir = pm.hitPos,
            index = index,
            bullet_id = m_flyBulletID,
            action = 0,
            time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,


            type = 1,
        };
        NetClient.Send(msg);
        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam
        {
            firePos = startPos,
            fireDir = pm.fireDir,
            missleIndex = index,
            skillId = m_skillid,

        };
        // The bullet comes from this skill's manager using the config line fetched in Init.
        m_bullet = m_bm.GetBullet(m_bl);
        m_bullet.Fire(param);
    }


    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
    }

    internal override void OnFightMultiAtk(toc_fight_multi_atk a)
    {
        base.OnFightMultiAtk(a);

        for (int i = 0; i < a.list.Length; i++)
        {
            // Each entry in the list fires its own bullet from its fromPos along its fireDir, and
            // every entry takes a new local index.
            OPUseBullet(a.list[i].fromPos, a.list[i].fireDir);
        }
    }
    internal override void OnFightAtk(toc_fight_atk a)
    {
        base.OnFightAtk(a);
        // The muzzle point is computed in first-person space when the hero is shown first-person,
        // and in third-person space otherwise.
        var camera = m_hero.isFV ? EUnitViewMode.FV : EUnitViewMode.TV;
        var startPos = GetMissleFirePos(camera);
        // The message's fireDir holds the aim point sent by MPUseBullet, so subtracting the start
        // gives a direction. For example, a start of (0,1,0) and a point of (0,1,10) give
        // (0,0,10).
        var dir = a.fireDir - startPos;
        OPUseBullet(startPos, dir);
    }

    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {
        // The final direction is re-derived from a raycast from startPos. The bullet gets a fresh
        // local index rather than one from the message.
        FireDirParam pm = GetFireDir(startPos, dir);
        int index = SBulletBase.GetMissleIndex();
        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam
        {
            firePos = startPos,
            fireDir = pm.fireDir,
            missleIndex = index,
            skillId = Skillid,


        };

        SBulletBase bullet = m_bm.GetBullet(m_bl);
        bullet.Fire(param);
    }
    /// <summary>
    /// This casts the camera's ray up to 1000 units against ground layers. On a hit, the direction
    /// runs from startPos to the hit point. On a miss, hitPos is 50 units ahead of the camera slot,
    /// and the direction is the camera ray's own direction applied from startPos.
    /// </summary>
    protected FireDirParam GetFireDir(Vector3 startPos)
    {
        FireDirParam pm = new FireDirParam();
        RaycastHit hit;
        Ray ray = CameraManager.singleton.ray;
        if (Physics.Raycast(ray, out hit, 1000, MapLayerMask.groundMask))
        {
            pm.rayHit = true;
            pm.hitPos = hit.point;
            pm.fireDir = hit.point - startPos;
        }
        else
        {
            pm.rayHit = false;
            pm.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50;
            pm.fireDir = ray.direction;
        }
        return pm;
    }
    /// <summary>
    /// The position starts at the hero's centre and is replaced by the weapon's first GunFireSlot
    /// position when the bullet config lists a slot.
    /// </summary>
    protected Vector3 GetMissleFirePos(EUnitViewMode viewModel)
    {
        Vector3 pos = m_hero.centerPos;
        if (m_bl.GunFireSlot.Length > 0)
            m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition(m_bl.GunFireSlot[0], out pos, this.heroModelUnit);
        // In first-person view, the point is projected to the screen through the hero's
        // first-person camera and back into the world through CameraManager. This keeps the muzzle
        // where it appears on screen.
        if (viewModel == EUnitViewMode.FV)
        {
            Vector3 mfp = m_hero.fvCamera.WorldToScreenPoint(pos);
            pos = CameraManager.singleton.ScreenToWorldPoint(mfp);
        }
        return pos;
    }

    /// <summary>
    /// This works like the camera overload but casts from startPos along dir. On a miss it keeps
    /// dir unchanged.
    /// </summary>
    protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
    {
        FireDirParam pm = new FireDirParam();
        RaycastHit hit;
        if (Physics.Raycast(startPos, dir, out hit, 1000, MapLayerMask.groundMask))
        {
            pm.rayHit = true;
            pm.hitPos = hit.point;
            pm.fireDir = hit.point - startPos;
        }
        else
        {
            pm.rayHit = false;
            pm.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50;
            pm.fireDir = dir;
        }
        return pm;
    }

    public override void ClearState()
    {
        base.ClearState();
        // The bullet is reclaimed and the reference cleared, so a second ClearState does nothing.
        if (m_bullet != null)
        {
            m_bullet.Reclaim();
            m_bullet = null;
        }
    }
}
