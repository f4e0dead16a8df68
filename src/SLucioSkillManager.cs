/// <summary>
/// Turns key and mouse input into skill calls. Skill 2 is prepared on key down and cast on key up;
/// every other slot casts on press, with slots 3 and 4 bound to mouse buttons. Only the first
/// matching branch runs per call, so at most one skill action happens per input check.
/// </summary>
public class SLucioSkillManager : SSkillManager
{
    protected override void CatchInput()
    {
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
        {
            CastSkill(0);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill2))
        {
            PrepareCastSkill(1);
        }
        else if (InputController.GetKeyUp(SGameSetting.KeyCode_Skill2))
        {
            CastSkill(1);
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
    }

    /// <summary>
    /// The main hero may not prepare while jumping or while the slot is forbidden; other heroes
    /// skip these checks. Then every hero needs an idle skill that passes CheckSkill and can
    /// interrupt non-parallel actions.
    /// </summary>
    protected void PrepareCastSkill(int index)
    {
        if (m_hero.isHeroMain)
        {
            //有跳跃标志，并且正在空中向上运动时，不允许释放技能。
            if (m_hero.status.jump)
            {
                return;
            }

            //被禁止使用技能则返回
            HeroMain heroMain = m_hero as HeroMain;
            // Slot index 0–5 maps to ForbidSkill1–ForbidSkill6.
            if ((index == 0 && heroMain.ForbidSkill1) || (index == 1 && heroMain.ForbidSkill2) ||
                (index == 2 && heroMain.ForbidSkill3) || (index == 3 && heroMain.ForbidSkill4) ||
                (index == 4 && heroMain.ForbidSkill5) || (index == 5 && heroMain.ForbidSkill6))
                return;
        }

        //技能不存在或正在执行则返回
        SkillBase skill = m_cache[index];
        // A skill whose action is not None is already running and cannot be prepared again.
        if (skill == null || skill.action.status != EActionStatus.None) return;
        ESkillCheck check = skill.CheckSkill();
        if (check != ESkillCheck.CanCast)
            return;
        //检测非并行技能是否被打断
        if (!BreakNonParallelActions(skill.action.actionCodes))
            return;
        skill.PrepareCastSkill();
    }
}
