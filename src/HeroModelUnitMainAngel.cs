/// <summary>
/// Angel variant of the main hero model. It builds the third-view model right after base setup and
/// installs the angel controller. In first view a landing sets the "huanchong" trigger instead of
/// playing a clip. Its controller's state is cleared along with the base state.
/// </summary>
public class HeroModelUnitMainAngel : HeroModelUnitMain
{
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        CreateTVModel();
    }

    #region 初始化相关

    protected override void InitCtrl()
    {
        m_heroCtrl = new HeroModelUnitCtrlMainAngel();
        m_heroCtrl.Init(m_hero, this);
    }

    #endregion

    public override void JumpFinished()
    {
        if (InThirdViewMode())
        {
            m_tvModel.JumpFinished();
        }
        else
        {
            aniCtrl.SetTrigger("huanchong");
        }
    }

    public override void ClearState()
    {
        base.ClearState();
        if (m_heroCtrl != null)
        {
            m_heroCtrl.ClearState();
        }
    }
}
