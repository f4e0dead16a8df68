/// <summary>
/// Main-hero model unit that also calls CreateTVModel during setup and caps the first-view camera's
/// far clip plane at 25. On revive it sets the "hook" animator flag and clears it 0.1 seconds
/// later.
/// </summary>
public class HeroModelUnitMainRoadHog : HeroModelUnitMain
{
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        CreateTVModel();
    }

    protected override void InitFVCamera()
    {
        base.InitFVCamera();
        if (m_viewMode == EUnitViewMode.FV)
        {
            fvCamera.SetFarClipPlane(25f);
        }
    }

    public override void Revive()
    {
        base.Revive();
        aniCtrl.SetBool("hook", true);
        TimerManager.SetTimeOut(0.1f, ResetHoodAnim, false);
    }

    private void ResetHoodAnim()
    {
        aniCtrl.SetBool("hook", false);
    }
}
