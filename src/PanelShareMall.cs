/*
 * Runs a shop screen that lists mall items from config and shows the player's sharedcoin balance.
 * Each time it is shown, OnShow rebuilds listItems from the mall rows of shop type 1, pairing each
 * row with its hero config line and item data. It then turns the hero tab on and applies the HERO
 * filter. Each tab toggle filters listItems by a fixed type string and gives the matching entries
 * to the grid. The balance label is refreshed whenever "mainplayer_info_change" fires.
 * ShowItemByType reads listItems, so it relies on OnShow having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>  
/// 摘要说明：分享商城库存奖励界面类  
/// </summary>  
public class PanelShareMall : BasePanel
{
    /// <summary>
    /// The logged-in player (Game.PlayerProxy's role data).
    /// </summary>
    private RoleData mainPlayer { get { return Game.PlayerProxy.roleData; } }

    /// <summary>
    /// Each HeroMallData entry is drawn with ItemMallSkinRenderOrHero, using the ItemHeroOrSkin
    /// child as the template.
    /// </summary>
    DataGrid m_mallgrid ;

    List<ConfigMallLine> sharemallLines;// 摘要：商城数据
    /// <summary>
    /// The full, unfiltered list that is rebuilt in OnShow and that every tab filters from.
    /// </summary>
    List<HeroMallData> listItems;

    Text sharedcoin;

    Toggle m_hero;
    Toggle m_skin;
    Toggle m_weapon;
    Toggle m_rune;
    Toggle m_other;

    ToggleGroup m_group;

    public PanelShareMall() : base()
    {
        base.SetPanelPrefabPath("MallGo");
    }
    /// <summary> 
    /// 摘要：初始化
    /// </summary>
    public override void Init()
    {
        m_mallgrid = this.m_tran.Find("mallgrid/content").gameObject.AddComponent<DataGrid>();
        m_mallgrid.SetItemRender(m_tran.Find("mallgrid/content/ItemHeroOrSkin").gameObject, typeof(ItemMallSkinRenderOrHero));

        sharedcoin = this.m_tran.Find("sharecoin").GetComponent<Text>();

        m_hero = this.m_tran.Find("mall/content/tabHero").GetComponent<Toggle>();
        m_skin = this.m_tran.Find("mall/content/tabskin").GetComponent<Toggle>();
        m_weapon = this.m_tran.Find("mall/content/tabWeapon").GetComponent<Toggle>();
        m_rune = this.m_tran.Find("mall/content/tabRune").GetComponent<Toggle>();
        m_other = this.m_tran.Find("mall/content/tabOther").GetComponent<Toggle>();
        m_group = this.m_tran.Find("mall/content").GetComponent<ToggleGroup>();
    }

    public void UpdateCoin()
    {
        // mainPlayer reads Game.PlayerProxy.roleData on each access, so this shows the current
        // balance.
        sharedcoin.text = mainPlayer.sharedcoin.ToString();
    }
    //绑定事件监听器
    public override void InitEvent()
    {
        AddEventListener("mainplayer_info_change", UpdateCoin);
        // Each tab passes a fixed type string that must exactly match ConfigMallLine.Type for its
        // items to appear.
        m_hero.Get().Click(delegate (GameObject target, PointerEventData eventData)
        {
            ShowItemByType("HERO");
        });
        m_skin.Get().Click(delegate (GameObject target, PointerEventData eventData)
        {
            ShowItemByType("SKIN");
        });

        m_weapon.Get().Click(delegate (GameObject target, PointerEventData eventData)
        {
            ShowItemByType("WEAPON");
        });

        m_rune.Get().Click(delegate (GameObject target, PointerEventData eventData)
        {
            ShowItemByType("RUNE");
        });

        m_other.Get().Click(delegate (GameObject target, PointerEventData eventData)
        {
            ShowItemByType("OTHER");
        });
    }

    /// <summary> 
    /// 摘要：OnBack
    /// </summary>
    public override  void OnBack()
    {
      
    }

    public override  void OnDestroy()
    {
    }

    public override  void OnHide()
    {
 
    }

    public override  void OnShow()
    {
        #region 分享商城

        sharemallLines = new List<ConfigMallLine>();
        sharemallLines.Clear();
        listItems = new List<HeroMallData>();
        // Only mall rows of shop type 1 are listed, and they are copied into a new list.
        sharemallLines = new List<ConfigMallLine>(ConfigManager.GetConfig<ConfigMall>().GetItemsByShopType(1));
        //初始化商城物品信息
        for (int i = 0; i < sharemallLines.Count; i++)
        {
            // The hero line and the item are looked up per row by HeroId and ItemId alongside the
            // mall row itself.
            listItems.Add(new HeroMallData()
            {
                herodata = ConfigManager.GetConfig<ConfigHero>().GetLine(sharemallLines[i].HeroId),
                item = ItemDataManager.GetItem(sharemallLines[i].ItemId),
                malldata = sharemallLines[i],
            });
        }

        // The full list is set here, but the HERO filter at the end of OnShow replaces it.
        m_mallgrid.Data = listItems.ToArray();
        #endregion

        sharedcoin.text = mainPlayer.sharedcoin.ToString();

        // The group is cleared and the hero tab is set on so the highlighted tab matches the
        // filter applied next. Setting isOn is not a pointer click, so ShowItemByType is called
        // directly.
        m_group.SetAllTogglesOff();
        m_hero.isOn = true;
        ShowItemByType("HERO"); 
    }

    public void ShowItemByType(string Type)
    {
        List<HeroMallData> menuItems = new List<HeroMallData>();
        for (int i = 0; i < listItems.Count; i++)
        {
            // The comparison is an exact, case-sensitive string match, so a row typed "skin" would
            // not show under the "SKIN" tab.
            if (listItems[i].malldata.Type == Type)
            {
                menuItems.Add(listItems[i]);
            }
        }

       

        // If no entry matches, the grid gets an empty array and shows nothing.
        m_mallgrid.Data = menuItems.ToArray();
    }

    public override  void Update()
    {
    }
}
