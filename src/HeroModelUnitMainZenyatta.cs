/// <summary>
/// Main-hero model unit that also creates the third-view model after base manager setup.
/// </summary>
public class HeroModelUnitMainZenyatta : HeroModelUnitMain
{
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        CreateTVModel();
    }
}
