/*
 * Shows a purchase confirmation for either one rune slot or one rune page and, on confirm, sends
 * the matching buy request to the server. OnShow picks the mode from how many parameters the panel
 * was opened with. It loads the price and currency from configuration and checks whether the
 * player can pay. The click handler then relies on the mode flag, the index and the affordability
 * flag that OnShow left behind. Hiding the panel during a battle on a non-mobile platform locks
 * the cursor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;


public class PanelBuyRuneSlot : BasePanel
{
    private Text m_txtName;
    private Text m_txtMoney;
    private Text m_textContent;
    private Image m_imgCoin;
    private Text m_btnLabel;
    private Button m_btnBuy;
    private Text m_txtLockTip;
    private DataGrid m_dataGrid;
    private int m_selectIndex = 0;
    private ConfigRuneLevelLine m_cfgRL;
    private bool m_is_backmarket = false;
    /// <summary>
    /// Price and currency from the last OnShow; the not-enough tip in slot mode names this
    /// currency.
    /// </summary>
    private int m_finalPrice;
    private EnumMoneyType m_priceType;
    private bool m_moneyEnough;
    private bool m_DiamondEnough;
    /// <summary>
    /// Chooses which affordability flag the buy button checks and which request it sends:
    /// m_moneyEnough and tos_player_buy_rune_pos for slots, m_DiamondEnough and
    /// tos_player_buy_rune_page for pages. The field index holds the slot or page number sent with
    /// the request.
    /// </summary>
    private bool m_isPageBuy = false;
    private int index;
    public PanelBuyRuneSlot()
    {
        SetPanelPrefabPath("UI/Rune/PanelBuyRuneSlot");

        AddPreLoadRes("UI/Rune/PanelBuyRuneSlot", EResType.UI);
        
    }

    public override void Init()
    {
        m_txtName = m_tran.Find("background/txtName").GetComponent<Text>();
        m_txtMoney = m_tran.Find("background/txtMoney").GetComponent<Text>();
        m_textContent = m_tran.Find("background/txtContent").GetComponent<Text>();
        m_imgCoin = m_tran.Find("background/imgCoin").GetComponent<Image>();
        m_btnLabel = m_tran.Find("background/btnBuy/Text").GetComponent<Text>();
        m_btnBuy = m_tran.Find("background/btnBuy").GetComponent<Button>();
        m_txtLockTip = m_tran.Find("background/txtLockTip").GetComponent<Text>();

    }



    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("background/btnClose")).onPointerClick += (target, eventData) =>
        {
            HidePanel();
        };
        UGUIClickHandler.Get(m_btnBuy.gameObject).onPointerClick += OnBuyBtnClick;
    }

    void OnBuyBtnClick(GameObject target, PointerEventData eventData)
    {
        if (!m_btnBuy.interactable)
            return;
        // In page mode the tip names Diamonds whatever currency the page cost config gives.
        if (m_isPageBuy)
        {
            if (!m_DiamondEnough)
            {
                UIManager.ShowTipPanel("Not enough Diamonds");
                return;
            }
            if (m_DiamondEnough)
            {
                // The request carries only the page index; the price is not sent.
                NetLayer.Send(new tos_player_buy_rune_page() { page_id = index });
                HidePanel();
                return;
            }
        }
        else
        {
            if (!m_moneyEnough)
            {
                UIManager.ShowTipPanel("Not enough " + ItemDataManager.GetMoneyName(m_priceType));
                return;
            }
            if (m_moneyEnough)
            {
                NetLayer.Send(new tos_player_buy_rune_pos() { idx = index });
                HidePanel();
            }
        }
    }

    public override void OnShow()
    {
        // Cleared first, so a slot with no config line leaves the buy button refusing with a
        // not-enough tip.
        m_moneyEnough = false;
        // Both modes require m_params[0] to be non-null, including page mode, which reads its
        // index from m_params[1].
        if (m_params[0] == null)
        {
            UIManager.ShowTipPanel("Not available yet");
            HidePanel();
            return;
        }
        // Exactly one parameter means slot mode; two or more mean page mode.
        if (m_params.Length == 1)
        {
            m_isPageBuy = false;
            index = (int)m_params[0];
            m_cfgRL = ConfigManager.GetConfig<ConfigRuneLevel>().GetLine(index);
            // If the slot has no config line, the texts keep whatever the previous show set.
            if (m_cfgRL != null)
            {
                m_txtName.text = "Chip Slot" + index.ToString();
                // Cost holds a currency name and an amount. The name must equal an EnumMoneyType
                // member once upper-cased, or Enum.Parse throws. A non-numeric amount makes
                // int.Parse throw.
                m_finalPrice = int.Parse(m_cfgRL.Cost[1]);
                m_priceType = (EnumMoneyType)Enum.Parse(typeof(EnumMoneyType), m_cfgRL.Cost[0].ToUpper());
                m_moneyEnough = Game.PlayerProxy.HasEnoughMoney(int.Parse(m_cfgRL.Cost[1]), m_priceType);
                ExtendFuncHelper.SetSprite(m_imgCoin, ResourceManager.LoadMoneyIcon(m_priceType));
                m_imgCoin.SetNativeSize();
                m_textContent.text = string.Format("Spend {0}{1} to buy chip slot {2}?", m_finalPrice, ItemDataManager.GetMoneyName(m_priceType), index);
                m_txtMoney.text = m_finalPrice.ToString();
                // White when affordable, red when not.
                m_txtMoney.color = m_moneyEnough ? Color.white : Color.red;
            }
        }
        else if (m_params.Length >= 2)
        {
            m_isPageBuy = true;
            m_DiamondEnough = false;
            index = (int)m_params[1];
            m_txtName.text = "Chip Page" + index.ToString();
            // The page cost is one config string split on ';'. For example, "name;300" gives price
            // 300 and the currency parsed from "NAME".
            string[] cost = ConfigManager.GetConfig<ConfigMisc>().GetLine("rune_page_cost").ValueStr.Split(';');
            m_finalPrice = int.Parse(cost[1]);
            m_priceType = (EnumMoneyType)Enum.Parse(typeof(EnumMoneyType), cost[0].ToUpper());
            ExtendFuncHelper.SetSprite(m_imgCoin, ResourceManager.LoadMoneyIcon(m_priceType));
            m_imgCoin.SetNativeSize();
            m_textContent.text = string.Format("Spend {0}{1} to buy chip page {2}?", m_finalPrice, ItemDataManager.GetMoneyName(m_priceType), index);
            m_DiamondEnough = Game.PlayerProxy.HasEnoughMoney(m_finalPrice, m_priceType);
            m_txtMoney.text = m_finalPrice.ToString();
            m_txtMoney.color = m_DiamondEnough ? Color.white : Color.red;
        }

        m_btnLabel.text = "Confirm";
    }


    public override void OnHide()
    {
        // Locks the cursor when hidden during a battle on a non-mobile platform.
        if (!Driver.isMobilePlatform && UIManager.IsBattle())
        {
            Screen.lockCursor = true;
        }
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
