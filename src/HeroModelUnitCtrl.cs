/// <summary>
/// Base controller for a hero's model unit. Init creates an InterfaceManager, stores the hero and
/// unit, then calls the RegEvent hook. Update and Reset forward to that manager, and Release
/// removes all events before releasing it. IsOnCar is true only when the unit is on a car and its
/// moveState is None, so a flying unit never counts.
/// </summary>
public class HeroModelUnitCtrl : EventDispatcher, IManager
{
    protected InterfaceManager m_im;
    protected HeroBase m_hero;
    protected HeroModelUnit m_modelUnit;
    public virtual void Init(HeroBase hero, HeroModelUnit modelUnit)
    {
        m_im = new InterfaceManager();
        m_hero = hero;
        m_modelUnit = modelUnit;
        this.RegEvent();
    }
    public virtual void Release()
    {
        this.UnregEvent();
        m_im.Release();
    }
    public virtual void Reset()
    {
        m_im.Reset();
    }
    public virtual void RegEvent()
    {
    }
    public virtual bool IsOnCar()
    {
        return m_modelUnit.IsOnCar() && m_modelUnit.moveState == MoveActionState.None;
    }
    protected virtual void UnregEvent()
    {
        this.RemoveAllEvent();
    }
    public virtual void Update()
    {
        m_im.Update();
    }
    public virtual void DealHook(HeroBase hero)
    {
    }
    public virtual void ClearState()
    {
    }
    public virtual float moveSpeed
    {
        get
        {
            return 0f;
        }
    }
}
