/*
 * Runs a timed ultimate that changes the hero's bullet and tells other code when the effect starts
 * and stops. For the main hero, CastSkill asks the server to switch the current weapon's Bullet1
 * to bulletId, and OnEnded asks for the reverse switch. OnBeginSwing records when the swing ends
 * and dispatches "skill_76_zhanshumujing" true, which SWeaponGun76 uses to enter its aiming mode.
 * Each frame, UpdateSwing counts down to that time and drives the progress UI. When time runs out
 * or the hero dies, it dispatches the stop events and zeroes swingEndTime so the countdown block
 * runs only once.
 */
using UnityEngine;

public class AutoAimSkill : SkillBase
{
	/// <summary>
	/// Public and static because WeaponUnitGun76 reads it to report hits and to look up bullet
	/// config while the ultimate is active.
	/// </summary>
	public static int bulletId = 104;
	/// <summary>
	/// Level time at which the swing ends; 0 means no countdown is running, and UpdateSwing checks
	/// for that.
	/// </summary>
	private float swingEndTime;

	public override void CastSkill(int[] target = null, CDict param = null)
	{
		// Only the locally controlled hero sends the bullet-change request, so remote copies of
		// this skill never message the server.
		if (m_hero.isHeroMain)
            global::졶.점.Send(new tos_fight_change_bullet()
            {
				from_bullet_id = m_hero.weaponMgr.curWeapon.config.Bullet1, 
				to_bullet_id = bulletId
			});
		base.CastSkill(target, param);
	}

	public override void MPUseSkill(float[] pos, int[] target_ids)
	{
		m_recvServerRsponse = true;
		// MpDelayTime is in milliseconds and is scaled to seconds before FVSkillDown is scheduled.
		m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, new System.Action(FVSkillDown));
        if (m_hero.isHeroMain && m_hero.heroData.alive)
        {
			GameDispatcher.Dispatch("ui_show_auto_ani_skill", true);
			HeroMain.singleton.modelUnit.aniCtrl.졶("ultimate2", -1, 0f);
            heroModelUnit.aniCtrl.졶("ultimate", true);
			// The motion uses this object's hash code as its id and covers a 10-second window from
			// now, with the skill id and 1 as parameters.
			global::졶.점.Send(new tos_fight_add_motion
			{
				motion = new p_motion_info()
				{
					id = GetHashCode(),
					start_time = Time.realtimeSinceStartup,
					end_time = Time.realtimeSinceStartup + 10,
					type = 1,
					motion_params = new int[]
					{
						Skillid,1
					}
				}
			});
		}
	}

	protected override void OnBeginSwing()
	{
		base.OnBeginSwing();
		// SwingTime is added to the level clock unscaled, unlike the millisecond delay above.
		swingEndTime = Time.timeSinceLevelLoad + SkillInfo.SwingTime;
		if (m_hero.heroData.alive)
		{
			// Every SWeaponGun76 receives this event and compares the hero argument with its own,
			// so only this hero's gun reacts.
			GameDispatcher.Dispatch("skill_76_zhanshumujing", true, m_hero);
		}
	}

	protected override void OnEnded()
	{
		heroModelUnit.aniCtrl.졶("ultimate", false);
		base.OnEnded();
		// Sent again here, even if UpdateSwing has already sent false, so the gun always leaves
		// ultimate mode when the skill ends.
		GameDispatcher.Dispatch("skill_76_zhanshumujing", false, m_hero);
		if (m_hero.isHeroMain)
		{
			GameDispatcher.Dispatch("ui_show_auto_ani_skill", false);
            global::졶.점.Send(new tos_fight_change_bullet()
			{
				from_bullet_id = bulletId, 
				to_bullet_id = m_hero.weaponMgr.curWeapon.config.Bullet1
			});
		}
		else if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.id == m_hero.id)
		{
			GameDispatcher.Dispatch("ui_show_auto_ani_skill", false);
		}
	}

	public override void Release()
	{
		base.Release();
		if (m_hero.isHeroMain)
		{
			GameDispatcher.Dispatch("ui_show_auto_ani_skill", false);
		}
	}

	protected override void UpdateSwing()
	{
		// Only runs between OnBeginSwing and the first stop, because both stop paths below set
		// this back to 0.
		if (swingEndTime > 0f)
		{
			// Death ends the effect early without waiting for the timer, and skips the progress
			// update.
			if (!m_hero.heroData.alive)
			{
				swingEndTime = 0f;
				GameDispatcher.Dispatch("skill_76_zhanshumujing", false, m_hero);
				if (m_hero.isHeroMain)
				{
					GameDispatcher.Dispatch("ui_show_auto_ani_skill", false);
				}
				else if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.id == m_hero.id)
				{
					GameDispatcher.Dispatch("ui_show_auto_ani_skill", false);
				}
				return;
			}
			float remaining = swingEndTime - Time.timeSinceLevelLoad;
			if (m_hero.isHeroMain)
			{
				float fraction = remaining / SkillInfo.SwingTime;
				float margin = 0.06f;
				// Maps the remaining fraction 1..0 onto 0.94..0.06 so the bar never touches its
				// ends; halfway gives 0.5*0.88+0.06 = 0.5.
				float progress = fraction * (1f - margin * 2f) + margin;
				GameDispatcher.Dispatch("ui_update_autoaim_progress", progress);
			}
			else
			{
				if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.id == m_hero.id)
				{
					float fraction = remaining / SkillInfo.SwingTime;
					float margin = 0.06f;
					float progress = fraction * (1f - margin * 2f) + margin;
					GameDispatcher.Dispatch("ui_update_autoaim_progress", progress);
				}
			}
			// On timeout the bar is forced to 0 rather than left at the 0.06 floor.
			if (remaining <= 0f)
			{
				swingEndTime = 0f;
				GameDispatcher.Dispatch("ui_update_autoaim_progress", 0);
				GameDispatcher.Dispatch("skill_76_zhanshumujing", false, m_hero);
				if (m_hero.isHeroMain)
				{
					GameDispatcher.Dispatch("ui_show_auto_ani_skill", false);
				}
				else
				{
					if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.id == m_hero.id)
					{
						GameDispatcher.Dispatch("ui_show_auto_ani_skill", false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Other players' copies play the animations; a spectator watching this hero in first view also
	/// gets the UI and the watched model's animation.
	/// </summary>
	public override void OPUseSkill(float[] pos, int[] target_ids)
	{
		heroModelUnit.aniCtrl.졶("ultimate", true);
		heroModelUnit.aniCtrl.졶("ultimate2", -1, 0f);
		base.OPUseSkill(pos, target_ids);
		if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.id == m_hero.id)
		{
			if (WatchManager.singleton.isFV)
			{
				GameDispatcher.Dispatch("ui_show_auto_ani_skill", true);
				WatchManager.singleton.watchHero.modelUnit.aniCtrl.졶("ultimate2", -1, 0f);
			}
		}
	}

	public override void SwitchView()
	{
		base.SwitchView();
		// Switching view replaces the model, so the skill animations are reapplied if the skill is
		// still casting or swinging.
		if (this.action.status == EActionStatus.Casting || this.action.status == EActionStatus.Swinging)
		{
			heroModelUnit.aniCtrl.졶("ultimate", true);
			heroModelUnit.aniCtrl.졶("ultimate2", -1, 0f);
		}
	}
}
