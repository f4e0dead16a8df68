/// <summary>
/// Main-hero status that adds a switchWeapon flag. Its Reset clears _jump again after the base
/// Reset, and leaves switchWeapon unchanged.
/// </summary>
public class HeroStatusMain : HeroStatus
{
    bool _switchWeapon;

    public override void Reset()
    {
        base.Reset();
        _jump = false;
    }


    public bool switchWeapon
    {
        get
        {
            return _switchWeapon;
        }
        set
        {
            _switchWeapon = value;
        }
    }
}
