/// <summary>
/// Another player's Genji, managing the camera around climbs and view switches. Climb moves to
/// third view if needed and switches to SceneCameraOtherSkillMode. It then places the camera target
/// through the model unit and sets isDelayLocked, which delayCameraRotDisable reports. FinishClimb
/// fades that mode out and schedules DelayToResetCamera after 0.15, which restores first view if
/// the mode is still current. SwitchTV, SwitchFV, Climb and FinishClimb each first cancel the
/// pending timer in mDelayUnlock, so a later switch stops an earlier reset from firing.
/// </summary>
class HeroOtherGenji : HeroOther
{

    public bool shield = false;

    /// <summary>
    /// 是否已开启激光
    /// </summary>
    public bool isLaser = false;
    public bool isOpenShield = false;
    public bool Block = false;

    /// <summary>The dragon sword, the sword (R) and the sword storm (Q) are running.</summary>
    public bool isSwingingExSword = false;
    public bool isR_Start = false;
    public bool isQ_Start = false;
    public bool 졠졂 { get { return isSwingingExSword; } set { isSwingingExSword = value; } }
    public bool 졠졼 { get { return isR_Start; } set { isR_Start = value; } }
    public bool 졠졢 { get { return isQ_Start; } set { isQ_Start = value; } }
    public void 정() { Climb(); }
    public void 젣() { FinishClimb(); }
    int mDelayUnlock = -1;
    public override void ShowModelUnitTV()
    {
        if (ExtendFuncHelper.IsNullOrEmpty(modelTV))
        {
            return;
        }
        unitMgr.ShowModelUnit<HeroModelUnitOtherGenji>(modelTV);
    }

    public override void Proto_Revive(HeroReviveParam a)
    {
        base.Proto_Revive(a);
        shield = false;
        isLaser = false;
        isOpenShield = false;
        modelUnit.aniCtrl.SetBool("sword", false);
    }

    public override void SwitchTV()
    {
        if (mDelayUnlock != -1)
        {
            TimerManager.RemoveTimeOut(mDelayUnlock);
            mDelayUnlock = -1;
        }
        isDelayLocked = false;
        base.SwitchTV();
    }

    public override void SwitchFV()
    {
        if (mDelayUnlock != -1)
        {
            TimerManager.RemoveTimeOut(mDelayUnlock);
            mDelayUnlock = -1;
        }
        isDelayLocked = false;
        base.SwitchFV();
    }

    public void Climb()
    {
        if (mDelayUnlock != -1)
        {
            TimerManager.RemoveTimeOut(mDelayUnlock);
            mDelayUnlock = -1;
        }
        if (isFV)
        {
            SwitchTV();
        }
        CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraOtherSkillMode>();
        (modelUnit as HeroModelUnitOtherGenji).ToThirdCameraSwich();
        isDelayLocked = true;
    }
    public void FinishClimb()
    {
        if (mDelayUnlock != -1)
        {
            TimerManager.RemoveTimeOut(mDelayUnlock);
            mDelayUnlock = -1;
        }
        if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
        {
            SceneCameraOtherSkillMode mode = CameraManager.singleton.cameraCtrl.curMode as SceneCameraOtherSkillMode;
            mode.PlayFadeOut();
            mDelayUnlock = TimerManager.SetTimeOut(0.15f, DelayToResetCamera);
        }
        isDelayLocked = false;
    }

    void DelayToResetCamera()
    {
        if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
        {
            var cm = CameraManager.singleton.cameraCtrl.curMode;
            if (cm != null)
                cm.SwitchPositioner(null);
            base.SwitchFV();
            CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
            modelUnit.AttachSceneCamera();
        }
    }

    bool isDelayLocked = false;
    public override bool delayCameraRotDisable
    {
        get { return isDelayLocked; }
    }
}
