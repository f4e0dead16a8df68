/*
 * Remote angel hero that shows the angel FV and TV model units and drives a skill camera.
 * SwitchSkillTV forces third-person view, enters SceneCameraOtherSkillMode and attaches the TV
 * model. SwitchSkillFV fades that mode out and returns to first person after 0.15 s. All switch
 * methods share one timer id and cancel any pending timer first, so a late callback cannot undo a
 * newer switch.
 */
using UnityEngine;

public class HeroOtherAngel : HeroOther
{
    public bool is_TVmode = false;
    
    private GuardianAngelSkill m_guardianAngelSkill;
    public GuardianAngelSkill guardianAngelSkill
    {
        get
        {
            // Looked up from the skill manager on first read and cached; a null result is looked
            // up again on the next read.
            return m_guardianAngelSkill ?? ( m_guardianAngelSkill = m_skillMgr.GetSkill<GuardianAngelSkill>() );
        }
    }

    private CardArraySkill m_cardArraySkill;
    private CardArraySkill cardArraySkill
    {
        get
        {
            return m_cardArraySkill ?? (m_cardArraySkill = skillMgr.GetSkill<CardArraySkill>());
        }
    }

    
    
    public override void ShowModelUnitTV()
    {
        if (ExtendFuncHelper.IsNullOrEmpty(modelTV))
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitOtherTVAngel>(modelTV);
    }

    public override void ShowModelUnitFV()
    {
        if (ExtendFuncHelper.IsNullOrEmpty(modelFV))
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitOtherFVAngel>(modelFV);
    }

    /// <summary>
    /// Id of a pending delayed FV switch, or -1 when none is pending.
    /// </summary>
    private int m_SwitchSkillFvTime = -1;

    /// <summary>
    /// True while the skill third-person camera is in use; exposed as isSkillTV.
    /// </summary>
    private bool skillIngFvModle = false;

    public override void SwitchTV()
    {
        if (m_SwitchSkillFvTime != -1)
        {
            TimerManager.RemoveTimeOut(m_SwitchSkillFvTime);
            m_SwitchSkillFvTime = -1;
        }
        skillIngFvModle = false;
        base.SwitchTV();
    }
    
    public override void SwitchFV()
    {
        if (m_SwitchSkillFvTime != -1)
        {
            TimerManager.RemoveTimeOut(m_SwitchSkillFvTime);
            m_SwitchSkillFvTime = -1;
        }
        skillIngFvModle = false;
            
        base.SwitchFV();
    }


    public void SwitchSkillTV()
    {
        if (m_SwitchSkillFvTime != -1)
        {
            TimerManager.RemoveTimeOut(m_SwitchSkillFvTime);
            m_SwitchSkillFvTime = -1;
        }
        
        if (isFV)
        {
            // SwitchTV clears skillIngFvModle, so the flag is set only after the switch.
            SwitchTV();
        }
        
        SceneCameraOtherSkillMode mode =CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraOtherSkillMode>();
        (modelUnit as HeroModelUnitOtherTVAngel).AttachSceneCameraShieldOpen();
        skillIngFvModle = true;
    }
    
    
    public void SwitchSkillFV()
    {
        if (m_SwitchSkillFvTime != -1)
        {
            TimerManager.RemoveTimeOut(m_SwitchSkillFvTime);
            m_SwitchSkillFvTime = -1;
        }
        
        // Outside the skill mode no switch happens; only the flag is cleared.
        if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
        {
            SceneCameraOtherSkillMode modeFV =CameraManager.singleton.cameraCtrl.curMode as SceneCameraOtherSkillMode;
            modeFV.PlayFadeOut();
            m_SwitchSkillFvTime = TimerManager.SetTimeOut(0.15f, ()=>
            {
                // The mode is checked again when the timer fires, because the camera may have
                // changed during the fade.
                if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
                {
                    var mode =CameraManager.singleton.cameraCtrl.curMode;
                    if (mode != null)
                    {
                        mode.SetTarget(null);
                    }
                    // Calls base.SwitchFV directly, bypassing this class's override that would
                    // cancel the timer.
                    base.SwitchFV();
                    CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
                    modelUnit.AttachSceneCamera();
                }          
            });
        }
        
        skillIngFvModle = false;
    }

    
    public override void SetPosNow(Vector3 pos)
    {
        base.SetPosNow(pos);
    }

    
    public override bool isSkillTV
    {
        get { return skillIngFvModle; }
    }

}
