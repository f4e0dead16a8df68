/*
 * Shows the player's VIP status and a paged browser of every VIP level's rewards. OnShow fills the
 * header from the stored spend through UpdateVip, points the page index showViplvl at the current
 * level, loads all ConfigVip lines into the horizontal grid, and asks the server for VIP data. The
 * server reply sets m_isInDown and redraws the header. The arrow buttons change showViplvl,
 * UpdataVipContent turns it into a scroll target, and Update eases the grid toward that target
 * each frame, while the nested renderers draw each level page and each reward item.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class PanelVip : BasePanel
{
    private Text vipdescTxt;
    private Image vipdescImg;
    private Text vipdescTxt2;
    private Image vipbar;
    private Image vipNum;
    /// <summary>
    /// Level computed from the stored spend by UpdateVip; OnShow copies it into showViplvl.
    /// </summary>
    private int viplvl;
    /// <summary>
    /// Level page the arrows currently target; PreLvl and NextLvl keep it between 1 and maxlvl.
    /// </summary>
    private int showViplvl;
    private GameObject m_pre;
    private GameObject m_next;
    private int maxlvl;
    private DataGrid m_vipGrid;
    /// <summary>
    /// Normalized horizontal grid position of the page for showViplvl, from 0 for level 1 to 1 for
    /// maxlvl.
    /// </summary>
    private float target;
    private bool isnext;
    /// <summary>
    /// Tells Update which way to ease toward target; UpdataVipContent sets at most one of ispre and
    /// isnext.
    /// </summary>
    private bool ispre;
    /// <summary>
    /// Set from the server's level-down state; while it is true, UpdateVip shows an empty bar
    /// instead of progress.
    /// </summary>
    private bool m_isInDown;
    public PanelVip()
    {
        SetPanelPrefabPath("UI/Member/PanelVip");
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("UI/Member/PanelVip", EResType.UI);
    }

    public override void Init()
    {
        vipdescTxt = m_tran.Find("vipdes/Text").GetComponent<Text>();
        vipdescTxt2 = m_tran.Find("vipdes/Text2").GetComponent<Text>();
        vipdescImg = m_tran.Find("vipdes/icon").GetComponent<Image>();
        vipbar = m_tran.Find("vip/vipbar").GetComponent<Image>();
        vipNum = m_tran.Find("vip/viplvl").GetComponent<Image>();
        m_pre = m_tran.Find("prelvl").gameObject;
        m_next = m_tran.Find("nextlvl").gameObject;
        maxlvl = ConfigManager.GetConfig<ConfigVip>().GetMaxId();
        m_vipGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_vipGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/ItemVip").gameObject, typeof(ItemVip));
    }

    /// <summary>
    /// Redraws the header: the level badge, the text about reaching the next level, and the
    /// progress bar. In normal state below max level, the bar shows the spend gained inside the
    /// current level's band. For example, with a threshold of 100 for the current level, 300 for
    /// the next and 150 spent, the text asks for 150 more and the bar fills (150-100)/(300-100) =
    /// 0.25.
    /// </summary>
    void UpdateVip()
    {
        if (!m_isInDown)
        {
            viplvl = ConfigManager.GetConfig<ConfigVip>().GetNowLevel(AccountManager.ServerInfo.vounch_cost);
            if (viplvl < ConfigManager.GetConfig<ConfigVip>().GetMaxId())
            {
                int value1 = ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl + 1).VounchCost - AccountManager.ServerInfo.vounch_cost; ;
                vipdescTxt.text = "Spend more";
                vipdescImg.gameObject.TrySetActive(true);
                vipdescTxt2.text = string.Format("<color=yellow>{0}</color> become <color=yellow>VIP {1}</color>", value1, viplvl + 1);
                if (viplvl > 0)
                {
                    vipbar.fillAmount = (float)(AccountManager.ServerInfo.vounch_cost - ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl).VounchCost) / (float)(ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl + 1).VounchCost - ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl).VounchCost);
                }
                else
                {
                    // Level 0 has no lower threshold, so the bar is spend over the level 1 cost,
                    // e.g. 50 of 200 gives 0.25.
                    vipbar.fillAmount = (float)AccountManager.ServerInfo.vounch_cost / (float)ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl + 1).VounchCost;
                }
            }
            else
            {
                vipdescImg.gameObject.TrySetActive(false);
                vipdescTxt2.text = "";
                vipdescTxt.text = "Congratulations, you have reach the highest VIP level";
                vipbar.fillAmount = 1;
            }
            vipNum.SetSprite(ResourceManager.LoadSprite("Common2", string.Format("vip_{0}", viplvl.ToString())));

        }
        else
        {
            viplvl = ConfigManager.GetConfig<ConfigVip>().GetNowLevel(AccountManager.ServerInfo.vounch_cost);
            if (viplvl < ConfigManager.GetConfig<ConfigVip>().GetMaxId())
            {
               int value1 =1;
                vipdescTxt.text = "Spend more";
                vipdescImg.gameObject.TrySetActive(true);
                vipdescTxt2.text = string.Format("<color=yellow>{0}</color> become <color=yellow>VIP {1}</color>", value1, viplvl);
                if (viplvl > 0)
                {
                    vipbar.fillAmount = 0;
                }
                else
                {
                    vipbar.fillAmount = 0;
                }
            }
            else
            {
                vipdescImg.gameObject.TrySetActive(false);
                vipdescTxt2.text = "";
                vipdescTxt.text = "Congratulations, you have reach the highest VIP level";
                vipbar.fillAmount = 1;
            }
            vipNum.SetSprite(ResourceManager.LoadSprite("Common2", string.Format("vip_{0}", AccountManager.ServerInfo.vip_level.ToString())));
        }
        
    }

    /// <summary>
    /// Sets arrow visibility for showViplvl, hiding the back arrow at level 1 and the forward arrow
    /// at maxlvl. It then converts the level to a scroll target and picks the easing direction.
    /// </summary>
    private void UpdataVipContent(int lvl)
    {
        m_pre.TrySetActive(true);
        m_next.TrySetActive(true);
        if (showViplvl == maxlvl)
        {
            m_pre.TrySetActive(true);
            m_next.TrySetActive(false);
        }
        if (showViplvl == 1)
        {
            m_pre.TrySetActive(false);
            m_next.TrySetActive(true);
        }
        // This clamp runs after the arrow checks, so a level of 0 leaves both arrows shown while
        // the target becomes page 1.
        if (showViplvl == 0)
        {
            showViplvl = 1;
        }
        // Maps level to grid position: with maxlvl 10, level 4 gives 3/9, about 0.33.
        target = (showViplvl - 1)*1.0f/ (maxlvl-1);
        // When the positions are equal, both flags stay false and Update does nothing.
        ispre = target < m_vipGrid.horizonPos;
        isnext = target > m_vipGrid.horizonPos;
    }

    /// <summary>
    /// Steps one page back, never below 1.
    /// </summary>
    void PreLvl()
    {
        if (showViplvl >= 2)
        {
            showViplvl--;
        }
        UpdataVipContent(showViplvl);
    }

    /// <summary>
    /// Steps one page forward, never past maxlvl.
    /// </summary>
    void NextLvl()
    {
        if (showViplvl <= maxlvl - 1)
        {
            showViplvl++;
        }
        UpdataVipContent(showViplvl);
    }

    public override void InitEvent()
    {
        // The mall and recharge buttons open their panel and hide this one; the back button also
        // pops the recharge panel before hiding.
        m_tran.Find("MallBtn").Get().OnPointerClick((go, pointerData) =>
        {
            UIManager.ShowPanel<PanelMall>();
            HidePanel();
        });
        m_tran.Find("RechargeBtn").Get().OnPointerClick((go, pointerData) =>
        {
            UIManager.PopPanel<PanelRecharge>();
            HidePanel();
        });
        m_tran.Find("btnback").Get().OnPointerClick((go, pointerData) =>
        {
            UIManager.PopPanel<PanelRecharge>();
            HidePanel();
        });
        m_next.Get().OnPointerClick((go, pointerData) =>
        {
            NextLvl();
        });
        m_pre.Get().OnPointerClick((go, pointerData) =>
        {
           PreLvl();
        });

        // Shows the vip_tips rule text in a tip panel, turning stored backslash-n pairs into real
        // line breaks; nothing happens if that line is missing.
        m_tran.Find("rule").Get().OnPointerClick((go, pointerData) =>
        {
           ConfigRuleIntro dataConfig = ConfigManager.GetConfig<ConfigRuleIntro>();
            ConfigRuleIntroLine dataLine = dataConfig.GetLine("vip_tips");
            if (dataLine != null)
            {
                UIManager.ShowTipMulTextPanel(dataLine.Content.Replace("\\n", "\n"), dataLine.Title, 610, 440);
            }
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
        // UpdateVip must run first because it sets viplvl, which seeds showViplvl and the initial
        // scroll target.
        UpdateVip();
        showViplvl = viplvl;
        UpdataVipContent(viplvl);
        m_vipGrid.Data = ConfigManager.GetConfig<ConfigVip>().m_dataArr;
        
        // Requests the level-down flags; the reply is handled by Toc_player_vip_data, which
        // redraws the header.
        NetLayer.Send(new tos_player_vip_data());
    }
    /// <summary>
    /// Handles the server's VIP data. On the first visit after a level drop, it reports the visit
    /// back and shows a tip for three seconds. In every case it stores the level-down state and
    /// redraws the header.
    /// </summary>
    void Toc_player_vip_data(toc_player_vip_data data)
    {
        if (data.vip_level_down_first_in_recharge)
        {
            NetLayer.Send(new tos_player_vip_in_recharge_interface());
            TipsManager.Instance.ShowTips("Degraded", new Vector4(0, 0, 0, 0), new Vector2(0, 0), 3);
        }
            m_isInDown = data.vip_level_down_state;
            UpdateVip();
    }

    /// <summary>
    /// Eases the grid toward target by a tenth of the remaining distance each frame, then snaps to
    /// target and clears the flag once it reaches or passes it. For example, going from 0 to 0.33,
    /// the first frame moves to about 0.033.
    /// </summary>
    public override void Update()
    {
        if (ispre)
        {
            m_vipGrid.horizonPos -= (m_vipGrid.horizonPos - target) / 10f;
            if (m_vipGrid.horizonPos <= target)
            {
                m_vipGrid.horizonPos = target;
                ispre = false;
            }
        }
        if (isnext)
        {
            m_vipGrid.horizonPos -= (m_vipGrid.horizonPos - target) / 10f;
            if (m_vipGrid.horizonPos >= target)
            {
                m_vipGrid.horizonPos = target;
                isnext = false;
            }
        }
    }

    /// <summary>
    /// Renders one ItemInfo reward: its count, its icon at native size, its display name, and a
    /// background sprite chosen by the item's grade.
    /// </summary>
    public class itemReward : ItemRender
    {
        private Image icon;
        private Text name;
        private Text num;
        private Image bg;

        public override void Awake()
        {
            icon = m_tran.Find("bg/icon").GetComponent<Image>();
            name = m_tran.Find("bg/Text").GetComponent<Text>();
            num = m_tran.Find("bg/num").GetComponent<Text>();
            bg = m_tran.Find("bg").GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            ItemInfo info = data as ItemInfo;
            num.text = info.cnt.ToString();
            icon.SetSprite(ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(info.ID).Icon));
            icon.SetNativeSize();
            name.text = ItemDataManager.GetItem(info.ID).DispName;
            bg.SetSprite(ResourceManager.LoadSprite("Icon", "item_cell_bg_" + ItemDataManager.GetItem(info.ID).Grade));
        }
    }



    /// <summary>
    /// Renders one ConfigVipLine as a page with three sections: the level gift bag, the weekly bag
    /// and the privilege list.
    /// </summary>
    public class ItemVip : ItemRender
    {
        DataGrid weekbag;
        DataGrid lvlbag;
        DataGrid tequanGrid;
        Text viptequan;
        GameObject m_title;
        GameObject m_title2;
        GameObject m_title3;

        GameObject m_titleEn;
        GameObject m_titleEn2;
        GameObject m_titleEn3;

        GameObject m_desc;
        GameObject m_desc2;
        GameObject m_desc3;

        GameObject m_descEn;
        GameObject m_descEn2;
        GameObject m_descEn3;

        Image m_num1;
        Image m_num2;
        Image m_num3;


        Image m_num1En;
        Image m_num2En;
        Image m_num3En;
        public override void Awake()
        {
            // Both bag grids clone the same ItemGift template through itemReward.
            lvlbag = m_tran.Find("vipGiftBag/giftGrid/content").gameObject.AddComponent<DataGrid>();
            lvlbag.SetItemRender(m_tran.Find("ItemGift").gameObject, typeof(itemReward));
            weekbag = m_tran.Find("vipWeekBag/giftGrid/content").gameObject.AddComponent<DataGrid>();
            weekbag.SetItemRender(m_tran.Find("ItemGift").gameObject, typeof(itemReward));
            viptequan = m_tran.Find("vipTeQuan/desc").GetComponent<Text>();
            m_num1 = m_tran.Find("vipWeekBag/title/lvlicon").GetComponent<Image>(); 
            m_num2 = m_tran.Find("vipTeQuan/title/lvlicon").GetComponent<Image>();
            m_num3 = m_tran.Find("vipGiftBag/title/lvlicon").GetComponent<Image>();

            m_num1En = m_tran.Find("vipWeekBag/titleEn/lvlicon").GetComponent<Image>();
            m_num2En = m_tran.Find("vipTeQuan/titleEn/lvlicon").GetComponent<Image>();
            m_num3En = m_tran.Find("vipGiftBag/titleEn/lvlicon").GetComponent<Image>();

            m_title = m_tran.Find("vipTeQuan/title").gameObject;
            m_title2 = m_tran.Find("vipWeekBag/title").gameObject;
            m_title3 = m_tran.Find("vipGiftBag/title").gameObject;

            m_titleEn = m_tran.Find("vipTeQuan/titleEn").gameObject;
            m_titleEn2 = m_tran.Find("vipWeekBag/titleEn").gameObject;
            m_titleEn3 = m_tran.Find("vipGiftBag/titleEn").gameObject;

            m_desc = m_tran.Find("vipTeQuan/Image/Text").gameObject;
            m_desc2 = m_tran.Find("vipWeekBag/Image/Text").gameObject;
            m_desc3 = m_tran.Find("vipGiftBag/Image/Text").gameObject;

            m_descEn = m_tran.Find("vipTeQuan/Image/TextEn").gameObject;
            m_descEn2 = m_tran.Find("vipWeekBag/Image/TextEn").gameObject;
            m_descEn3 = m_tran.Find("vipGiftBag/Image/TextEn").gameObject;

            // Overseas builds other than the Hk one show the English titles and descriptions and
            // all others show the default ones, so exactly one of each pair is active.
            bool os = SdkManager.IsOverSea && !SdkManager.isHk;

            m_title.TrySetActive(!os);
            m_title2.TrySetActive(!os);
            m_title3.TrySetActive(!os);
            m_desc.TrySetActive(!os);
            m_desc2.TrySetActive(!os);
            m_desc3.TrySetActive(!os);

            m_titleEn.TrySetActive(os);
            m_titleEn2.TrySetActive(os);
            m_titleEn3.TrySetActive(os);
            m_descEn.TrySetActive(os);
            m_descEn2.TrySetActive(os);
            m_descEn3.TrySetActive(os);
            tequanGrid = m_tran.Find("vipTeQuan/tequanGrid/content").gameObject.AddComponent<DataGrid>();
            tequanGrid.SetItemRender(m_tran.Find("vipTeQuan/tequanGrid/content/ItemTequan").gameObject, typeof(itemVipDesc));
        }

        /// <summary>
        /// Fills both bags from the ConfigReward lines named by the level's reward ids. It puts the
        /// level number sprite into all six title icons, since either title set may be the visible
        /// one.
        /// </summary>
        protected override void OnSetData(object data)
        {
            ConfigVipLine vipLine = data as ConfigVipLine;
            lvlbag.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(vipLine.VipReward).ItemList;
            weekbag.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(vipLine.WeeklyReward).ItemList;
            m_num1.SetSprite(ResourceManager.LoadSprite("Common", string.Format("yellow_{0}", vipLine.ID)));
            m_num1.SetNativeSize();
            m_num2.SetSprite(ResourceManager.LoadSprite("Common", string.Format("yellow_{0}", vipLine.ID)));
            m_num2.SetNativeSize();
            m_num3.SetSprite(ResourceManager.LoadSprite("Common", string.Format("yellow_{0}", vipLine.ID)));
            m_num3.SetNativeSize();
            m_num1En.SetSprite(ResourceManager.LoadSprite("Common", string.Format("yellow_{0}", vipLine.ID)));
            m_num1En.SetNativeSize();
            m_num2En.SetSprite(ResourceManager.LoadSprite("Common", string.Format("yellow_{0}", vipLine.ID)));
            m_num2En.SetNativeSize();
            m_num3En.SetSprite(ResourceManager.LoadSprite("Common", string.Format("yellow_{0}", vipLine.ID)));
            m_num3En.SetNativeSize();
            // Each Desc entry becomes one itemVipDesc row.
            tequanGrid.Data = vipLine.Desc;
        }
    }
}
