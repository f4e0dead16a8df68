/*
 * Hosts two subviews, a share-with-friends view and a mall view, which it preloads and switches
 * with two tab toggles. Clicking a tab shows its view and hides the other. OnShow starts on the
 * share view unless the first parameter is "mall". The back button hides this panel and shows
 * PanelMain2.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelShare : BasePanel
{
    private Toggle m_share;
    private Toggle m_mall;
    private GameObject m_back;

    private PanelShareFriend m_psf;
    private PanelShareMall m_psm;

    public PanelShare()
    {
        SetPanelPrefabPath("UI/Main/PanelShare");
        this.AddPreLoadPanel<PanelShareFriend>();
        this.AddPreLoadPanel<PanelShareMall>();
        AddPreLoadRes("UI/Main/PanelShare", EResType.UI);
    }

    public override void Init()
    {
        m_share =  m_tran.Find("malltabgroup/content/tabShare").GetComponent<Toggle>();
        m_mall = m_tran.Find("malltabgroup/content/tabMall").GetComponent<Toggle>();

        m_back = m_tran.Find("back").gameObject;

        m_psf = this.AddView<PanelShareFriend>();
        m_psm = this.AddView<PanelShareMall>();
    }

    public override void InitEvent()
    {
        m_back.OnPointerClick((o, e) =>
        {
            HidePanel();
            UIManager.ShowPanel<PanelMain2>(null, true);
        });
        m_share.OnPointerClick((o, e) =>
        {
            ShowView(m_psf);
            m_psm.HidePanel();
        });
        m_mall.OnPointerClick((o, e) =>
        {
            ShowView(m_psm);
            m_psf.HidePanel();
        });
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        m_share.isOn = true;
        m_mall.isOn = false;

        ShowView(m_psf);
        m_psm.HidePanel();

        // The share default is applied first and then overridden, so a missing parameter or any
        // value other than "mall" leaves the share view on.
        if (HasParams(1) && "mall" == m_params[0].ToString())
        {
            m_share.isOn = false;
            m_mall.isOn = true;

            ShowView(m_psm);
            m_psf.HidePanel();
        }
    }

    public override void Update()
    {
    }
}
