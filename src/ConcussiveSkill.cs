/*
 * Fires this skill's bullet (config id 202) for the local player and replays it for remote
 * players. Locally, MPUseSkill waits the configured delay. MPUseBullet then aims with a camera
 * raycast, sends the aimed point to the server in tos_fight_atk and fires a bullet at once.
 * Attacks reported by the server through OnFightAtk or OnFightMultiAtk are replayed through
 * OPUseBullet. Both paths take their bullets from one SBulletManager, which Init creates and
 * Release releases, and both read the muzzle position from GetMissleFirePos.
 */
using UnityEngine;

public class ConcussiveSkill : SkillBase
{
	int m_idBullet = 202;  // 子弹

	private ConfigBulletLine m_bulletCfg;
	SBulletManager m_mgrBullet;

	#region 基类方法重载
	public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
	{
		base.Init(skillID, hero, info);
		m_bulletCfg = SGlobalConfig.bullet.GetLine(m_idBullet);
		m_mgrBullet = new SBulletManager();
		m_mgrBullet.Init(m_hero);
	}

	public override void Release()
	{
		base.Release();
		m_mgrBullet.Release();
	}

	public override void CastSkill(int[] target = null, CDict param = null)
	{
		base.CastSkill(target, param);
	}

	public override void MPUseSkill(float[] pos, int[] target_ids)
	{
		base.MPUseSkill(pos, target_ids);
		// DelayTime is in milliseconds and is scaled to seconds, so a value of 300 gives a 0.3 s
		// timeout before the shot.
		TimerManager.SetTimeOut(m_bulletCfg.DelayTime * 0.001f, MPUseBullet);
	}
	public override void OPUseSkill(float[] pos, int[] target_ids)
	{
		base.OPUseSkill(pos, target_ids);
	}

	internal override void OnFightMultiAtk(toc_fight_multi_atk _atkdata)
	{
		base.OnFightMultiAtk(_atkdata);
		for (int i = 0; i < _atkdata.list.Length; i++)
		{
			// Each entry carries its own start position and direction, so no muzzle lookup or
			// subtraction is done here.
			OPUseBullet(_atkdata.list[i].fromPos, _atkdata.list[i].fireDir);
		}
	}

	internal override void OnFightAtk(toc_fight_atk _atkdata)
	{
		base.OnFightAtk(_atkdata);
		// The muzzle is read in the view mode this hero is currently in, while the local path
		// always uses FV.
		Vector3 startPos = GetMissleFirePos(m_hero.isFV ? EUnitViewMode.FV : EUnitViewMode.TV);
		// 为了兼容历史代码：此处需要补偿度减去了startPos，所以补回startPos
		Vector3 dir = _atkdata.fireDir - startPos;
		OPUseBullet(startPos, dir);
	}
	#endregion

