/*
 * Fires one BULLETID bullet per cast: CastSkill schedules MPUseBullet after the bullet line's
 * delay and reloads the current weapon. MPUseBullet aims from the camera ray, reports the shot to
 * the server and fires a local bullet. Shots from other heroes arrive through OnFightAtk or
 * OnFightMultiAtk and are replayed by OPUseBullet, which re-aims with its own raycast. Both paths
 * take bullets from the skill's own SBulletManager, which Release frees.
 */
using UnityEngine;

public class FlashbangSkill : SkillBase
{
    /// <summary>
    /// 子弹ID
    /// </summary>
	protected int BULLETID = 304;

    ConfigBulletLine m_bulletLine;
    SBulletManager m_bulletManager;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {    
        base.Init(skillID, hero,info);
        m_bulletLine = SGlobalConfig.bullet.GetLine(BULLETID);

        m_bulletManager = new SBulletManager();
        m_bulletManager.Init(m_hero);
    }

    public override void Release()
    {
        base.Release();
        m_bulletManager.Release();
    }
    /// <summary>
    /// DelayTime is in milliseconds: a value of 300 schedules the shot 0.3 s after the cast.
    /// </summary>
    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target,param);

        //详细的开枪逻辑引用技能操作
        TimerManager.SetTimeOut(m_bulletLine.DelayTime * 0.001f, MPUseBullet);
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

    /// <summary>
    /// 多发子弹拿服务器的位置
    /// </summary>
    /// <param name="toc"></param>
    internal override void OnFightMultiAtk(toc_fight_multi_atk toc)
    {
        base.OnFightMultiAtk(toc);
        // Each entry carries its own start position and direction, so bullets start where the
        // server says rather than at the local gun slot.
        for (int i = 0; i < toc.list.Length; i++)
        {
            OPUseBullet(toc.list[i].fromPos, toc.list[i].fireDir);
        }
    }

    /// <summary>
    /// Here the server's fireDir is a target point, matching the hitPos that MPUseBullet sends, so
    /// it is turned into a direction from the local fire position.
    /// </summary>
    internal override void OnFightAtk(toc_fight_atk toc)
    {
        base.OnFightAtk(toc);
        Vector3 startPos = GetMissleFirePos(m_hero.isFV ? EUnitViewMode.FV : EUnitViewMode.TV);
        Vector3 dir = toc.fireDir - startPos;
        OPUseBullet(startPos, dir);
    }

    /// <summary>
    /// Runs after the CastSkill timer, so it rechecks that the skill and hero are still live.
    /// </summary>
    public void MPUseBullet()
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }

        // The same missile index goes into the server message and the local bullet, so both refer
        // to one shot.
        int bulletIndex = SBulletBase.GetMissleIndex();
        Vector3 startPos = GetMissleFirePos(EUnitViewMode.FV);
        FireDirParam fireDirParam = GetFireDir(startPos);

        // fireDir carries the aimed point rather than a direction; time counts from the battle's
        // client start time.
        tos_fight_atk data = new tos_fight_atk { firePose = Skillid, fireDir = fireDirParam.hitPos, index = bulletIndex, bullet_id = BULLETID, action = 0, time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime, type = 1 };

        NetClient.Send(data);

        SBulletManager.BulletFireParam bulletData = new SBulletManager.BulletFireParam()
        {
            firePos = startPos,
            fireDir = fireDirParam.fireDir,
            missleIndex = bulletIndex,
            skillId=m_skillid
        };

        SBulletBase bullet = m_bulletManager.GetBullet(m_bulletLine);
        bullet.Fire(bulletData);
    }

    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {
        FireDirParam fireDirParam = GetFireDir(startPos, dir);
        int bulletIndex = SBulletBase.GetMissleIndex();

        SBulletManager.BulletFireParam bulletData = new SBulletManager.BulletFireParam()
        {
            firePos = startPos,
            fireDir = fireDirParam.fireDir,
            missleIndex = bulletIndex,
            skillId = Skillid
        };

        SBulletBase bullet = m_bulletManager.GetBullet(m_bulletLine);
        bullet.Fire(bulletData);
    }

    /// <summary>
    /// Casts the camera ray against ground layers up to 1000 units. On a miss, the reported point
    /// is 50 units ahead of the camera and the bullet follows the ray direction.
    /// </summary>
    protected FireDirParam GetFireDir(Vector3 startPos)
    {
        FireDirParam fireDirParam = new FireDirParam();
        RaycastHit hit;
        Ray ray = CameraManager.singleton.ray;
        if (Physics.Raycast(ray, out hit, 1000, MapLayerMask.groundMask))
        {
            fireDirParam.rayHit = true;
            fireDirParam.hitPos = hit.point;
            fireDirParam.fireDir = hit.point - startPos;
        }
        else
        {
            fireDirParam.rayHit = false;
            fireDirParam.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50f;
            fireDirParam.fireDir = ray.direction;
        }
        // Assist aim replaces only the direction, aiming from startPos at the selected enemy's
        // centre; hitPos keeps the raycast result.
        if (m_hero.isHeroMain && (m_hero as HeroMain).AssistSelectEnemy != null)
        {
            fireDirParam.fireDir = ((m_hero as HeroMain).AssistSelectEnemy.centerPos - startPos);
        }
        return fireDirParam;
    }

    /// <summary>
    /// Like the camera version, but casts from startPos along dir to replay another hero's shot; on
    /// a miss the given dir is kept.
    /// </summary>
    protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
    {
        FireDirParam fireDirParam = new FireDirParam();
        RaycastHit hit;
        if (Physics.Raycast(startPos, dir, out hit, 1000, MapLayerMask.groundMask))
        {
            fireDirParam.rayHit = true;
            fireDirParam.hitPos = hit.point;
            fireDirParam.fireDir = hit.point - startPos;
        }
        else
        {
            fireDirParam.rayHit = false;
            fireDirParam.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50f;
            fireDirParam.fireDir = dir;
        }
        return fireDirParam;
    }


    /// <summary>
    /// Starts from the first configured gun fire slot, or from the hero's centre when none is
    /// configured or found.
    /// </summary>
    protected Vector3 GetMissleFirePos(EUnitViewMode viewModel)
    {
        Vector3 pos;
        Transform slot = null;
        if (m_bulletLine.GunFireSlot.Length > 0)
        {
            slot = m_hero.modelUnit.GetSlot(m_bulletLine.GunFireSlot[0]);
        }
        if (slot == null)
        {
            pos = m_hero.centerPos;
        }
        else
        {
            pos = slot.position;
        }
        // In first-person view, the point is projected to the screen through the hero's FV camera
        // and back into the world through the main camera, keeping its screen position and depth
        // value.
        if (viewModel == EUnitViewMode.FV)
        {
            Vector3 worldToScreenPoint = m_hero.fvCamera.WorldToScreenPoint(pos);
            pos = CameraManager.singleton.ScreenToWorldPoint(worldToScreenPoint);
        }
        return pos;
    }

    protected override void OnEnded()
    {
        base.OnEnded();
    }
}
