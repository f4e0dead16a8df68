/// <summary>
/// A hero's combo of skills: the time (seconds) a combo stays open, and whether the right mouse
/// button is held this frame.
/// </summary>
public class CombSkill
{
    public float comboTime;
    public bool RBtnDown;

    public void Init(float time)
    {
        comboTime = time;
    }
}
