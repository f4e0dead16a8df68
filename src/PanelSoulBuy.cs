/*
 * Lists soul shop items in three tabs and shows the player's matching soul balance. The tab
 * buttons set nowTab, and UpdateView refills the grid with that shop type's ConfigMall lines and
 * the matching balance: 141 with hero_soul, 142 with skin_soul, 143 with weapon_skin_soul. The
 * rows are ItemSoulBuy renderers, and a purchase reply redraws the current tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Image=UnityEngine.UI.Image;
using Text=UnityEngine.UI.Text;

public partial class PanelSoulBuy : BasePanel
{
    private DataGrid m_itemgrid;
    private Text soulNum;
    private bool isshowHero = true;
    /// <summary>
    /// Starts on the Hero tab. OnShow does not reset it, so the panel reopens on the last tab
    /// chosen.
    /// </summary>
    private int nowTab = 141;
    public PanelSoulBuy()
    {
        SetPanelPrefabPath("UI/Mall/PanelSoulBuy");
        AddPreLoadRes("UI/Mall/PanelSoulBuy", EResType.UI);
    }

    #region 模板方法
    public override void Init()
    {
        m_itemgrid = m_tran.Find("itemgrid/content").gameObject.AddComponent<DataGrid>();
        m_itemgrid.SetItemRender(m_tran.Find("itemgrid/content/ItemSoul").gameObject, typeof(ItemSoulBuy));
        soulNum = m_tran.Find("icon/Text").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIEventListener.Get(m_tran.Find("close").gameObject).onClick = (go, eventdata) =>
        {
            HidePanel();
        };
        UGUIEventListener.Get(m_tran.Find("HeroTab/content/Hero").gameObject).onClick = (go, eventdata) =>
        {
            nowTab = 141;
            UpdateView();
        };
        UGUIEventListener.Get(m_tran.Find("HeroTab/content/Skin").gameObject).onClick = (go, eventdata) =>
        {
            nowTab = 142;
            UpdateView();
        };
        UGUIEventListener.Get(m_tran.Find("HeroTab/content/Weapon").gameObject).onClick = (go, eventdata) =>
        {
            nowTab = 143;
            UpdateView();
        };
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
        UpdateView();
    }

    /// <summary>
    /// Any nowTab value other than these three leaves the grid and balance as they were.
    /// </summary>
    private void UpdateView()
    {
        if (nowTab == 141)
        {
            m_itemgrid.Data = ConfigManager.GetConfig<ConfigMall>().GetItemsByShopType(141);
            soulNum.text = PlayerModel.Instance.hero_soul.ToString();
        }
        else if (nowTab == 142)
        {
            m_itemgrid.Data = ConfigManager.GetConfig<ConfigMall>().GetItemsByShopType(142);
            soulNum.text = PlayerModel.Instance.skin_soul.ToString();
        }
        else if (nowTab == 143)
        {
            m_itemgrid.Data = ConfigManager.GetConfig<ConfigMall>().GetItemsByShopType(143);
            soulNum.text = PlayerModel.Instance.weapon_skin_soul.ToString();
        }
    }

    public override void Update()
    {
    }
#endregion

    /// <summary>
    /// Redraws the current tab after a purchase reply so the row states and the balance follow the
    /// new ownership.
    /// </summary>
    private void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        UpdateView();
    }
}
