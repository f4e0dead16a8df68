/// <summary>
/// Aim-assist target choice of the main hero: each Update picks the target(s); select is the
/// first one. The hero types that assist fill this in (e.g. Ana's friend and enemy choice).
/// </summary>
public abstract class AssistSelect
{
    protected HeroBase m_select;

    public HeroBase select { get { return m_select; } }

    public abstract void Update();

    public virtual HeroBase[] GetSelects()
    {
        return m_select == null ? new HeroBase[0] : new HeroBase[] { m_select };
    }
}
