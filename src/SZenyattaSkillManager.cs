/*
 * Reads Zenyatta's skill input. Key presses cast slots 0–3 and 5 directly, while the Skill5 mouse
 * button works as hold-and-release for slot 4. Holding it sets the right-button flag, which
 * HeroMainZenyatta reads, and shows a cancel button once the weapon's first unit can fire.
 * Releasing casts slot 4 only if the flag is still set. The cancel button clears the flag through
 * an event registered in Init and removed in Release, so clicking it aborts the cast.
 */
using DG.Tweening;

public class SZenyattaSkillManager : SSkillManager
{
    //是否按住右键
    private bool mouseRightDown;
    public bool RightMouseBtnDowned
    {
        get
        {
            return mouseRightDown;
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
        mouseRightDown = false;
    }

    protected override void CatchInput()
    {
        // The else-if chain casts at most one of these slots per frame, in this priority order.
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
        {
            CastSkill(0);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill2))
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
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill6))
        {
            CastSkill(5);
        }

        // This runs every frame the button is held; the flag stops the setup below from repeating.
        if (InputController.GetMouseButton((int)SGameSetting.KeyCode_Skill5))
        {
            if (m_hero.isHeroMain && (m_hero as HeroMain).ForbidSkill5)
            {
                return;
            }
            if (!mouseRightDown && m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(0).CanFireWeapon() == EWeaponCheck.CanFire)
            {
                mouseRightDown = true;
                GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", true);
                // For the main hero, the assist-aim display is delayed until 0.5 s after the
                // current level time.
                if (m_hero.isHeroMain)
                {
                    (m_hero as HeroMain).cha_eins.showAssistAimBeginTime = UnityEngine.Time.timeSinceLevelLoad + 0.5f;
                }
            }
        }
        else if (InputController.GetMouseButtonUp((int)SGameSetting.KeyCode_Skill5))
        {
            if (m_hero.isHeroMain && (m_hero as HeroMain).ForbidSkill5)
            {
                return;
            }
            if (mouseRightDown)
            {
                CastSkill(4);
            }
            // Flag and cancel button are reset on each release that passes the ForbidSkill5 check,
            // whether or not a cast happened.
            mouseRightDown = false;
            GameDispatcher.Dispatch<bool>("skill_show_cancel_btn", false);
        }
    }

}
