/// <summary>
///麦克雷技能管理器
/// </summary>
public class SMccreeSkillManager : SSkillManager
{
    /// <summary>
    /// True between a Skill2 press that passed CanCast and the release or cancel click that ends
    /// it.
    /// </summary>
    private bool _rightMouseBtnDowned;
    public bool RightMouseBtnDowned
    {
        get { return _rightMouseBtnDowned; }
    }

    public override void Init(HeroBase hero, int heroCfgID)
    {
        base.Init(hero, heroCfgID);

        // Paired with the removal in Release, so the handler does not outlive the manager.
        GameDispatcher.AddEventListener("skill_cancel_btn_click", OnClickSkillCancel);
    }

    public override void Release()
    {
        base.Release();

        GameDispatcher.RemoveEventListener("skill_cancel_btn_click", OnClickSkillCancel);
    }

    void OnClickSkillCancel()
    {
        _rightMouseBtnDowned = false;
    }

    /// <summary>
    /// The else-if chain handles at most one skill input per frame, in this order. Skill2 is
    /// hold-to-aim: while it is held, the first frame where CanCast(1) passes latches the flag,
    /// shows the cancel button and schedules the assist-aim display 0.5 s ahead. Releasing casts
    /// only if the flag is still set, so a cancel click in between drops the cast.
    /// </summary>
    protected override void CatchInput()
    {
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill1))
        {
            CastSkill(0);
        }
        else if (InputController.GetKey(SGameSetting.KeyCode_Skill2))
        {
            if (!_rightMouseBtnDowned)
            {
                if (CanCast(1))
                {
                    _rightMouseBtnDowned = true;
                    GameDispatcher.Dispatch("skill_show_cancel_btn", true);
                    if (m_hero.isHeroMain)
                    {
                        ((HeroMain)m_hero).cha_eins.showAssistAimBeginTime = UnityEngine.Time.timeSinceLevelLoad + 0.5f;
                    }
                }
            }
        }
        else if (InputController.GetKeyUp(SGameSetting.KeyCode_Skill2))
        {
            if (_rightMouseBtnDowned)
            {
                CastSkill(1);
            }

            // On every release, cast or not, the flag clears and the cancel button is hidden.
            _rightMouseBtnDowned = false;
            GameDispatcher.Dispatch("skill_show_cancel_btn", false);
        }
        else if (InputController.GetKeyDown(SGameSetting.KeyCode_Skill3))
        {
            CastSkill(2);
        }
        else if (InputController.GetMouseButtonDown((int)SGameSetting.KeyCode_Skill4))
        {
            // Skill4 and Skill5 are read as mouse buttons, with their key codes cast to button
            // numbers.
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
}
