/*
 * Runs a mall panel that features one new hero and one new skin, both read from the mall config in
 * Init, and switches between them with two tabs. Init caches the widgets and config lines,
 * InitEvent wires the buttons, the model drag and the skill-info events, and OnShow fills the hero
 * header and skill icons before redrawing the tab that was last open. Each tab redraw shows the
 * model in the shared FightRolePreview and shows only the pay buttons that its cost entries allow.
 * It swaps them for a status button when ownership rules apply and lists that tab's lottery
 * rewards. Purchases and lottery draws go through a confirmation tip and are sent over NetLayer,
 * and the response handlers redraw the open tab.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Lanratix;

/// <summary>
/// The isshowhero flag is the state that every redraw, purchase and lottery step branches on: true
/// for the hero tab, false for the skin tab.
/// </summary>
public class PanelNewMall : BasePanel
{
    /// <summary>
    /// Shows the render texture of the shared FightRolePreview and is sized to the screen aspect in
    /// Init.
    /// </summary>
    private RawImage m_roleImage;

    private ConfigMallLine m_heroMall; //英雄商店数据
    private ConfigMallLine m_skinMall; //皮肤商店数据
    

    /// <summary>
    /// Sets the prefab path and the atlases to preload: ItemSkill loads its icons from SkillIcon,
    /// and OnShow loads the hero type sprite from Common2.
    /// </summary>
    public PanelNewMall()
    {
        SetPanelPrefabPath("mallbg/mallpanelgroup/NewItemPanel");
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/SkillIcon", EResType.Atlas);
    }

    /// <summary>
    /// Hero config line for m_heroMall, set in OnShow; GetSkills reads it, so OnShow must set it
    /// before it fills the skill grid.
    /// </summary>
    private ConfigHeroLine hero;
    public override void Init()
    {
        // The preview must be initialised before its Texture is read on the next line.
        FightRolePreview.Init();
        m_roleImage = m_tran.Find("modelPart/heroImage").GetComponent<RawImage>();
        m_roleImage.texture = FightRolePreview.Texture;
        // A CanvasGroup with blocksRaycasts off keeps the model image from catching pointer
        // events, so drags reach the dragArea transform found below.
        m_roleImage.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
        m_roleImage.enabled = true;

        m_tranDrag = m_tran.Find("modelPart/dragArea").GetComponent<RectTransform>();

        m_roleImage.SetNativeSize();
        // Height is fixed at 640 and width follows the screen aspect; on a 1920x1080 screen the
        // size becomes about 1137.8 by 640.
        m_roleImage.rectTransform.sizeDelta = new Vector2((float)Screen.width / Screen.height * 640, 640);

        // Both mall lines are read here once and are reused by every tab redraw and purchase.
        m_heroMall = ConfigManager.GetConfig<ConfigMall>().GetNewHero();
        m_skinMall = ConfigManager.GetConfig<ConfigMall>().GetNewSkin();

        m_heroName = m_tran.Find("modelPart/info/Name").GetComponent<Text>();
        m_heroProp = m_tran.Find("modelPart/info/prop").GetComponent<Text>();
        m_propImg = m_tran.Find("modelPart/info/propImg").GetComponent<Image>();

        // The grid uses the skillicon child as its item template with ItemSkill as renderer, and
        // gets one entry per id from GetSkills.
        m_skillGrid = m_tran.Find("modelPart/skillGrid/content").gameObject.AddComponent<DataGrid>();
        m_skillGrid.SetItemRender(m_tran.Find("modelPart/skillGrid/content/skillicon").gameObject, typeof(ItemSkill));

        skillinfo = m_tran.Find("modelPart/skillInfo").gameObject;
        skillName = m_tran.Find("modelPart/skillInfo/name").GetComponent<Text>();
        skilldesc = m_tran.Find("modelPart/skillInfo/desc").GetComponent<Text>();



        coinpay = m_tran.Find("modelPart/buyGrid/content/coinBuy").gameObject;
        m_coinNum = m_tran.Find("modelPart/buyGrid/content/coinBuy/cost").GetComponent<Text>();
        diamondpay = m_tran.Find("modelPart/buyGrid/content/diamondBuy").gameObject;
        m_diamondNum = m_tran.Find("modelPart/buyGrid/content/diamondBuy/cost").GetComponent<Text>();
        piecepay = m_tran.Find("modelPart/buyGrid/content/pieceBuy").gameObject;
        m_pieceNum = m_tran.Find("modelPart/buyGrid/content/pieceBuy/cost").GetComponent<Text>();

        m_hasgetBtn = m_tran.Find("modelPart/checkbtn").gameObject;
        m_hasgetText = m_tran.Find("modelPart/checkbtn/Text").GetComponent<Text>();

        mtypes[0] = EnumMoneyType.COIN;
        mtypes[1] = EnumMoneyType.COIN;
        mtypes[2] = EnumMoneyType.COIN;

        skintypes[0] = EnumMoneyType.COIN;
        skintypes[1] = EnumMoneyType.COIN;
        skintypes[2] = EnumMoneyType.COIN;

        // Lottery reward grid, filled by the tab redraws with GetLotteryList(3) for heroes or
        // GetLotteryList(4) for skins.
        m_lotteryGrid = m_tran.Find("lotteryPart/lotteryReward/content").gameObject.AddComponent<DataGrid>();
        m_lotteryGrid.SetItemRender(m_tran.Find("lotteryPart/lotteryReward/content/itemlottery").gameObject, typeof(ItemLottery));

        m_pieces = m_tran.Find("lotteryPart/costIcon/Text").GetComponent<Text>();

        // m_diaPay is the diamond button's label: the tab redraws write Voucher or Diamond into
        // it, and the diamond click handler reads it back to pick the currency.
        m_diaicon = m_tran.Find("modelPart/buyGrid/content/diamondBuy/icon").GetComponent<Image>();
        m_diaPay = m_tran.Find("modelPart/buyGrid/content/diamondBuy/Button/Text").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        // Uses m_tranDrag here and reads m_diaPay in the click lambdas below, so Init must have
        // run before this.
        UGUIDragHandler.Get(m_tranDrag).onDrag = OnRoleDrag;
        // ItemSkill renderers dispatch these two events to show or hide the skill description box.
        AddEventListener<int>("showskill", showSkillInfo);
        AddEventListener("hideskill", HideSkillInfo);

        // Tab clicks only redraw locally; no request is sent.
        UGUIClickHandler.Get(m_tran.Find("HeroTab/content/Hero")).onClick = (go, evt) =>
        {
            OnClickHeroNew();
        };

        UGUIClickHandler.Get(m_tran.Find("HeroTab/content/Skin")).onClick = (go, evt) =>
        {
            OnClickSkinNew();
        };

        //金币
        UGUIClickHandler.Get(m_tran.Find("modelPart/buyGrid/content/coinBuy/Button")).onClick = (go, evt) =>
        {
            BuySkinOrHero(EnumMoneyType.COIN);
            
        };

        //钻石
        UGUIClickHandler.Get(m_tran.Find("modelPart/buyGrid/content/diamondBuy/Button")).onClick = (go, evt) =>
        {
            // The shared diamond button pays in vouchers when the last redraw labelled it for
            // vouchers, otherwise in diamonds; if a cost group lists both currencies, the later
            // entry sets the label and so decides the currency.
            BuySkinOrHero(m_diaPay.text == "Buy w/Voucher" ? EnumMoneyType.VOUNCH : EnumMoneyType.DIAMOND);
            
        };
        UGUIClickHandler.Get(m_tran.Find("modelPart/buyGrid/content/pieceBuy/Button")).onClick = (go, evt) =>
        {
            // NONE stands for the piece button; BuySkinOrHero maps it to hero souls or skin souls
            // according to the open tab.
            BuySkinOrHero(EnumMoneyType.NONE);
            
        };

        UGUIClickHandler.Get(m_tran.Find("lotteryPart/buybtn")).onClick = (go, evt) =>
        {
            CLickLottery();
        };

        UGUIClickHandler.Get(m_tran.Find("lotteryPart/pieceShop")).onClick = (go, evt) =>
        {
            UIManager.PopPanel<PanelSoulBuy>();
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

    public void showSkillInfo(int skillid)
    {
        // Fills the info box from the skill config line for the id carried by the showskill event,
        // then shows the box.
        var line = SGlobalConfig.skill.GetLine(skillid);
        skillName.text = line.Name;
        skilldesc.text = line.SkillDesc;
        ExtendFuncHelper.TrySetActive(skillinfo, true);
    }
    public void HideSkillInfo()
    {
        ExtendFuncHelper.TrySetActive(skillinfo, false);
    }

    public override void OnShow()
    {
        // The hero line is looked up again on each show, and GetSkills on the following lines
        // depends on it.
        hero = ConfigManager.GetConfig<ConfigHero>().GetLine(m_heroMall.HeroId);

        m_heroName.text = hero.DispName;
        m_heroProp.text = hero.TypeDes;
        // The sprite name is heroTypeSmall_ followed by the hero Type, so Type 2 loads
        // heroTypeSmall_2 from Common2.
        ExtendFuncHelper.SetSprite(m_propImg, ResourceManager.LoadSprite("Common2", string.Format("heroTypeSmall_{0}", hero.Type)));
        m_skillGrid.Data = GetSkills();

        // Reopens the last tab; isshowhero starts true, so the first show opens the hero tab.
        if (isshowhero)
            OnClickHeroNew();
        else
            OnClickSkinNew();
    }

    public override void Update()
    {
        
    }


    bool m_dragging = false;
    RectTransform m_tranDrag;

    /// <summary>
    /// Rotates the preview by the horizontal pointer delta and ignores drags while the preview is
    /// hidden.
    /// </summary>
    void OnRoleDrag(GameObject target, PointerEventData eventdata)
    {
        if (!FightRolePreview.Visible)
            return;

        m_dragging = true;

        FightRolePreview.Update(eventdata.delta.x);
    }

    void SetHero()
    {
        // Shows the featured hero in its default skin; SetSkin uses the same two preview points.
        var data = ConfigManager.GetConfig<ConfigHero>().GetLine(m_heroMall.HeroId);
        FightRolePreview.UpdateSkin(
            ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(data.DefaultHeroSkin),
            null,
            false);
        FightRolePreview.ChangeFightPoint(new Vector3[2]{ new Vector3(999.35f, 1.87f, 8.31f),new Vector3(999.1f,1.72f,5.52f)});
        FightRolePreview.Visible = true;
    }

    void SetSkin()
    {
        // The skin mall line's ItemId is used directly as the hero skin config id.
        FightRolePreview.UpdateSkin(
            ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine((int)m_skinMall.ItemId),
            null,
            false);
        FightRolePreview.ChangeFightPoint(new Vector3[2] { new Vector3(999.35f, 1.87f, 8.31f), new Vector3(999.1f, 1.72f, 5.52f) });
        FightRolePreview.Visible = true;
    }

    /// <summary>
    /// Builds skill ids in fixed order, Skill1 to Skill6 then the passive, keeping only non-zero
    /// ids that also appear in SkillDispArr; for example, skills 101, 0 and 103 with SkillDispArr
    /// {103} yield {103}. Ids are boxed for DataGrid and ItemSkill casts them back to int. A null
    /// hero yields an empty array.
    /// </summary>
    object[] GetSkills()
    {
        List<object> skills = new List<object>();
        if (hero != null)
        {
            if (hero.Skill1 != 0 && Util.ArrayContain(hero.SkillDispArr, hero.Skill1))
                skills.Add(hero.Skill1);
            if (hero.Skill2 != 0 && Util.ArrayContain(hero.SkillDispArr, hero.Skill2))
                skills.Add(hero.Skill2);
            if (hero.Skill3 != 0 && Util.ArrayContain(hero.SkillDispArr, hero.Skill3))
                skills.Add(hero.Skill3);
            if (hero.Skill4 != 0 && Util.ArrayContain(hero.SkillDispArr, hero.Skill4))
                skills.Add(hero.Skill4);
            if (hero.Skill5 != 0 && Util.ArrayContain(hero.SkillDispArr, hero.Skill5))
                skills.Add(hero.Skill5);
            if (hero.Skill6 != 0 && Util.ArrayContain(hero.SkillDispArr, hero.Skill6))
                skills.Add(hero.Skill6);
            if (hero.SkillPassive != 0 && Util.ArrayContain(hero.SkillDispArr, hero.SkillPassive))
                skills.Add(hero.SkillPassive);
        }
        return skills.ToArray();
    }


    /// <summary>
    /// True while the hero tab is open; only the two tab redraw methods change it.
    /// </summary>
    private bool isshowhero = true;

    private Text m_heroName;
	private Text m_heroProp;
	private Image m_propImg;
	private DataGrid m_skillGrid;


    private GameObject skillinfo;
    private Text skillName;
    private Text skilldesc;


    private GameObject coinpay;
    private Text m_coinNum;

    private GameObject diamondpay;
    private Text m_diamondNum;

    private GameObject piecepay;
    private Text m_pieceNum;

    

    /// <summary>
    /// Three currency slots for each tab; Init sets each slot to COIN.
    /// </summary>
    private EnumMoneyType[] mtypes = new EnumMoneyType[3];
    private EnumMoneyType[] skintypes = new EnumMoneyType[3];

    private DataGrid m_lotteryGrid;

    private Text m_pieces;

    private Text m_diaPay;
    private Image m_diaicon;

    private GameObject m_hasgetBtn;
    private Text m_hasgetText;

        /// <summary>
        /// Redraws the hero tab: all four bottom buttons are hidden first, each CostGroup entry
        /// then re-enables its matching pay button with its price, and the ownership check
        /// afterwards can hide them again.
        /// </summary>
        void OnClickHeroNew()
        {
            isshowhero = true;

            SetHero();
            ExtendFuncHelper.TrySetActive(coinpay, false);
            ExtendFuncHelper.TrySetActive(diamondpay, false);
            ExtendFuncHelper.TrySetActive(piecepay, false);
            ExtendFuncHelper.TrySetActive(m_hasgetBtn, false);
            if (m_heroMall != null)
            {
                for (int i = 0; i < m_heroMall.CostGroup.Length; i++)
                {
                    // An in-time discount in the same currency replaces the listed price; if
                    // several are in time, the last one in DiscountGroup wins because each match
                    // overwrites the text.
                    if (m_heroMall.CostGroup[i].moneytype == EnumMoneyType.COIN)
                    {
                        ExtendFuncHelper.TrySetActive(coinpay, true);
                        m_coinNum.text = m_heroMall.CostGroup[i].price.ToString();

                        for (int discount = 0; discount < m_heroMall.DiscountGroup.Length; discount++)
                        {
                            if (m_heroMall.DiscountGroup[discount].moneytype == EnumMoneyType.COIN)
                            {
                                // CheckDiscountInTime returns -1 outside the window and 0 at the
                                // exact end moment, so only a positive day count applies the
                                // discount.
                                if (CheckDiscountInTime(m_heroMall.DiscountGroup[discount]) > 0)
                                {
                                    m_coinNum.text = m_heroMall.DiscountGroup[discount].price.ToString();
                                }
                            }
                        }
                    }
                    // Vouchers and diamonds share the diamond button, so its label and icon are
                    // switched here for the click handler to tell which currency to buy with.
                    if (m_heroMall.CostGroup[i].moneytype == EnumMoneyType.VOUNCH)
                    {
                        ExtendFuncHelper.TrySetActive(diamondpay, true);
                        m_diaPay.text = "Buy w/Voucher";
                        ExtendFuncHelper.SetSprite(m_diaicon, ResourceManager.LoadMoneyIcon(EnumMoneyType.VOUNCH));
                        m_diamondNum.text = m_heroMall.CostGroup[i].price.ToString();

                        for (int discount = 0; discount < m_heroMall.DiscountGroup.Length; discount++)
                        {
                            if (m_heroMall.DiscountGroup[discount].moneytype == EnumMoneyType.VOUNCH)
                            {
                                if (CheckDiscountInTime(m_heroMall.DiscountGroup[discount]) > 0)
                                {
                                    m_diamondNum.text = m_heroMall.DiscountGroup[discount].price.ToString();
                                }
                            }
                        }
                    }
                    if (m_heroMall.CostGroup[i].moneytype == EnumMoneyType.DIAMOND)
                    {
                        ExtendFuncHelper.TrySetActive(diamondpay, true);
                        m_diaPay.text = "Buy w/Diamond";
                        ExtendFuncHelper.SetSprite(m_diaicon, ResourceManager.LoadMoneyIcon(EnumMoneyType.DIAMOND));
                        ExtendFuncHelper.TrySetActive(diamondpay, true);
                        m_diamondNum.text = m_heroMall.CostGroup[i].price.ToString();

                        for (int discount = 0; discount < m_heroMall.DiscountGroup.Length; discount++)
                        {
                            if (m_heroMall.DiscountGroup[discount].moneytype == EnumMoneyType.DIAMOND)
                            {
                                if (CheckDiscountInTime(m_heroMall.DiscountGroup[discount]) > 0)
                                {
                                    m_diamondNum.text = m_heroMall.DiscountGroup[discount].price.ToString();
                                }
                            }
                        }
                    }
                    // Hero souls are paid through the piece button.
                    if (m_heroMall.CostGroup[i].moneytype == EnumMoneyType.HERO_SOUL)
                    {
                        ExtendFuncHelper.TrySetActive(piecepay, true);
                        m_pieceNum.text = m_heroMall.CostGroup[i].price.ToString();

                        for (int discount = 0; discount < m_heroMall.DiscountGroup.Length; discount++)
                        {
                            if (m_heroMall.DiscountGroup[discount].moneytype == EnumMoneyType.HERO_SOUL)
                            {
                                if (CheckDiscountInTime(m_heroMall.DiscountGroup[discount]) > 0)
                                {
                                    m_pieceNum.text = m_heroMall.DiscountGroup[discount].price.ToString();
                                }
                            }
                        }
                    }
                }
            }
            // Permanent ownership (time_limit 0) replaces the pay buttons with the Owned button; a
            // time-limited hero keeps the pay buttons.
            var isownhero = ItemDataManager.GetItemHeroByID((int)m_heroMall.HeroId);
            if (isownhero != null)
            {
                if (isownhero.time_limit == 0)
                {
                    ExtendFuncHelper.TrySetActive(coinpay, false);
                    ExtendFuncHelper.TrySetActive(diamondpay, false);
                    ExtendFuncHelper.TrySetActive(piecepay, false);
                    ExtendFuncHelper.TrySetActive(m_hasgetBtn, true);
                    m_hasgetText.text = "Owned";
                }
            }

            // The hero tab lists lottery lines of Type 3, the same value that CLickLottery sends
            // for this tab.
            m_lotteryGrid.Data = GetLotteryList(3);

            var data = ItemDataManager.GetDepotItem(5204);
            m_pieces.text = "0";
            // The shown count comes from hero_soul in the role data, not from the depot lookup
            // above.
            m_pieces.text = AvatarDataManager.GetInstance().hero_soul.ToString();
        }

        /// <summary>
        /// Redraws the skin tab the same way as OnClickHeroNew, except that skin prices are shown
        /// as listed with no discount lookup and the piece button pays in skin souls.
        /// </summary>
        void OnClickSkinNew()
        {
            isshowhero = false;
            
            // Without a skin line, the preview keeps the model it showed before.
            if (m_skinMall != null)
                SetSkin();

            ExtendFuncHelper.TrySetActive(coinpay, false);
            ExtendFuncHelper.TrySetActive(diamondpay, false);
            ExtendFuncHelper.TrySetActive(piecepay, false);
            ExtendFuncHelper.TrySetActive(m_hasgetBtn, false);
            if (m_skinMall != null)
            {
                for (int i = 0; i < m_skinMall.CostGroup.Length; i++)
                {
                    if (m_skinMall.CostGroup[i].moneytype == EnumMoneyType.COIN)
                    {
                        ExtendFuncHelper.TrySetActive(coinpay, true);
                        m_coinNum.text = m_skinMall.CostGroup[i].price.ToString();
                    }
                    if (m_skinMall.CostGroup[i].moneytype == EnumMoneyType.VOUNCH)
                    {
                        ExtendFuncHelper.TrySetActive(diamondpay, true);
                        m_diaPay.text = "Buy w/Voucher";
                        ExtendFuncHelper.SetSprite(m_diaicon, ResourceManager.LoadMoneyIcon(EnumMoneyType.VOUNCH));
                        m_diamondNum.text = m_skinMall.CostGroup[i].price.ToString();
                    }
                    if (m_skinMall.CostGroup[i].moneytype == EnumMoneyType.DIAMOND)
                    {
                        ExtendFuncHelper.TrySetActive(diamondpay, true);
                        m_diaPay.text = "Buy w/Diamond";
                        ExtendFuncHelper.SetSprite(m_diaicon, ResourceManager.LoadMoneyIcon(EnumMoneyType.DIAMOND));
                        ExtendFuncHelper.TrySetActive(diamondpay, true);
                        m_diamondNum.text = m_skinMall.CostGroup[i].price.ToString();
                    }
                    if (m_skinMall.CostGroup[i].moneytype == EnumMoneyType.SKIN_SOUL)
                    {
                        ExtendFuncHelper.TrySetActive(piecepay, true);
                        m_pieceNum.text = m_skinMall.CostGroup[i].price.ToString();
                    }
                }
            }

            // A missing skin line leaves no skin to look up, so it counts as not owned.
            var issownskin = m_skinMall != null ? ItemDataManager.GetDepotItem((int)m_skinMall.ItemId) : null;
            var isownhero = ItemDataManager.GetItemHeroByID((int)m_heroMall.HeroId);
            // Skins depend on the hero: if the hero is missing or only time-limited, every pay
            // button is hidden and the status button reads Must have hero; with a permanent hero,
            // Owned appears only when the skin is also held with time_limit 0.
            if (isownhero != null && isownhero.time_limit == 0)
            {
                if (issownskin != null)
                {
                    if (issownskin.time_limit == 0)
                    {
                        ExtendFuncHelper.TrySetActive(coinpay, false);
                        ExtendFuncHelper.TrySetActive(diamondpay, false);
                        ExtendFuncHelper.TrySetActive(piecepay, false);
                        ExtendFuncHelper.TrySetActive(m_hasgetBtn, true);
                        m_hasgetText.text = "Owned";
                    }

                }
            }
            else
            {
                ExtendFuncHelper.TrySetActive(coinpay, false);
                ExtendFuncHelper.TrySetActive(diamondpay, false);
                ExtendFuncHelper.TrySetActive(piecepay, false);
                ExtendFuncHelper.TrySetActive(m_hasgetBtn, true);
                m_hasgetText.text = "Must have hero";
            }

            // The skin tab uses lottery Type 4, matching CLickLottery.
            m_lotteryGrid.Data = GetLotteryList(4);

            var data = ItemDataManager.GetDepotItem(5205);
            m_pieces.text = "0";
            if (data!=null)
                m_pieces.text = ItemDataManager.GetDepotItem(5205).item_cnt.ToString();
            // The final assignment shows skin_soul from the role data; the depot count written
            // above is overwritten.
            m_pieces.text = AvatarDataManager.GetInstance().skin_soul.ToString();
        }

        /// <summary>
        /// Builds a confirmation text for the open tab and sends the buy request only from the
        /// confirm delegate, with count 1 and the 1-based cost index.
        /// </summary>
        void BuySkinOrHero(EnumMoneyType type)
        {
            if (type == EnumMoneyType.NONE)
            {
                if (isshowhero)
                    type = EnumMoneyType.HERO_SOUL;
                else
                    type = EnumMoneyType.SKIN_SOUL;
            }

            string displayText;
            string ContinueBtnText;
            string CancelBtnText;
            if (isshowhero)
            {
                // costid is 1-based, so CostGroup is indexed with costid - 1; the same value goes
                // to the server as money_type_index.
                int costid = GetCostId(type, m_heroMall);
                int tmpprice = m_heroMall.CostGroup[costid - 1].price;

                // Applies the same discount rule as the tab display so the confirmation price
                // matches the price shown; the int cast drops any fraction of the discount price.
                for (int i = 0; i < m_heroMall.DiscountGroup.Length; i++)
                {
                    if (m_heroMall.DiscountGroup[i].moneytype == m_heroMall.CostGroup[costid - 1].moneytype)
                    {
                        if (CheckDiscountInTime(m_heroMall.DiscountGroup[i]) > 0)
                        {
                            tmpprice = (int)m_heroMall.DiscountGroup[i].price;
                        }
                    }
                }

                // The hero name is wrapped in a rich-text color tag so it shows in cyan.
                displayText = "Spend " + tmpprice + ItemDataManager.GetMoneyIconNameZN(m_heroMall.CostGroup[costid - 1].moneytype) + " to buy the hero " + "<color=cyan>" + m_heroMall.Name + "</color>?";
                ContinueBtnText = "Confirm";
                CancelBtnText = "Cancel";

                UIManager.ShowTipPanel(displayText, delegate
                {
                    NetLayer.Send(new tos_player_buy_mall_item()
                    {
                        cnt = 1,
                        mall_id = m_heroMall.ID,
                        money_type_index = costid
                    });
                }, null, false, true, ContinueBtnText, CancelBtnText);
            }
            else
            {
                int costid = GetCostId(type, m_skinMall);
                // The skin confirmation quotes the listed CostGroup price and the item display
                // name looked up by ItemId.
                displayText = "Spend " + m_skinMall.CostGroup[costid - 1].price + ItemDataManager.GetMoneyIconNameZN(m_skinMall.CostGroup[costid - 1].moneytype) + " to buy the skin " + "<color=cyan>" + ItemDataManager.GetItem((int)m_skinMall.ItemId).DispName + "</color>?";
                ContinueBtnText = "Confirm";
                CancelBtnText = "Cancel";


                UIManager.ShowTipPanel(displayText, delegate
                {
                    NetLayer.Send(new tos_player_buy_mall_item()
                    {
                        cnt = 1,
                        mall_id = m_skinMall.ID,
                        money_type_index = costid
                    });

                }, null, false, true, ContinueBtnText, CancelBtnText);
            }
        }

        /// <summary>
        /// Returns the 1-based position of the first cost entry in the given currency; for example,
        /// CostGroup {COIN, DIAMOND} with DIAMOND gives 2. A currency not in the group falls back
        /// to 1, the first entry.
        /// </summary>
        int GetCostId(EnumMoneyType type, ConfigMallLine data)
        {
            for (int i = 0; i < data.CostGroup.Length; i++)
            {
                if (data.CostGroup[i].moneytype == type)
                    return i + 1;
            }
            return 1;
        }

        /// <summary>
        /// After a buy response, the open tab is redrawn so prices and ownership state reflect the
        /// new inventory.
        /// </summary>
        void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
        {
            if (isshowhero)
                OnClickHeroNew();
            else
                OnClickSkinNew();
        }

        /// <summary>
        /// Collects the lottery lines whose Type matches, in config order; no match gives an empty
        /// array.
        /// </summary>
        private ConfigLotteryLine[] GetLotteryList(int type)
        {
            List<ConfigLotteryLine> result = new List<ConfigLotteryLine>();
            ConfigLottery cfg = ConfigManager.GetConfig<ConfigLottery>(); 
            for (int i = 0; i < cfg.m_dataArr.Length; ++i)
            {
                if (cfg.m_dataArr[i].Type == type)
                    result.Add(cfg.m_dataArr[i]);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The lottery type follows the tab, 3 for heroes and 4 for skins; it picks the cost line
        /// quoted in the confirmation and is sent with time 1 for a single draw.
        /// </summary>
        void CLickLottery()
        {
            int type = 0;
            if (isshowhero)
                type = 3;
            else type = 4;
            ConfigLotteryCostLine data = ConfigManager.GetConfig<ConfigLotteryCost>().GetTypeLine((int)type);
            

            string displayText;
            string ContinueBtnText;
            string CancelBtnText;
            displayText = "Spend " + data.Cost + ItemDataManager.GetMoneyIconNameZN(data.MoneyType) + " to buy 2 chip materials and draw lottery once?";
            ContinueBtnText = "Confirm";
            CancelBtnText = "Cancel";


            UIManager.ShowTipPanel(displayText, delegate
            {
                NetLayer.Send(new tos_player_new_lottery()
                {
                    lottery_type = (int)type,
                    time = 1
                });

            }, null, false, true, ContinueBtnText, CancelBtnText);
        }

        private void Toc_player_new_lottery(toc_player_new_lottery data)
        {
            // Rewards are not shown while in battle.
            if (UIManager.IsBattle())
                return;

            PanelRewardItemTipsWithEffect.DoShow(data.items);
        }

        /// <summary>
        /// An attribute update redraws the open tab, which also refreshes the soul count from
        /// AvatarDataManager.
        /// </summary>
        private void Toc_player_attribute(CDict data)
        {
            if (isshowhero)
                OnClickHeroNew();
            else
                OnClickSkinNew();
        }


        /// <summary>
        /// Returns the whole days left in the discount window, rounded up, or -1 outside it; for
        /// example, 2.5 days before endTime gives 3. Both bounds are cast to int and converted
        /// through TimeUtil.GetTime first.
        /// </summary>
        int CheckDiscountInTime(MallDiscountData data)
        {
            DateTime starttime = TimeUtil.GetTime((int)data.startTime);
            DateTime endtime = TimeUtil.GetTime((int)data.endTime);

            if (TimeUtil.GetNowTime() < starttime || TimeUtil.GetNowTime() > endtime)
                return -1;

            return (int)Math.Ceiling((endtime - TimeUtil.GetNowTime()).TotalDays);
        }

    /// <summary>
    /// Renders one skill icon from a skill id and turns interaction into the panel's showskill and
    /// hideskill events.
    /// </summary>
    private class ItemSkill : ItemRender
    {

        Image m_icon;

        public override void Awake()
        {
            m_icon = this.transform.Find("Image").GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            var info = SGlobalConfig.skill.GetLine((int)data);
            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("SkillIcon", info.SkillIcon));
            m_icon.SetNativeSize();
            // A click shows this skill's info box through the panel's showskill listener, and
            // hovering dispatches hideskill.
            UGUIClickHandler.Get(this.transform).onClick = (go, eventdata) =>
            {
                GameDispatcher.Dispatch<int>("showskill", info.ID);
            };
            UICustomUIEventListener.Get(this.gameObject).onHover += (go, eventdata) =>
            {
                GameDispatcher.Dispatch("hideskill");
            };
        }

        protected override void OnMouseDown()
        {
            Logger.Error("dajfiajfioa", null);
        }
    }
    //抽奖数据
    private class ItemLottery : ItemRender
    {
        Text itemname;
        Text itemnum;

        Image m_icon;
        Image m_exp;
        Image bg;

        public override void Awake()
        {
            itemname = m_tran.Find("Text").GetComponent<Text>();
            itemnum = m_tran.Find("num").GetComponent<Text>();
            m_icon = m_tran.Find("Image").GetComponent<Image>();
            m_exp = m_tran.Find("exp").GetComponent<Image>();
            bg = m_tran.Find("bg").GetComponent<Image>();
        }

        /// <summary>
        /// Each lottery line's ItemId holds the item id at index 0 and a count at index 1; the
        /// count shows as X followed by the number, such as X5, only when it is above 0.
        /// </summary>
        protected override void OnSetData(object data)
        {
            ConfigLotteryLine line = data as ConfigLotteryLine;
            ConfigItemLine iteminfo = ItemDataManager.GetItem((int)line.ItemId[0]);

            ItemDataManager.SetItemIcon(m_icon, iteminfo, false);
           // The cell background is picked by item Grade, so grade 3 loads item_cell_bg_3 from
           // Icon.
           ExtendFuncHelper.SetSprite(bg, ResourceManager.LoadSprite("Icon", "item_cell_bg_" + iteminfo.Grade));
            //绘制徽章
            if (iteminfo.SubType == "EXPERIENCECARD")
            {
                ExtendFuncHelper.TrySetActive(m_exp.gameObject, true);
            }
            else
                ExtendFuncHelper.TrySetActive(m_exp.gameObject, false);

            itemname.text = line.Name;
            if(line.ItemId[1]>0)
            {
                ExtendFuncHelper.TrySetActive(itemnum.gameObject, true);
                itemnum.text = string.Format("X{0}", line.ItemId[1].ToString());
            }
            else
            {
                 ExtendFuncHelper.TrySetActive(itemnum.gameObject, false);
            }
        }
    }
}
