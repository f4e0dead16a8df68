/*
 * Fires a four-bullet volley built from four bullet configs, all spawned through one
 * SBulletManager owned by the skill. MPUseSkill schedules four timers: Fly2 at 0.667 s, Fly after
 * the first config's DelayTime, and Fly3 and Fly4 at 1 s. Each of these sends a tos_fight_atk and
 * launches a bullet locally. centerdir, set by Fly and by OnFightAtk, offsets the launch points of
 * the other shots. OnFightAtk and OnFightMultiAtk rebuild the volley from received messages, using
 * the shared cnt counter to pick the offset and config per message. ClearState cancels pending
 * timers and reclaims bullets still held.
 */
using UnityEngine;

class DragonSkill : SkillBase
{
    /// <summary>
    /// Bullet config IDs read in Init; missile is also sent as bullet_id in every Fly* message.
    /// </summary>
    private int missile = 604;
    private int missile2 = 606;
	private ConfigBulletLine m_bulletCfg;
	private ConfigBulletLine m_bulletCfg2;
	private ConfigBulletLine m_bulletCfg3;
	private ConfigBulletLine m_bulletCfg4;
    private SBulletManager m_bulletMgr;
    private Vector3 centerdir;
    private SBulletBase m_bullet;
    private SBulletBase m_bullet2;
    private SBulletBase m_bullet3;
    private SBulletBase m_bullet4;
    /// <summary>
    /// Loads the four bullet configs and creates the bullet manager this skill owns; Release frees
    /// that manager.
    /// </summary>
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bulletCfg2 = SGlobalConfig.bullet.GetLine(missile2);
        m_bulletCfg = SGlobalConfig.bullet.GetLine(missile);
        m_bulletCfg3 = SGlobalConfig.bullet.GetLine(607);
        m_bulletCfg4 = SGlobalConfig.bullet.GetLine(608);
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(m_hero);
    }

    public override void Release()
    {
        base.Release();
        m_bulletMgr.Release();
    }

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        m_hero.modelUnit.aniCtrl.PlayComplexaction("poweron", false);
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();
        m_hero.modelUnit.aniCtrl.PlayComplexaction("poweron", true);
    }

    /// <summary>
    /// Position in the four-step cycle shared by OnFightAtk and OnFightMultiAtk, wrapping from 3
    /// back to 0, so one missed message shifts which config every later shot uses.
    /// </summary>
    int cnt;
    internal override void OnFightMultiAtk(toc_fight_multi_atk msg)
    {
        base.OnFightMultiAtk(msg);
        // Each list entry advances cnt, and an entry at cnt 0 spawns nothing; a four-entry list
        // starting at cnt 0 fires configs 2, 3 and 4 and ends back at 0.
        for (int index = 0; index < msg.list.Length;index++)
        {
            if (cnt == 1)
            {
                Fire(msg.list[index].fromPos, msg.list[index].fireDir, m_bulletCfg2);
            }
            if (cnt == 2)
            {
                Fire(msg.list[index].fromPos, msg.list[index].fireDir, m_bulletCfg3);
            }
            if (cnt == 3)
            {
                Fire(msg.list[index].fromPos, msg.list[index].fireDir, m_bulletCfg4);
            }
            cnt++;
            if (cnt == 4)
            {
                cnt = 0;
            }
        }
    }
    internal override void OnFightAtk(toc_fight_atk msg)
    {
        base.OnFightAtk(msg);
        // At cnt 0 this only records the aim direction from the launch point to the received
        // target; no bullet is spawned for that step.
        Vector3 castPos = GetBulletPos(m_hero.isFV?EUnitViewMode.FV:EUnitViewMode.TV);
        if (cnt == 0)
        {
            centerdir = msg.fireDir - castPos;
        }
        if (cnt == 1)
        {
            // Falls back to the hero centre when the weapon has no SlotFire slot, then steps 2
            // units along centerdir, the same offset Fly2 uses.
            if (!m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition("SlotFire", out castPos, m_hero.modelUnit))
            { castPos = m_hero.centerPos; }
            castPos += centerdir.normalized * 2f;
            Vector3 fireDir = msg.fireDir - castPos;
            Fire(castPos, fireDir, m_bulletCfg2);
        }
        if (cnt == 2)
        {
            // Lifts the aim by 0.05 on y before normalising, then moves 8 units forward, matching
            // Fly3.
            castPos += (centerdir + new Vector3(0, 0.05f, 0)).normalized * 8;
            Vector3 fireDir = msg.fireDir - castPos;
            Fire(castPos, fireDir, m_bulletCfg3);
        }
        if (cnt == 3)
        {
            // Moves 8 units back along centerdir lowered by 0.13, matching Fly4; this shot keeps
            // centerdir as its direction.
            castPos -= (centerdir - new Vector3(0, 0.13f, 0)).normalized * 8;
            Vector3 fireDir = msg.fireDir - castPos;
            Fire(castPos, centerdir, m_bulletCfg4);
        }
        cnt++;
        if (cnt == 4)
        {
            cnt = 0;
        }
    }

    /// <summary>
    /// Timer handles from TimerManager.SetTimeOut; each Fly* zeroes its own handle after running,
    /// so ClearState removes only timers still pending.
    /// </summary>
    private int _stateDalay;
    private int _stateAttackHurt;
    private int _stateAttackHurt2;
    private int _stateAttackHurt3;

    public override void MPUseSkill(float[] outDamageRate, int[] buff)
    {
        base.MPUseSkill(outDamageRate, buff);
        _stateDalay = TimerManager.SetTimeOut(0.667f, Fly2);
        // DelayTime scaled by 0.001 gives seconds, so a value of 500 runs Fly after 0.5 s.
        _stateAttackHurt = TimerManager.SetTimeOut(m_bulletCfg.DelayTime * 0.001f, Fly);
        _stateAttackHurt2 = TimerManager.SetTimeOut(1, Fly3);
        _stateAttackHurt3 = TimerManager.SetTimeOut(1, Fly4);
    }
    /// <summary>
    /// Each Fly* returns early once the skill or hero is released or the hero is dead, because its
    /// timer can fire after that. Fly aims along the camera ray, stores that direction in centerdir
    /// for the other shots, and launches 6 units ahead of the fire slot.
    /// </summary>
    public void Fly()
    {
        if (released || m_hero.released || !m_hero.heroData.alive) return;
        int idx = SBulletBase.GetMissleIndex();
        Vector3 castPos = GetBulletPos(EUnitViewMode.FV);
        FireDirParam dirParam = CalcRayCastDir(castPos);
        centerdir = dirParam.fireDir;
        castPos += dirParam.fireDir.normalized * 6;
        // The server receives the point 50 units ahead of the camera from CalcRayCastDir, not the
        // launch point.
        NetClient.Send(new tos_fight_atk { firePose = Skillid, fireDir = dirParam.hitPos, index = idx, bullet_id = missile, action = 0, time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime, type = 1 });
        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam()
        {
            firePos = castPos,
            fireDir = dirParam.fireDir,
            missleIndex = idx,
            skillId = m_skillid,
        };
        m_bullet = m_bulletMgr.GetBullet(m_bulletCfg);
        m_bullet.Fire(param);
        _stateAttackHurt = 0;
    }
    public void Fly2()
    {
        if (released || m_hero.released || !m_hero.heroData.alive) return;
        int idx = SBulletBase.GetMissleIndex();
        Vector3 castPos = GetBulletPos(EUnitViewMode.FV);
        // GetSlotPosition writes castPos through out, so the GetBulletPos value is replaced on
        // success and the hero centre is used on failure.
        if (!m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition("SlotFire", out castPos, m_hero.modelUnit))
        { castPos = m_hero.centerPos; }
        castPos += centerdir.normalized * 2f;
        FireDirParam dirParam = CalcRayCastDir(castPos);
        NetClient.Send(new tos_fight_atk { firePose = Skillid, fireDir = dirParam.hitPos, index = idx, bullet_id = missile, action = 0, time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime, type = 1 });



        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam()
        {
            firePos = castPos,
            fireDir = centerdir+new Vector3(0,0.05f,0),
            missleIndex = idx,
            skillId = m_skillid,
        };
        m_bullet2 = m_bulletMgr.GetBullet(m_bulletCfg2);
        m_bullet2.Fire(param);
        _stateDalay = 0;
    }
    public void Fly3()
    {
        if (released || m_hero.released || !m_hero.heroData.alive) return;
        int idx = SBulletBase.GetMissleIndex();
        Vector3 castPos = GetBulletPos(EUnitViewMode.FV);
        FireDirParam dirParam = CalcRayCastDir(castPos);
        castPos += (centerdir + new Vector3(0, 0.05f, 0)).normalized * 8;
		NetClient.Send(new tos_fight_atk { firePose = Skillid, fireDir = dirParam.hitPos, index = idx, bullet_id = missile, action = 0, time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime, type = 1 });

        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam()
        {
            firePos = castPos,
            fireDir = dirParam.fireDir,
            missleIndex = idx,
            skillId = m_skillid,
        };
        m_bullet3 = m_bulletMgr.GetBullet(m_bulletCfg3);
        m_bullet3.Fire(param);
        _stateAttackHurt2 = 0;
    }

    public void Fly4()
    {
        if (released || m_hero.released || !m_hero.heroData.alive) return;
        int idx = SBulletBase.GetMissleIndex();
        Vector3 castPos = GetBulletPos(EUnitViewMode.FV);
        FireDirParam dirParam = CalcRayCastDir(castPos);
        castPos -= (centerdir - new Vector3(0, 0.13f, 0)).normalized * 8;
        NetClient.Send(new tos_fight_atk { firePose = Skillid, fireDir = dirParam.hitPos, index = idx, bullet_id = missile, action = 0, time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime, type = 1 });
        SBulletManager.BulletFireParam param = new SBulletManager.BulletFireParam()
        {
            firePos = castPos,
            fireDir = dirParam.fireDir,
            missleIndex = idx,
            skillId = m_skillid,
        };
        m_bullet4 = m_bulletMgr.GetBullet(m_bulletCfg4);
        m_bullet4.Fire(param);
        _stateAttackHurt3 = 0;
    }

    /// <summary>
    /// Spawns one bullet for a rebuilt shot by raycasting from castPos along the given direction
    /// and aiming at the ground hit, if any. Unlike Fly*, it sends nothing to the server, and it
    /// stores the bullet in m_bullet, replacing any earlier reference there.
    /// </summary>
    public void Fire(Vector3 castPos, Vector3 centerdir, ConfigBulletLine cfg) {

        FireDirParam dirParam = CalcRayCastDir(castPos, centerdir);
       int localindex = SBulletBase.GetMissleIndex();
        SBulletManager.BulletFireParam localParam = new SBulletManager.BulletFireParam()
        {
            firePos = castPos,
            fireDir = dirParam.fireDir,
            missleIndex = localindex,
            skillId = Skillid,
        };
        m_bullet = m_bulletMgr.GetBullet(cfg);
        m_bullet.Fire(localParam);
    }

	


	/// <summary>
	/// Ignores castPos. The direction is the camera ray, and the hit point is always 50 units ahead
	/// of the camera slot, with rayHit false.
	/// </summary>
	protected FireDirParam CalcRayCastDir(Vector3 castPos)
	{
        FireDirParam result = new FireDirParam();
        Ray ray = CameraManager.singleton.ray;
        result.rayHit = false;
        result.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50;
        result.fireDir = ray.direction;
        return result;
    }

    /// <summary>
    /// Raycasts up to 1000 units against ground layers. On a hit the bullet aims from castPos at
    /// the hit point; otherwise it keeps the given direction and reports the camera's 50-unit
    /// point.
    /// </summary>
    protected FireDirParam CalcRayCastDir(Vector3 castPos, Vector3 centerdir)
    {
        //stores return result
        FireDirParam result = new FireDirParam();

        RaycastHit rayHit;
        if (Physics.Raycast(castPos, centerdir, out rayHit, 1000, MapLayerMask.groundMask))
        {
            //击中
            result.rayHit = true;
            result.hitPos = rayHit.point;
            result.fireDir = rayHit.point - castPos;
        }
        else
        {
            result.rayHit = false;
            //没击中
            result.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50;
            result.fireDir = centerdir;
        }
        return result;
    }

    //获取武器子弹发射坐标
    protected Vector3 GetBulletPos(EUnitViewMode viewMode)
    {
        Vector3 castPos;
        Transform TFireSlot = null;

        if (m_bulletCfg.GunFireSlot.Length > 0)
            TFireSlot = m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlot(m_bulletCfg.GunFireSlot[0]);

        if (TFireSlot == null)
        {
            castPos = m_hero.centerPos;
        }
        else
        {
            castPos = TFireSlot.position;
        }
        return castPos;
    }

    protected override void OnEnded()
    {
        base.OnEnded();
    }

    /// <summary>
    /// Cancels only timers whose handles are non-zero and reclaims each held bullet, nulling the
    /// fields so a second call does nothing more.
    /// </summary>
    public override void ClearState()
    {
        base.ClearState();
        if (_stateDalay != 0) { TimerManager.RemoveTimeOut(_stateDalay); }
        if (_stateAttackHurt != 0) { TimerManager.RemoveTimeOut(_stateAttackHurt); }
        if (_stateAttackHurt2 != 0) { TimerManager.RemoveTimeOut(_stateAttackHurt2); }
        if (_stateAttackHurt3 != 0) { TimerManager.RemoveTimeOut(_stateAttackHurt3); }
        if (m_bullet != null) { m_bullet.Reclaim(); m_bullet = null; }
        if (m_bullet2 != null) { m_bullet2.Reclaim(); m_bullet2 = null; }
        if (m_bullet3 != null) { m_bullet3.Reclaim(); m_bullet3 = null; }
        if (m_bullet4 != null) { m_bullet4.Reclaim(); m_bullet4 = null; }

    }
}
