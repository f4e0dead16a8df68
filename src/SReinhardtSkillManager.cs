/*
 * Reads skill keys each frame and maps them to skill slots 0 to 5, letting slot 1 be held: key
 * down prepares it and key up casts it. The checks are chained with else, so at most one skill
 * action starts per call.
 */
using UnityEngine;

public class SReinhardtSkillManager : SSkillManager
{
	protected override void CatchInput()
	{
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
		{
			CastSkill(0);
		}
		else
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill2))
		{
			PrepareCastSkill(1);
		}
		else
		if (InputController.GetKeyUp(SGameSetting.KeyCode_Skill2))
		{
			CastSkill(1);
		}
		else
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill3))
		{
			CastSkill(2);
		}
		else
		if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill4))
		{
			CastSkill(3);
		}
		else
		if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill5))
		{
			CastSkill(4);
		}
		else
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill6))
		{
			CastSkill(5);
		}
	}

	/// <summary>
	/// Returns without effect when the main hero has this slot forbidden, the slot is empty, its
	/// action is already running or CheckSkill does not allow casting; preparation starts only if
	/// the conflicting actions could be broken.
	/// </summary>
	protected void PrepareCastSkill(int index)
	{
		if (m_hero.isHeroMain)
		{
			var hero = m_hero as HeroMain;
			if ((index == 0 && hero.ForbidSkill1) ||
				(index == 1 && hero.ForbidSkill2) ||
				(index == 2 && hero.ForbidSkill3) ||
				(index == 3 && hero.ForbidSkill4) ||
				(index == 4 && hero.ForbidSkill5) ||
				(index == 5 && hero.ForbidSkill6))
			{
				return;
			}
		}

		var skill = m_cache[index];
		if (skill == null)
			return;

		if (skill.action.status != EActionStatus.None)
			return;

		var status = skill.CheckSkill();
		if (status != ESkillCheck.CanCast)
			return;

		if (BreakNonParallelActions(skill.action.actionCodes))
		{
			skill.PrepareCastSkill();
		}
	}
}
