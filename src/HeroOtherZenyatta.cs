/// <summary>
/// Controls the camera for another player's Zenyatta during the card skill. MPCameraCardManual
/// forces third view, switches to SceneCameraOtherSkillMode and aims it at the hero's scene camera
/// target. MPCancelCardManual fades that mode out and schedules ResetCameara 0.15 s later.
/// ResetCameara clears the camera target, returns to first view and reattaches the scene camera,
/// but does nothing if the mode has already changed. m__addFVID holds the pending timer id, or -1
/// for none. Each entry point cancels a pending timer first, so a stale reset cannot undo a later
/// switch. The card-array skill is looked up on first use and cached.
/// </summary>
class HeroOtherZenyatta : HeroOther
{
    private int m__addFVID = -1;
    private CardArraySkill m_CardArraySkill;
    private CardArraySkill cardArraySkill
    {
        get
        {
            return m_CardArraySkill ?? (m_CardArraySkill = skillMgr.GetSkill<CardArraySkill>());
        }
    }

    public bool isHoldNow;

    public override void ShowModelUnitTV()
    {
        if (modelTV.IsNullOrEmpty())
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitOtherTVZenyatta>(modelTV);
    }

    public override void SwitchFV()
    {
        if (m__addFVID != -1)
        {
            TimerManager.RemoveTimeOut(m__addFVID);
            m__addFVID = -1;
        }

        base.SwitchFV();
    }

    public void MPCameraCardManual()
    {
        if (m__addFVID != -1)
        {
            TimerManager.RemoveTimeOut(m__addFVID);
            m__addFVID = -1;
        }

        if (isFV)
        {
            SwitchTV();
        }

        CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraOtherSkillMode>();
        (modelUnit as HeroModelUnitOtherTVZenyatta).SetCameraOtherPos();
    }

    public void MPCancelCardManual()
    {
        if (m__addFVID != -1)
        {
            TimerManager.RemoveTimeOut(m__addFVID);
            m__addFVID = -1;
        }

        if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
        {
            SceneCameraOtherSkillMode cameraModeCardManual = CameraManager.singleton.cameraCtrl.curMode as SceneCameraOtherSkillMode;
            cameraModeCardManual.PlayFadeOut();
            m__addFVID = TimerManager.SetTimeOut(0.15f, ResetCameara);
        }
    }

    private void ResetCameara()
    {
        if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
        {
            var mode = CameraManager.singleton.cameraCtrl.curMode;
            if (mode != null)
                mode.AddCameraTarget(null);
            base.SwitchFV();
            CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
            modelUnit.AttachSceneCamera();
        }
    }
}
