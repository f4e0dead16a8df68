/*
 * Runs a storm-style ultimate for the local hero and for remote copies of other heroes. The local
 * cast in MPUseSkill turns on the "storm" animation flag and sends an add-motion message with
 * params {Skillid, 1}. Remote copies receive those params through SetMotion, keep index 1 in
 * m_stormState, and ApplyStormState turns it into StartStorm or StopStorm. The stored state is
 * applied again on Init, on a view switch and when the hero model finishes loading. OnEnded
 * restores a weapon, clears the flags and, for the local hero, sends the delete message keyed by
 * the same hash id.
 */
using UnityEngine;

public class StormOfSwordsSkill : SkillBase
{
	public const int BUFF_ID = 10144;

	/// <summary>
	/// Set only for the local main hero whose model unit is a HeroModelUnitMain; it stays null
	/// otherwise, so the camera calls in MPUseSkill and OnEnded are skipped.
	/// </summary>
	private HeroModelUnitMain m_heroModelMain;

	/// <summary>
	/// Last state from SetMotion, where 1 runs the storm and anything else stops it; kept so the
	/// state can be applied again later.
	/// </summary>
	private int m_stormState;

	/// <summary>
	/// Lets StartStorm play the action animation and TVSkillDown once per storm rather than on
	/// every re-apply; StopStorm clears it.
	/// </summary>
	private bool m_tvEffectPlaying;

	/// <summary>
	/// For other heroes, a non-zero state already stored by SetMotion is shown again once the base
	/// setup has run.
	/// </summary>
	public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
	{
		base.Init(skillID, hero, info);
		if (m_hero.isHeroMain)
		{
			m_heroModelMain = hero.modelUnit as HeroModelUnitMain;
		}
		else if (m_stormState != 0)
		{
			this.ApplyStormState(m_stormState);
		}
	}

	public override void MPUseSkill(float[] pos, int[] target_ids)
	{
		if (m_heroModelMain != null)
		{
			m_heroModelMain.SwitchTVZenyatta(10f);
			m_heroModelMain.SetFvCamActive(false);
		}
		if (m_hero is HeroMainGenji)
		{
			(m_hero as HeroMainGenji).졠졨 = true;
		}
		m_hero.modelUnit.aniCtrl.졶("storm", true);
		// The motion id is this skill object's hash code, and OnEnded deletes it with the same id;
		// the window runs 20 seconds past the send time.
		global::졶.점.Send(new tos_fight_add_motion
		{
			motion = new p_motion_info
			{
				id = GetHashCode(),
				start_time = Time.realtimeSinceStartup,
				end_time = Time.realtimeSinceStartup + 20f,
				type = 1,
				motion_params = new int[2] { Skillid, 1 }
			}
		});
		base.MPUseSkill(pos, target_ids);
	}

	/// <summary>
	/// Replays a cast for another player by marking the action Casting and calling OnBeginCast
	/// directly; TimeCD is truncated, so 12.7 becomes 12.
	/// </summary>
	public override void OPUseSkill(float[] pos, int[] target_ids)
	{
		Reset();
		action.status = EActionStatus.Casting;
		OnBeginCast();
		m_hero.UpdateSkillCd(m_skillid, (int)TimeCD);
		cd_start_time = Time.timeSinceLevelLoad;
	}

	/// <summary>
	/// Arrays shorter than two entries are ignored; on remove the state is forced to 0, which stops
	/// the storm.
	/// </summary>
	public override void SetMotion(int[] motionParams, bool addOrRemove)
	{
		if (motionParams.Length < 2)
		{
			return;
		}
		m_stormState = (addOrRemove ? motionParams[1] : 0);
		this.ApplyStormState(m_stormState);
	}

	private void ApplyStormState(int state)
	{
		if (state == 1)
		{
			this.StartStorm();
		}
		else
		{
			this.StopStorm();
		}
	}

