/*
 * Drives the mall's recommendation page: a banner carousel with page indicators, a grid of new
 * heroes or skins, and a grid of hot items, all filled from config tables. The carousel keeps two
 * page numbers, page (where the banner grid rests) and topage (where it should go). Indicator
 * clicks or a five-second timer change topage, and Update scrolls the grid's horizontal position
 * toward it a step per frame. The indicator grid lists the same banners in reverse order, so
 * indicator index i stands for page Length - 1 - i. Nested renderers show each banner, an empty
 * indicator, and each hot item with its price and a click that opens a purchase panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelMallReco : BasePanel
{
    /// <summary>
    /// Banner grid; Update drives its horizonPos, so page p rests at p / (Length - 1).
    /// </summary>
    private DataGrid m_advGrid;
    /// <summary>
    /// Indicator grid bound to the same banner array as m_advGrid, so both have equal lengths,
    /// which the reversed index mapping depends on.
    /// </summary>
    private DataGrid m_advPageGrid;
    private DataGrid m_newGrid;
    private DataGrid m_hotGrid;
    public PanelMallReco()
    {
        // Preloads the Role atlas, which ItemHot uses for icons of ROLE mall lines.
        SetPanelPrefabPath("mallbg/mallpanelgroup/RecoItemPanel");
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    public override void Init()
    {
        m_advGrid = m_tran.Find("adPart/AdGrid/content").gameObject.AddComponent<DataGrid>();
        m_advGrid.SetItemRender(m_tran.Find("ItemImg").gameObject, typeof(ItemAdv));

        m_advPageGrid = m_tran.Find("adPart/pageGrid/content").gameObject.AddComponent<DataGrid>();
        m_advPageGrid.SetItemRender(m_tran.Find("adPart/pageGrid/content/Page").gameObject, typeof(ItemAdvPage));
        // OnShow sets the selection explicitly to the indicator for page 0, and indicator index 0
        // would mean the last page.
        m_advPageGrid.autoSelectFirst = false;

        m_advGrid.Data = ConfigManager.GetConfig<ConfigMallAdv>().m_dataArr;
        m_advPageGrid.Data = ConfigManager.GetConfig<ConfigMallAdv>().m_dataArr;

        m_newGrid = m_tran.Find("newPart/HeroCardGrid/content").gameObject.AddComponent<DataGrid>();
        m_newGrid.SetItemRender(m_tran.Find("newPart/HeroCardGrid/content/ItemHeroOrSkin").gameObject, typeof(ItemMallSkinRenderOrHero));
        m_newGrid.autoSelectFirst = false;

        m_hotGrid = m_tran.Find("hotPart/hotGrid/content").gameObject.AddComponent<DataGrid>();
        m_hotGrid.SetItemRender(m_tran.Find("hotPart/hotGrid/content/ItemHot").gameObject, typeof(ItemHot));
        m_hotGrid.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
        m_advPageGrid.onItemSelected += OnAdvPageClick;
    }

    /// <summary>
    /// Turns an indicator selection into a carousel target; Update does the scrolling. Example with
    /// 4 banners: indicator 3 sets topage to 4 - 3 - 1 = 0, and indicator 0 sets it to 3.
    /// </summary>
    public void OnAdvPageClick(object randerdata)
    {
        topage = m_advPageGrid.Data.Length - m_advPageGrid.SeletedIndex - 1;
    }

    //当界面点击返回按钮
    public override void OnBack()
    {

    }

    //当界面销毁时调用
    public override void OnDestroy()
    {

    }

    //界面被隐藏时调用
    public override void OnHide()
    {

    }

    //决定界面的内容展示
    public override void OnShow()
    {
        // Rebinds both banner grids to the same config array on every show.
        m_advGrid.Data = ConfigManager.GetConfig<ConfigMallAdv>().m_dataArr;
        m_advPageGrid.Data = ConfigManager.GetConfig<ConfigMallAdv>().m_dataArr;
        // Restarts the auto-advance timer, so the shown banner stays up for the full five seconds.
        lastchangeTime = Time.time;
        // On the reversed indicator grid, index Length - 1 is page 0.
        m_advPageGrid.Select(m_advPageGrid.Data.Length - 1);
        m_newGrid.Data = GetHeroMallDataNew();
        m_hotGrid.Data = ConfigManager.GetConfig<ConfigMall>().GetHotRecoItem();
    }

    /// <summary>
    /// Pairs every new-recommended mall line with the hero config found by its HeroId, keeping
    /// config order; returns an empty array when no line is marked new.
    /// </summary>
    public HeroMallData[] GetHeroMallDataNew()
    {
        ConfigMallLine[] newmall = ConfigManager.GetConfig<ConfigMall>().GetNewRecoItem();
        List<HeroMallData> herodatas = new List<HeroMallData>();

        for (int i = 0; i < newmall.Length; i++)
        {
            ConfigHeroLine heroline = ConfigManager.GetConfig<ConfigHero>().GetLine(newmall[i].HeroId);
            herodatas.Add(new HeroMallData() { herodata = heroline, malldata = newmall[i] });
        }

        return herodatas.ToArray();
    }

    /// <summary>
    /// Redraws the new grid's current items without rebinding data; the message content is not
    /// read.
    /// </summary>
    private void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        m_newGrid.UpdateView();
    }

    /// <summary>
    /// Page the banner grid currently rests on.
    /// </summary>
    private int page;
    /// <summary>
    /// Page the carousel is scrolling toward; set by indicator clicks and by the timer in Update.
    /// </summary>
    private int topage;
    private float speed;
    /// <summary>
    /// Time.time of the last arrival or show, used for the five-second auto-advance.
    /// </summary>
    private float lastchangeTime;

    public override void Update()
    {
        if (page != topage)
        {
            if (page < topage)
            {
                // The step is computed from page, which does not change until arrival, so it is
                // constant and a move takes about 20 frames. Example with 5 banners, page 0 to
                // topage 2: step 2 / 4 / 20 = 0.025, target 2 / 4 = 0.5, reached after 20 frames.
                speed = (topage - page) / (m_advGrid.Data.Length - 1f) / 20;
                m_advGrid.horizonPos += speed;
                // Overshoot is clamped to the exact target, then page catches up and the timer
                // restarts.
                if (m_advGrid.horizonPos >= topage / (m_advGrid.Data.Length - 1f))
                {
                    m_advGrid.horizonPos = topage / (m_advGrid.Data.Length - 1f);
                    page = topage;
                    lastchangeTime = Time.time;
                }
            }
            else
            {
                // Same formula; topage < page makes the step negative, so the grid scrolls back.
                // Wrapping from the last of 5 pages to 0 gives -4 / 4 / 20 = -0.05 per frame.
                speed = (topage - page) / (m_advGrid.Data.Length - 1f) / 20;
                m_advGrid.horizonPos += speed;
                if (m_advGrid.horizonPos <= topage / (m_advGrid.Data.Length - 1f))
                {
                    m_advGrid.horizonPos = topage / (m_advGrid.Data.Length - 1f);
                    page = topage;
                    lastchangeTime = Time.time;
                }
            }
        }
        else
            speed = 0f;

        // Auto-advance fires only when the carousel is at rest and five seconds have passed since
        // it last arrived.
        if (Time.time - lastchangeTime >= 5.0f && page == topage)
        {
            // From the last page the carousel wraps to page 0, scrolling all the way back, and
            // highlights indicator Length - 1.
            if (page == m_advPageGrid.Data.Length - 1)
            {
                topage = 0;
                m_advPageGrid.Select(m_advPageGrid.Data.Length - 1);
            }
            else
            {
                // Otherwise it moves one page ahead and highlights the reversed indicator; with 4
                // banners, topage 1 selects indicator 2.
                topage++;
                m_advPageGrid.Select(m_advPageGrid.Data.Length - topage - 1);
            }
        }
    }

    /// <summary>
    /// Banner renderer: shows the banner image and opens a mall tab when clicked.
    /// </summary>
    public class ItemAdv : ItemRender
    {
        private Image m_img;

        public override void Awake()
        {
            m_img = transform.GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            // A renderer can receive new data more than once, so earlier click handlers are
            // removed before the new one is added; otherwise clicks would stack.
            UGUIClickHandler.Get(transform).RemoveAllHandlers();

            ConfigMallAdvLine info = data as ConfigMallAdvLine;

            // The sprite comes from the Main atlas, named by the config line's AdImg.
            ExtendFuncHelper.SetSprite(m_img, ResourceManager.LoadSprite("Main", info.AdImg));

            UGUIClickHandler.Get(transform).AddClick(delegate
            {
                GotoPanel(info.GoToPanel);
            });
        }

        /// <summary>
        /// Maps a config panel name to a tab of PanelMall; each name matches at most one branch,
        /// and names matching none do nothing.
        /// </summary>
        public void GotoPanel(string panel)
        {
            if (panel == "PanelHeroMall")
            {
                UIManager.GetPanel<PanelMall>().tabClick("tabHero");
            }
            if (panel == "PanelHeroSkin")
            {
                UIManager.GetPanel<PanelMall>().tabClick("tabSkin");
            }
            if (panel == "PanelHeroItem")
            {
                UIManager.GetPanel<PanelMall>().tabClick("tabOff");
            }
            // Opens the same tab as PanelHeroItem, then also selects sub-tab 2 of its item panel.
            if (panel == "PanelHeroItemNewer")
            {
                UIManager.GetPanel<PanelMall>().tabClick("tabOff");
                UIManager.GetPanel<PanelMall>().m_panelitem.SelectTab(2);
            }
            if (panel == "PanelNewMall")
            {
                UIManager.GetPanel<PanelMall>().tabClick("tabNew");
            }
            if (panel == "PanelMallWeapon")
            {
                UIManager.GetPanel<PanelMall>().tabClick("tabWeapon");
            }
        }
    }

    /// <summary>
    /// Indicator renderer with no content of its own; entries matter only through the grid's
    /// selection.
    /// </summary>
    public class ItemAdvPage : ItemRender
    {
        public override void Awake()
        {
        }

        protected override void OnSetData(object data)
        {
        }
    }

    /// <summary>
    /// Hot item cell: name, grade background, icon, price with an optional original price, currency
    /// icon, a long-press tip and a click that opens a purchase panel chosen by type.
    /// </summary>
    public class ItemHot : ItemRender
    {
        private Text name;
        private Image icon;
        private Image bg;
        private GameObject m_disgo;
        private Text m_oricost;
        private Text cost;
        private Image moneyIcon;
        private ConfigItemLine m_item;

        public override void Awake()
        {
            name = m_tran.Find("name").GetComponent<Text>();
            bg = m_tran.Find("item").GetComponent<Image>();
            icon = m_tran.Find("item/icon").GetComponent<Image>();
            // m_disgo and m_oricost are the same child; the object is toggled and its Text shows
            // the original price.
            m_disgo = m_tran.Find("item/oricost").gameObject;
            m_oricost = m_tran.Find("item/oricost").GetComponent<Text>();
            cost = m_tran.Find("item/cost").GetComponent<Text>();
            moneyIcon = m_tran.Find("item/cost/Image").GetComponent<Image>();
            // Long-press tips read m_item, which OnSetData sets.
            MiniTipsManager.get(gameObject).miniTipsLongPressedDataFunc = showMiniTip;
        }

        /// <summary>
        /// Returns null until data has been set, so a long press before then shows no tip.
        /// </summary>
        private MiniTipsData showMiniTip(GameObject go)
        {
            if (m_item == null)
            {
                return null;
            }

            return new MiniTipsData()
            {
                name = m_item.DispName,
                dec = m_item.Desc
            };
        }

        protected override void OnSetData(object data)
        {
            UGUIClickHandler.Get(gameObject).RemoveAllHandlers();
            ConfigMallLine conf = data as ConfigMallLine;
            name.text = conf.Name;
            // The background sprite name comes from the item grade; grade 3 gives item_cell_bg_3.
            ExtendFuncHelper.SetSprite(bg, ResourceManager.LoadSprite("Icon", "item_cell_bg_" + ItemDataManager.GetItem(conf.ItemId).Grade));
            // ROLE mall lines take their icon from the Role atlas; every other type uses the Icon
            // atlas.
            if (conf.Type != "ROLE")
            {
                ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(conf.ItemId).Icon));
            }
            else
            {
                ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Role", ItemDataManager.GetItem(conf.ItemId).Icon));
            }

            // Only the first discount entry is checked; it counts when CheckDiscountInTime gives
            // more than 0, that is, within its window with time left.
            if (conf.DiscountGroup.Length > 0 && CheckDiscountInTime(conf.DiscountGroup[0]) > 0)
            {
                ExtendFuncHelper.TrySetActive(m_disgo, true);
                // The original price is the first cost entry; the discounted price takes its place
                // in the cost label.
                m_oricost.text = string.Format("Original Price: {0}", conf.CostGroup[0].price);
                cost.text = conf.DiscountGroup[0].price + "";
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_disgo, false);
                cost.text = conf.CostGroup[0].price + "";
            }
            // The currency icon follows the first cost entry whether or not a discount applies.
            ExtendFuncHelper.SetSprite(moneyIcon, ResourceManager.LoadMoneyIcon(conf.CostGroup[0].moneytype));
            ConfigItemLine item = ItemDataManager.GetItem(conf.ItemId);
            m_item = item;
            // Item type picks the purchase panel: ROLE, HERO and EQUIP open skin, hero and weapon
            // panels with a HeroMallData wrapper whose status is 99. These are tested before the
            // mall line's GIFTBAG type, and GIFTBAG and every other type get the raw mall line.
            if (item.Type == "ROLE")
            {
                ConfigHeroLine heroconf;
                heroconf = ConfigManager.GetConfig<ConfigHero>().GetLine(conf.HeroId);
                HeroMallData hm = new HeroMallData() { herodata = heroconf, malldata = conf, status = 99 };
                UGUIClickHandler.Get(gameObject).AddClick((go, d) =>
                {
                    UIManager.PopPanel<PanelBuySkin>(new object[] { hm }, true);
                });
            }
            else if (item.Type == "HERO")
            {
                ConfigHeroLine heroconf;
                heroconf = ConfigManager.GetConfig<ConfigHero>().GetLine(conf.HeroId);
                HeroMallData hm = new HeroMallData() { herodata = heroconf, malldata = conf, status = 99 };
                UGUIClickHandler.Get(gameObject).AddClick((go, d) =>
                {
                    UIManager.PopPanel<PanelBuyHero>(new object[] { hm }, true);
                });
            }
            else if (conf.Type == "GIFTBAG")
            {
                UGUIClickHandler.Get(gameObject).AddClick((go, d) =>
                {
                    UIManager.PopPanel<PanelBuyGiftBag>(new object[] { data }, true);
                });
            }
            else if (item.Type == "EQUIP")
            {
                ConfigHeroLine heroconf;
                heroconf = ConfigManager.GetConfig<ConfigHero>().GetLine(conf.HeroId);
                HeroMallData hm = new HeroMallData() { herodata = heroconf, malldata = conf, status = 99 };
                UGUIClickHandler.Get(gameObject).AddClick((go, d) =>
                {
                    UIManager.PopPanel<PanelBuyWeapon>(new object[] { hm }, true);
                });
            }
            else
            {
                UGUIClickHandler.Get(gameObject).AddClick((go, d) =>
                {
                    UIManager.PopPanel<PanelBuyItem>(new object[] { data }, true);
                });
            }
        }

        /// <summary>
        /// Returns -1 when now is before the start or after the end, otherwise the days left
        /// rounded up. Example: 1.2 days left gives 2, and exactly at the end gives 0, which
        /// callers' &gt; 0 tests treat as no discount.
        /// </summary>
        private int CheckDiscountInTime(MallDiscountData data)
        {
            DateTime starttime = TimeUtil.GetTime((int)data.startTime);
            DateTime endtime = TimeUtil.GetTime((int)data.endTime);
            if (TimeUtil.GetNowTime() < starttime || TimeUtil.GetNowTime() > endtime)
                return -1;
            return (int)Math.Ceiling((endtime - TimeUtil.GetNowTime()).TotalDays);
        }
    }
}
