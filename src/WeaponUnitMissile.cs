/*
 * Weapon unit that launches projectile bullets from its own SBulletManager. Fire advances a 0–999
 * shot index and either launches one missile or starts a burst, in which RepeateFire fires one
 * missile and re-arms a timer every RepeatInterval until the count is reached. Each missile sends
 * a tos_fight_atk carrying the aim point, then spawns a local bullet. NoticeHit replays received
 * shots toward the point that was sent. SwitchOff and Release cancel a pending burst.
 */
using UnityEngine;

public class WeaponUnitMissile : WeaponUnit
{
    private SBulletManager m_bulletMgr;
	protected int m_bulletIndex;

    /// <summary>
    /// Burst state: shots fired so far, shots planned, and the pending timer handle, which is 0
    /// when none is pending.
    /// </summary>
    protected int currRepeatCount = 0;

    protected int toRepeatCount = 0;

    protected int mRepeateTimerID = 0;


	public override void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
	{
		base.Init(weapon, bulletID, weaponIndex);
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(this);
	}

	public override void Release()
	{
        m_bulletMgr.Release();
        ResetRepeateMissile();
		base.Release();
	}

    public override void PreloadBulletEffect()
	{
        PreLoadUtil.PreLoadMissileBullet(GetBulletData(), m_bulletMgr, m_hero);
	}

	protected override void Fire()
	{
		base.Fire();
		// Wraps after 999, so shot 1000 reuses index 0; every shot in one burst sends this same
		// value as firePose.
		m_bulletIndex = (m_bulletIndex+1)%1000;
        currRepeatCount = 0;
        if (GetBulletData().RepeatCount <= 1) {
            OneMissleFire(m_bulletIndex);
            return;
        }
        // Burst length is capped by the rounds left in the clip; with RepeatCount 3 and 2 rounds, two
        // shots fire.
        toRepeatCount = (GetWeaponData().ammo >= GetBulletData().RepeatCount) ? GetBulletData().RepeatCount : GetWeaponData().ammo;
        RepeateFire(m_bulletIndex);
	}

    /// <summary>
    /// Empty override keeps the base fire effects from running once per trigger. OneMissleFire
    /// calls base.GunFire once per missile instead, and BaseGunFire exposes that call to
    /// subclasses.
    /// </summary>
    protected override void GunFire() {
    }

    protected void BaseGunFire()
    {
        base.GunFire();
    }

    private void ResetRepeateMissile()
    {
        if (mRepeateTimerID != 0)
        {
            TimerManager.RemoveTimeOut(mRepeateTimerID);
        }
        mRepeateTimerID = 0;
        currRepeatCount = 0;
        toRepeatCount = 0;
    }

    protected virtual void RepeateFire(int index) {
        // Stops the burst if the unit was released or the hero died before the timer fired. With
        // toRepeatCount 3, shots go out at 0, at RepeatInterval and at twice that, and then the
        // state clears.
        if (m_hasRelease || !m_hero.heroData.alive) return;
        OneMissleFire(index);
        if (++currRepeatCount < toRepeatCount)
        {
            mRepeateTimerID = TimerManager.SetTimeOut(GetBulletData().RepeatInterval, ()=>{ RepeateFire(index); });
            return;
        }
        mRepeateTimerID = 0;
        currRepeatCount = 0;
        toRepeatCount = 0;
    }

	protected virtual void OneMissleFire(int index)
	{
		base.GunFire();
		int theIndex = SBulletBase.GetMissleIndex();
		Vector3 castPos = GetFirePosition(EUnitViewMode.FV);
        FireDirParam dirParam = CalcRayCastDir(castPos);
        // seq carries the shot's position within the burst, 0 for a single shot.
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
            fireDir = fireDir,
            rotateAxis = m_hero.modelUnit.transform.right
        };
        SBulletBase bullet = GetBulletMgr().GetBullet(GetBulletData());
        bullet.Fire(param);
	}

    protected FireDirParam CalcRayCastDir(Vector3 castPos)
	{
		//stores return result
		FireDirParam result = new FireDirParam();

		RaycastHit rayHit;
		Ray ray = GetFireRay();
		// Raycasts the weapon's fire ray up to 1000 units against ground layers. Without a hit,
		// the aim point falls back to 50 units ahead of the camera slot; fireDir is the ray
		// direction either way.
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
			result.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50;
			result.fireDir = ray.direction;
		}
		return result;
	}


	public override void SwitchOff()
    {
        base.SwitchOff();
        ResetRepeateMissile();
    }

    public override bool OnCoolDown()
    {
        return base.OnCoolDown();
    }

    protected SBulletManager GetBulletMgr() {
        return m_bulletMgr;
    }

    // The members above under the names some missile units call them by.
    internal new SBulletManager 젬() { return GetBulletMgr(); }

    internal FireDirParam 졶(Vector3 castPos) { return CalcRayCastDir(castPos); }
}
