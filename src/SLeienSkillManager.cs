/*
 * Maps the hero's skill keys to cached skills each frame. A Skill1 press is stored as a pending
 * key-down, which RushSkill consumes, and key-up discards it. Skill2, Skill3, mouse button Skill4
 * and Skill6 cast cache slots 1, 2, 3 and 5 through CastSkill. Holding mouse button Skill5 arms
 * weapon unit 1 and shows a cancel button; releasing it acts on that unit only if it is still
 * armed. A cancel click clears the armed flag first.
 */
using UnityEngine;

public class SLeienSkillManager : SSkillManager
{
	/// <summary>
	/// True from an armed Skill5 press until the button is released or the cancel button is
	/// clicked.
	/// </summary>
	private bool rightMouseDowned;

	public bool RightMouseBtnDowned
	{
		get
		{
			return rightMouseDowned;
		}
	}

	public override void Init(HeroBase hero, int heroCfgID)
	{
		base.Init(hero, heroCfgID);
		GameDispatcher.AddEventListener("skill_cancel_btn_click", OnCancelButtonClick);
	}

	public override void Release()
	{
		base.Release();
		GameDispatcher.RemoveEventListener("skill_cancel_btn_click", OnCancelButtonClick);
	}

	protected override void CatchInput()
	{
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
		{
			InputController.SetKeyDownEvent(SGameSetting.KeyCode_Skill1);
		}
		if (InputController.GetKeyUp(SGameSetting.KeyCode_Skill1))
		{
			InputController.UseKeyDownEvent(SGameSetting.KeyCode_Skill1);
		}
		InputController.HasKeyDown(SGameSetting.KeyCode_Skill1);
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill2))
		{
			this.CastSkill(1, SGameSetting.KeyCode_Skill2);
		}
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill3))
		{
			this.CastSkill(2, SGameSetting.KeyCode_Skill3);
		}
		if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill4))
		{
			this.CastSkill(3, SGameSetting.KeyCode_Skill4);
		}
		if (InputController.GetMouseButton((int)SGameSetting.KeyCode_Skill5))
		{
			if (m_hero.isHeroMain && (m_hero as HeroMain).ForbidSkill5)
			{
				return;
			}
			// Arms only once per hold, and only when weapon unit 1 reports CanFire.
			if (!this.rightMouseDowned && this.m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(1).젲() == EWeaponCheck.CanFire)
			{
				this.rightMouseDowned = true;
				GameDispatcher.Dispatch("skill_show_cancel_btn", true);
				// On the main hero, a field is set to half a second after the current level time.
				if (this.m_hero.isHeroMain)
				{
                    (this.m_hero as HeroMain).젌졖.졈젹 = Time.timeSinceLevelLoad + 0.5f;
				}
			}
		}
		if (InputController.GetMouseButtonUp((int)SGameSetting.KeyCode_Skill5))
		{
			if (m_hero.isHeroMain && (m_hero as HeroMain).ForbidSkill5)
			{
				return;
			}
			if (this.rightMouseDowned)
			{
				this.m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(1).좂();
			}
			// The flag is cleared and the cancel button hidden on every release, armed or not.
			this.rightMouseDowned = false;
			GameDispatcher.Dispatch("skill_show_cancel_btn", false);
		}
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill6))
		{
			this.CastSkill(5);
		}
	}

	private void OnCancelButtonClick()
	{
		this.rightMouseDowned = false;
	}

	protected void CastSkill(int index, KeyCode keyCode)
	{
		if (m_hero.isHeroMain)
		{
			HeroMain heroMain = m_hero as HeroMain;
			// Slot indexes 0..5 correspond to the flags ForbidSkill1..ForbidSkill6.
			if ((index == 0 && heroMain.ForbidSkill1)
				|| (index == 1 && heroMain.ForbidSkill2)
				|| (index == 2 && heroMain.ForbidSkill3)
				|| (index == 3 && heroMain.ForbidSkill4)
				|| (index == 4 && heroMain.ForbidSkill5)
				|| (index == 5 && heroMain.ForbidSkill6))
			{
				return;
			}
		}
		SkillBase skillBase = m_cache[index];
		// Ignores the key if the slot is empty or its skill is already in progress.
		if (skillBase == null || skillBase.action.status != EActionStatus.None)
		{
			return;
		}
		ESkillCheck eskillCheck = skillBase.CheckSkill();
		if (eskillCheck != ESkillCheck.CanCast)
		{
			return;
		}
		if (m_hero.isHeroMain)
		{
			// Dispatched before other actions are broken, so an active RushSkill sees a non-Skill1
			// key and backs off even if the cast then fails.
			GameDispatcher.Dispatch("skill_use_keycode", keyCode);
		}
		if (!this.BreakNonParallelActions(skillBase.action.actionCodes))
		{
			return;
		}
		skillBase.CastSkill(null, null);
		// The rush's own cast is excluded so that casting it does not restart its forward-hold
		// timer.
		if (m_hero.isHeroMain && !(skillBase is RushSkill))
		{
			GameDispatcher.Dispatch("leien_cast_skill");
		}
		// The key-down is consumed only after a successful cast.
		InputController.UseKeyDownEvent(keyCode);
	}
}
