/// <summary>
/// Scales both look deltas by lookAroundSpeedFactor before the base controller handles them; the
/// factor starts at 1, and while dead-eye sets it to 0.2, a horizontal delta of 10 becomes 2.
/// </summary>
public class HeroModelUnitCtrlMainMccree : HeroModelUnitCtrlMain
{
    float _lookAroundSpeedFactor;
    public float lookAroundSpeedFactor
    {
        get { return _lookAroundSpeedFactor; }
        set { _lookAroundSpeedFactor = value; }
    }

    public HeroModelUnitCtrlMainMccree()
    {
        lookAroundSpeedFactor = 1;
    }
    protected override void OnLook(float deltaX, float deltaY)
    {
        base.OnLook(deltaX * lookAroundSpeedFactor, deltaY * lookAroundSpeedFactor);
    }
}
