/*
 * Pools SEffect instances by effect name, caches wrappers around existing scene objects by
 * transform instance ID, and recycles Trail objects. GetEffect hands out a free effect of the
 * requested type or creates and registers a new one. Reclaim stops an effect and puts it on the
 * free list for its name, and SEffect.Release calls RemoveEffect to drop it from both collections.
 * The effect collections are static, while the trail queue belongs to the instance that singleton
 * points at. Static helpers also map bullet and material IDs to hit effect names and compute
 * distance-based hit scaling.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SEffectManager
{
	/// <summary>
	/// Assigned by the constructor, which logs an error but still replaces an existing instance.
	/// </summary>
	public static SEffectManager singleton;

	private static Dictionary<string, List<SEffect>> m_freeEffects = new Dictionary<string, List<SEffect>>();
	private static List<SEffect> m_allEffects = new List<SEffect>();
	private static Dictionary<int, SEffect> m_mountEffects = new Dictionary<int, SEffect>();

	private Queue<Trail> m_freeTrails = new Queue<Trail>();

	public SEffectManager()
	{
		if (singleton != null)
		{
			Logger.Error("EffectManager is a singleton!");
		}
		singleton = this;
	}

	/// <summary>
	/// Removes the effect from the master list and from the free list for its name; it may be
	/// absent from either.
	/// </summary>
	public void RemoveEffect(SEffect effect)
	{
		if (null == effect)
		{
			return;
		}
		if (m_allEffects.Contains(effect))
		{
			m_allEffects.Remove(effect);
		}
		if (m_freeEffects.ContainsKey(effect.name) && m_freeEffects[effect.name].Contains(effect))
		{
			m_freeEffects[effect.name].Remove(effect);
		}
	}

	/// <summary>
	/// Releases the resources of every registered effect, then empties all pools. Mount effects are
	/// not in m_allEffects, so their objects are not destroyed here; only their dictionary entries
	/// are dropped.
	/// </summary>
	public void ReleaseAllRes()
	{
		foreach (var effect in m_allEffects)
		{
			if (null != effect)
			{
				effect.ReleaseRes();
			}
		}
		m_allEffects.Clear();
		m_freeEffects.Clear();
		m_mountEffects.Clear();
		m_freeTrails.Clear();
	}

	// get cached effect
	public T GetEffect<T>(string effectName) where T : SEffect, new()
	{
		if (ExtendFuncHelper.IsNullOrEmpty(effectName))
		{
			Logger.Warning("GetEffect name is null");
			return null;
		}
		List<SEffect> freeEffs = null;
		m_freeEffects.TryGetValue(effectName, out freeEffs);
		if (null == freeEffs)
		{
			freeEffs = new List<SEffect>();
			m_freeEffects.Add(effectName, freeEffs);
		}
		// Pops entries from the end of the list; any entry that is not a T, or was already
		// released, is discarded and the search continues. A newly created effect is registered in
		// m_allEffects but enters the free list only when it is reclaimed.
		int back = freeEffs.Count - 1;
		while (back != -1)
		{
			T eff = freeEffs[back] as T;
			freeEffs.RemoveAt(back);
			if (null != eff && !eff.released)
			{
				return eff;
			}
			back = freeEffs.Count - 1;
		}
		T que = new T();
		que.Init(effectName);
		m_allEffects.Add(que);
		return que;
	}

	/// <summary>
	/// Free lists are keyed by name, so the effect is handed out again only to a GetEffect call
	/// with the same name.
	/// </summary>
	public void Reclaim(SEffect kEffect)
	{
		if (null == kEffect)
		{
			return;
		}
		kEffect.Stop(false);
		List<SEffect> freeEffs = null;
		m_freeEffects.TryGetValue(kEffect.name, out freeEffs);
		if (null == freeEffs)
		{
			freeEffs = new List<SEffect>();
			m_freeEffects.Add(kEffect.name, freeEffs);
		}
		freeEffs.Add(kEffect);
		kEffect.SetPostion(졶.젻.젮졌.졍());
	}

	public Trail GetTrail(Transform followTarget)
	{
		Trail s;
		// The front trail is reused only if its GameObject still exists; Unity's overloaded object
		// test treats destroyed objects as false.
		if (m_freeTrails.Count > 0 && m_freeTrails.Peek().gameObject)
		{
			s = m_freeTrails.Dequeue();
			ExtendFuncHelper.TrySetActive(s.gameObject, true);
		}
		else
		{
			s = new GameObject("trail").AddComponent<Trail>();
		}
		s.followTarget = followTarget;
		s.Reset();
		return s;
	}

	/// <summary>
	/// Deactivates the trail, which is queued for reuse only when 졶.젗.졒졆.조() returns true.
	/// </summary>
	public void ReclaimTrail(Trail trail)
	{
		ExtendFuncHelper.TrySetActive(trail.gameObject, false);
		if (졶.젗.졒졆.조())
		{
			m_freeTrails.Enqueue(trail);
		}
	}

	public static string GetPlayerHitEffect(int bulletId, int iBodyPartID, bool isHeroMain)
	{
		return GetHitEffect(bulletId, HeroBase.GetMaterialBodyPartId(iBodyPartID), isHeroMain, true);
	}

	// get hit effect by material ID
	public static string GetHitEffect(int bulletId, int iMatID, bool isHeroMain, bool targetIsEnemy = true)
	{
		// Material IDs are 1-based: values of zero or below become 1, so iMatID 0 and 1 both read
		// index 0. When the bullet has no config line, or the target is friendly and the config
		// hides friendly hits, the empty string is returned. HitEffect is used for the main hero
		// and HitEffectOP otherwise.
		ConfigBulletHitMaterialEffLine config = ConfigManager.GetConfig<ConfigBulletHitMaterialEff>().GetLine(bulletId);
		if (iMatID <= 0)
		{
			iMatID = 1;
		}
		if (config != null)
		{
			if (!targetIsEnemy && config.FVFriendNoShow)
			{
				return "";
			}
			if (isHeroMain)
			{
				return config.HitEffect[iMatID-1];
			}
			else
			{
				return config.HitEffectOP[iMatID-1];
			}
		}
		return "";
	}

	// get effect name in camp
	public static string GetEffectName(string name, bool isEnemy)
	{
		return StringEx.ExGetCampEffect(name, !isEnemy);
	}

	/// <summary>
	/// The wrapper is created on first use without reparenting, since it is a mount effect, and is
	/// reused on later calls. Passing false only deactivates the object and leaves the wrapper's
	/// play flag unchanged.
	/// </summary>
	public static void PlayEffect(Transform tran, bool isPlay)
	{
		if (null == tran)
		{
			return;
		}
		SEffect kEffect = null;
		if (!m_mountEffects.TryGetValue(tran.GetInstanceID(), out kEffect))
		{
			kEffect = new SEffect();
			kEffect.SetGO(tran.gameObject, true);
			m_mountEffects.Add(tran.GetInstanceID(), kEffect);
		}
		if (isPlay)
		{
			kEffect.Play();
		}
		else
		{
			ExtendFuncHelper.TrySetActive(tran.gameObject, false);
		}
	}

	/// <summary>
	/// If any bound is zero, the result is unit scale. Otherwise X and Y grow linearly from 1 at
	/// hitMin to hitRange at hitMax and are held at those values outside the range, while Z stays
	/// 1. For example, with hitMin 10, hitMax 30, hitRange 2 and mainDis 20, the scale is 10 * (1 /
	/// 20) + 1 = 1.5.
	/// </summary>
	public static Vector3 getHitScale(float mainDis, float hitMin = 0F, float hitMax = 0F, float hitRange = 0F)
	{
		if (hitMin == 0F || hitMax == 0F || hitRange == 0F)
		{
			return Vector3.one;
		}
		float poweredScale = 1.0F;
		if (mainDis < hitMin)
		{
			poweredScale = 1.0F;
		}
		else if (mainDis > hitMax)
		{
			poweredScale = hitRange;
		}
		else
		{
			poweredScale = (mainDis - hitMin) * ((hitRange - 1F) / (hitMax - hitMin)) + 1.0F;
		}
		return new Vector3(poweredScale, poweredScale, 1F);
	}
}
