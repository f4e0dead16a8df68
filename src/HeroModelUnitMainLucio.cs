/// <summary>
/// 路西奥主角模型单元
/// </summary>
public class HeroModelUnitMainLucio : HeroModelUnitMain
{
    /// <summary>
    /// Sets up the managers as the base class does, then also creates the TV model for this
    /// main-hero model unit.
    /// </summary>
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        CreateTVModel();
    }
}
