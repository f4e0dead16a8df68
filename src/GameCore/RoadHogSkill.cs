/*
 * Two input-side pieces work with the hero skill code. GroundEnemySelector narrows enemy
 * candidates to ones in clear line of sight from the camera, with an optional grounded
 * requirement. SRoadHogSkillManager maps key and mouse presses to skill slots. Slot 1 is armed on
 * key down and fired on key up. The skill_cancel_btn_click event disarms it between those two
 * moments, so releasing the key then casts nothing.
 */
using UnityEngine;

namespace GameCore
{
	internal class GroundEnemySelector : EnemySelectorBase
	{
		private bool m_ignoreGround;

		public bool IgnoreGround
		{
			get
			{
				return m_ignoreGround;
			}
			set
			{
				m_ignoreGround = value;
			}
		}

		/// <summary>
		/// A hero passes only if it is non-null, attackable, visible and an enemy. The grounded
		/// check reads the main hero's model unit, not the candidate's, so m_ignoreGround skips it
		/// entirely.
		/// </summary>
		protected override bool IsValidTarget(HeroBase hero)
		{
			Vector3 origin = CameraManager.singleton.positionSlot;
			if (hero != null && hero.canBeAttacked && hero.isVisible && hero.isEnemy && (m_ignoreGround || HeroMain.singleton.modelUnit.isGround))
			{
				// Linecast returns true when any collider on the building layer lies between the
				// camera slot and the target's centre, so a hit rejects the target.
				return !Physics.Linecast(origin, hero.centerPos, SGameSetting.LAYER_MASK_BUILDING);
			}
			return false;
		}
	}
}
public class SRoadHogSkillManager : SSkillManager
{
	private bool m_isHooking;

	private bool m_isRightMouseBtnDowned;

	public bool IsHooking
	{
		get
		{
			return m_isHooking;
		}
		set
		{
			// Writing the flag also updates the main hero's m_speedModify, which keeps the two in
			// step only for the local hero.
			m_isHooking = value;
			if (m_hero.isHeroMain)
			{
				HeroMain.singleton.m_speedModify = value;
			}
		}
	}

	public bool RightMouseBtnDowned
	{
		get
		{
			return m_isRightMouseBtnDowned;
		}
		set
		{
			m_isRightMouseBtnDowned = value;
		}
	}

	public override void Init(HeroBase hero, int heroCfgID)
	{
		base.Init(hero, heroCfgID);
		GameDispatcher.AddEventListener("skill_cancel_btn_click", OnSkillCancelBtnClick);
	}

	public override void Release()
	{
		base.Release();
		GameDispatcher.RemoveEventListener("skill_cancel_btn_click", OnSkillCancelBtnClick);
	}

	private void OnSkillCancelBtnClick()
	{
		m_isRightMouseBtnDowned = false;
	}

	protected override void CatchInput()
	{
		// The else-if chain casts at most one of slots 0 and 2–5 per frame. Slot 1 is handled
		// separately below, so it can arm or fire in the same frame.
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
		{
			CastSkill(0);
		}
		else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill3))
		{
			CastSkill(2);
		}
		else if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill4))
		{
			CastSkill(3);
		}
		else if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill5))
		{
			CastSkill(4);
		}
		else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill6))
		{
			CastSkill(5);
		}
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill2))
		{
			// ForbidSkill2 blocks both arming and releasing; the cancel button stays in whatever
			// state it already had.
			if (m_hero.isHeroMain && (m_hero as HeroMain).ForbidSkill2)
			{
				return;
			}
			// Arming happens only when not already armed and the hook skill reports it can be cast
			// right now.
			if (!m_isRightMouseBtnDowned && GetSkill<HookSkill>().CheckSkill() == ESkillCheck.CanCast)
			{
				m_isRightMouseBtnDowned = true;
				GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", true);
				if (m_hero.isHeroMain)
				{
					(m_hero as HeroMain).cha_eins.showAssistAimBeginTime = Time.timeSinceLevelLoad + 0.5f;
				}
			}
		}
		else if (InputController.GetKeyUp(SGameSetting.KeyCode_Skill2))
		{
			if (m_hero.isHeroMain && (m_hero as HeroMain).ForbidSkill2)
			{
				return;
			}
			// Releasing casts only if a matching press armed the flag. The cancel button is hidden
			// whether or not a cast happened.
			if (m_isRightMouseBtnDowned)
			{
				CastSkill(1);
			}
			GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", false);
		}
	}
}
