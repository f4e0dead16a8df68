/*
 * Pools bullets by config ID for one weapon unit or hero; one of the Init overloads must run
 * first, since each creates the pool. GetBullet reuses a pooled bullet after Reset, or builds a
 * new one by reflection and calls Init on it. Reclaim deactivates a bullet and files it under its
 * bulletID. Release releases every pooled bullet and empties the pool.
 */
using System;
using System.Collections.Generic;

public partial class SBulletManager
{
	private Dictionary<string, List<SBulletBase>> m_bulletPool;

	private WeaponUnit m_weaponUnit;

	private HeroBase m_hero;

	public WeaponUnit weaponUnit
	{
		get
		{
			return m_weaponUnit;
		}
	}

	public HeroBase hero
	{
		get
		{
			return m_hero;
		}
	}

	public void Init(WeaponUnit weaponUnit)
	{
		m_weaponUnit = weaponUnit;
		m_hero = m_weaponUnit.GetHero();
		m_bulletPool = new Dictionary<string, List<SBulletBase>>();
	}

	public void Init(HeroBase hero)
	{
		m_hero = hero;
		m_bulletPool = new Dictionary<string, List<SBulletBase>>();
	}

	public void Release()
	{
		// Only reclaimed bullets are in the pool, so bullets still out in play are not released
		// here.
		Dictionary<string, List<SBulletBase>>.Enumerator enumerator = m_bulletPool.GetEnumerator();
		while (enumerator.MoveNext())
		{
			List<SBulletBase> value = enumerator.Current.Value;
			if (value != null && value.Count != 0)
			{
				int i = 0;
				for (int count = value.Count; i < count; i++)
				{
					value[i].Release();
				}
			}
		}
		m_bulletPool.Clear();
	}

	public SBulletBase GetBullet(ConfigBulletLine bulletCfg)
	{
		if (bulletCfg == null)
		{
			Logger.Error("SBulletManager.GetBullet cfg is null ");
			return null;
		}
		string @class = bulletCfg.Class;
		// Keys are the config ID as a string, matching bullet.bulletID.ToString() in Reclaim.
		string text = bulletCfg.ID.ToString();
		SBulletBase sBulletBase = null;
		List<SBulletBase> value = null;
		if (!m_bulletPool.TryGetValue(text, out value))
		{
			value = new List<SBulletBase>();
			m_bulletPool.Add(text, value);
		}
		// Takes bullets from the end of the list and drops null entries; the loop ends when Count
		// - 1 reaches -1.
		for (int num = value.Count - 1; num != -1; num = value.Count - 1)
		{
			sBulletBase = value[num];
			value.RemoveAt(num);
			if (sBulletBase != null)
			{
				sBulletBase.Reset();
				return sBulletBase;
			}
		}
		// Class must name a type that Type.GetType can resolve and that derives from SBulletBase.
		// The new bullet joins the pool only when it is reclaimed.
		Type type = Type.GetType(@class);
		sBulletBase = Activator.CreateInstance(type) as SBulletBase;
		sBulletBase.Init(this, bulletCfg);
		return sBulletBase;
	}

	public void Reclaim(SBulletBase bullet)
	{
		if (bullet != null)
		{
			bullet.SetActive(false);
			List<SBulletBase> value = null;
			string text = bullet.bulletID.ToString();
			if (!m_bulletPool.TryGetValue(text, out value))
			{
				value = new List<SBulletBase>();
				m_bulletPool.Add(text, value);
			}
			value.Add(bullet);
		}
	}
}
