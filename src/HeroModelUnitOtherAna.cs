/// <summary>
/// Toggles an aiming pose. When the animator exists, OpenScope sets its "aim" flag and switches the
/// turn animations to their alternate clips, and CloseScope restores both.
/// </summary>
public class HeroModelUnitOtherAna : HeroModelUnitOtherTV
{
    public void OpenScope()
    {
        if (aniCtrl != null)
        {
            aniCtrl.SetBool("aim", true);
        }
        m_turnRightAni = "turnRight2";
        m_turnLeftAni = "turnLeft2";
    }
    
    public void CloseScope()
    {
        if (aniCtrl != null)
        {
            aniCtrl.SetBool("aim", false);
        }

        m_turnRightAni = "turnRight";
        m_turnLeftAni = "turnLeft";
    }
}