	#region 技能的发射释放
	public void MPUseBullet()
	{
		//碰撞协议处理
		if (released || m_hero.released)
			return;
		if (!m_hero.heroData.alive)
			return;

		int fireIndex = SBulletBase.GetMissleIndex();
		Vector3 startPos = GetMissleFirePos(EUnitViewMode.FV);   // 使用FV射线起始位置

		// 发射方向
		FireDirParam fireDir = GetFireDir(startPos);

		// 发送技能
		tos_fight_atk atk = new tos_fight_atk
		{
			firePose = Skillid,
			fireDir = fireDir.hitPos,
			index = fireIndex,
			bullet_id = m_idBullet,
			action = 0, 
			time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
			type = 1
		};
		// The server gets the aimed hit point, not a direction, in fireDir. The time field is
		// seconds since the client's battle start.
		NetClient.Send(atk);

		// 发射
		SBulletManager.BulletFireParam bulletParam = new SBulletManager.BulletFireParam
		{
			firePos = startPos,
			fireDir = fireDir.fireDir,
			missleIndex = fireIndex,
			skillId = m_skillid
		};

		SBulletBase bullet = m_mgrBullet.GetBullet(m_bulletCfg);
		m_hero.weaponMgr.curWeapon.modelUnitMgr.PlayFire(m_bulletCfg, 0, true);
		bullet.Fire(bulletParam);
		
	}
	// 远程服务器表现
	public void OPUseBullet(Vector3 startPos, Vector3 dir)
	{
		// Re-aims from the given start along dir against the same layers as the local shot. On a
		// miss the supplied direction is kept.
		FireDirParam fireDir = GetFireDir(startPos, dir);
		int fireIndex = SBulletBase.GetMissleIndex();
		SBulletManager.BulletFireParam bulletParam = new SBulletManager.BulletFireParam
		{
			firePos = startPos,   // used FPS camera raycast position
			fireDir = fireDir.fireDir,
			missleIndex = fireIndex,
			skillId = Skillid
		};
		SBulletBase bullet = m_mgrBullet.GetBullet(m_bulletCfg);
		m_hero.weaponMgr.curWeapon.modelUnitMgr.PlayFire(m_bulletCfg, 0, true);
		bullet.Fire(bulletParam);
	}
	#endregion

	#region private helper
	/// <summary>
	/// 以当前发射点，计算射线，命中点
	/// startPos 是msg需要的，所以外面计算好传进来
	/// </summary>
	/// <param name="startPos"></param>
	/// <returns></returns>
	protected FireDirParam GetFireDir(Vector3 startPos)
	{
		FireDirParam result = new FireDirParam();
		RaycastHit hit;

		// Aims along the main camera's ray, up to 1000 units, against hero models and ground. On a
		// hit the bullet heads from the muzzle to the hit point, which is not normalised, so it
		// converges on what the crosshair covers. On a miss the hit point is placed 50 units ahead
		// of the camera slot and the bullet flies parallel to the camera ray.
		Ray ray = CameraManager.singleton.ray;
		// 射线击中物体
		if (Physics.Raycast(ray, out hit, 1000f, MapLayerMask.heroModelMask | MapLayerMask.groundMask))
		{
			result.rayHit = true;
			result.hitPos = hit.point;
			result.fireDir = hit.point - startPos;
		}
		// 射线未击中物体
		else
		{
			result.rayHit = false;
			result.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50f;
			result.fireDir = ray.direction;
		}
		return result;
	}

	/// <summary>
	/// 以指定方向。计算射线命中点
	/// </summary>
	/// <param name="dir"></param>
	/// <returns></returns>
	protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
	{
		FireDirParam result = new FireDirParam();
		RaycastHit hit;

		// On a miss hitPos still comes from the local camera, while fireDir keeps the supplied
		// direction.
		if (Physics.Raycast(startPos, dir, out hit, 1000f, MapLayerMask.heroModelMask 
			| MapLayerMask.groundMask))
		{
			result.rayHit = true;
			result.hitPos = hit.point;
			result.fireDir = hit.point - startPos;
		}
		else
		{
			result.rayHit = false;
			result.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50f;
			result.fireDir = dir;
		}
		return result;
	}


	/// <summary>
	/// 返回发射点的世界坐标位置
	/// </summary>
	/// <param name="viewModel"></param>
	/// <returns></returns>
	protected Vector3 GetMissleFirePos(EUnitViewMode viewModel)
	{
		Vector3 worldPos;
		// The muzzle is the weapon model's first GunFireSlot; if that slot can't be found, the
		// hero's centre is used.
		if (!m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition(
			m_bulletCfg.GunFireSlot[0], out worldPos))
		{
			worldPos = m_hero.centerPos;
		}
		if (viewModel == EUnitViewMode.FV)
		{
			Vector3 screenPos = m_hero.fvCamera.WorldToScreenPoint(worldPos);
			worldPos = CameraManager.singleton.ScreenToWorldPoint(screenPos);
		}
		return worldPos;
	}
	#endregion
}