	/// <summary>
	/// Does nothing for a dead hero, so a state applied later while the hero is alive starts the
	/// storm again.
	/// </summary>
	private void StartStorm()
	{
		if (!m_hero.heroData.alive)
		{
			return;
		}
		if (m_hero.isFV || (WatchManager.singleton.watchHero == m_hero && global::졟.졟졟.singleton.cameraCtrl.curMode is global::졟.졟졥))
		{
			(m_hero as HeroOtherGenji).정();
		}
		m_hero.modelUnit.aniCtrl.졶("storm", true);
		// Repeated re-applies after the first start only set the storm animation flag again.
		if (!m_tvEffectPlaying)
		{
			if (SkillInfo.SkillAction.Length != 0)
			{
				m_hero.modelUnit.aniCtrl.졶(SkillInfo.SkillAction, -1);
			}
			TVSkillDown();
			m_tvEffectPlaying = true;
		}
	}

	/// <summary>
	/// Nothing is torn down while the hero is dead, but m_tvEffectPlaying is still cleared so the
	/// next start plays the effect again.
	/// </summary>
	private void StopStorm()
	{
		if (m_hero.heroData.alive)
		{
			m_hero.modelUnit.aniCtrl.졶("storm", false);
			if (WatchManager.singleton.watchHero == m_hero && global::졟.졟졟.singleton.cameraCtrl.curMode is global::졟.졟졥)
			{
				(m_hero as HeroOtherGenji).젣();
			}
			if (m_tvEffectPlaying)
			{
				if (m_effectTV != null)
				{
					m_effectTV.Stop(false);
				}
				m_tvEffectPlaying = false;
			}
		}
		else
		{
			m_tvEffectPlaying = false;
		}
	}

	/// <summary>
	/// Weapon ids 1, 2 and 3 are chosen from two flags on the hero; base.OnEnded runs after both
	/// branches.
	/// </summary>
	protected override void OnEnded()
	{
		if (m_hero.isHeroMain)
		{
			bool anySwordFlag = (m_heroMain as HeroMainGenji).졠졍 || (m_heroMain as HeroMainGenji).졠졉;
			if (m_hero.weaponMgr.curWeapon.id == 3)
			{
				if (anySwordFlag)
				{
					m_heroMain.weaponMgr.SwitchWeapon(2, true);
				}
				else
				{
					m_heroMain.weaponMgr.SwitchWeapon(1, true);
				}
			}
			(m_hero as HeroMainGenji).졠졨 = false;
			m_hero.modelUnit.aniCtrl.졶("storm", false);
			if (m_heroModelMain != null && HeroMain.singleton.heroData.alive)
			{
				m_heroModelMain.SwitchFVDelay();
			}
			global::졶.점.Send(new tos_fight_del_motion
			{
				id = GetHashCode()
			});
		}
		else if (m_hero is HeroOtherGenji)
		{
			// The remote branch always force-switches weapon, whatever the current weapon id, and
			// sets the sword animation flag to match.
			bool anySwordFlag = (m_hero as HeroOtherGenji).졠졼 || (m_hero as HeroOtherGenji).졠졂;
			if (anySwordFlag)
			{
				m_hero.weaponMgr.SwitchWeaponForce(2);
			}
			else
			{
				m_hero.weaponMgr.SwitchWeaponForce(1);
			}
			m_hero.modelUnit.aniCtrl.졶("sword", anySwordFlag);
			this.StopStorm();
		}
		base.OnEnded();
	}

	/// <summary>
	/// Load callback registered by SwitchView; it acts only when the loaded unit is still this
	/// skill's heroModelUnit.
	/// </summary>
	internal override void 졶(HeroModelUnit a)
	{
		if (!(heroModelUnit != a) && m_stormState != 0)
		{
			this.ApplyStormState(m_stormState);
		}
	}

	public override void SwitchView()
	{
		if (!m_tvEffectPlaying && m_effectTV != null)
		{
			m_effectTV.Stop(false);
		}
		// If the current model has not loaded yet, applying the state waits for the load callback
		// above.
		if (!heroModelUnit.modelLoaded)
		{
			heroModelUnit.AddResLoadedCallBack(this.졶);
		}
		else
		{
			this.ApplyStormState(m_stormState);
		}
	}
}
