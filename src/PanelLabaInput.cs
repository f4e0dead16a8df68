/*
 * Builds and sends a loudspeaker chat message. The grid lists the item ids in LabaId, and choosing
 * one records it in idSelectNow and shows the count owned or, when none are owned, the mall price.
 * On send, text that is not empty is word-filtered and sent right away if the selected item is
 * owned. Otherwise the player is asked to top up vouchers or to confirm a purchase. When a
 * matching purchase reply arrives, Toc_player_buy_mall_item sends the message and closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

class PanelLabaInput : BasePanel
{

    private RectTransform m_tranOk;
    private RectTransform m_tranBtnClose;
    private InputField m_input;
    private Text m_txtCost;
    private Image m_imgIcon;
    private Text m_txtLabaCount;
    private DataGrid m_labaGrid;
    private GameObject m_bntxt;
    /// <summary>
    /// Kept as objects because the grid's Data holds objects; both SwitchLaba and itemLaba cast
    /// each entry back to int.
    /// </summary>
    private object[] LabaId = { 5208, 5209 };
    private int idSelectNow = 1;
    private Text m_txtCharCount;
    /// <summary>
    /// Holds the last text length, so Update only rebuilds the counter label when the length
    /// changes.
    /// </summary>
    int chars = 0;
    ConfigMallLine[] malldata;
    /// <summary>
    /// Set only in SwitchLaba, when the selected item has no stock and a mall line exists; the
    /// purchase reply is matched against it.
    /// </summary>
    int selectMallid; 
    public PanelLabaInput()
    {
        SetPanelPrefabPath("UI/Chat/PanelLabaInput");
        AddPreLoadRes("UI/Chat/PanelLabaInput", EResType.UI);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
    }

    public override void Init()
    {
        m_tranOk = m_tran.Find("Button").GetComponent<RectTransform>();
        m_tranBtnClose = m_tran.Find("background/close").GetComponent<RectTransform>();
        m_input = m_tran.Find("background/InputField").GetComponent<InputField>();
        m_input.gameObject.AddComponent<InputFieldFix>();
        m_txtCost = m_tran.Find("Button/icon/Text").GetComponent<Text>();
        m_imgIcon = m_tran.Find("Button/icon").GetComponent<Image>();
        m_txtLabaCount = m_tran.Find("background/num").GetComponent<Text>();
        m_bntxt = m_tran.Find("Button/Text").gameObject;
        m_txtCharCount = m_tran.Find("background/InputField/num").GetComponent<Text>();
        m_labaGrid = m_tran.Find("background/LabaGrid/content").gameObject.AddComponent<DataGrid>();
        // Each grid cell is an itemLaba built from the ItemLaba template.
        m_labaGrid.SetItemRender(m_tran.Find("background/LabaGrid/content/ItemLaba").gameObject, typeof(itemLaba));
    }

    public override void InitEvent()
    {
        //关闭输入框
        UGUIClickHandler.Get(m_tranBtnClose).AddListener((go, eventData) =>
        {
            HidePanel();
        });
        // The grid passes the selected cell's data, which is one of the LabaId entries.
        m_labaGrid.onItemSelected += SwitchLaba;
        UGUIClickHandler.Get(m_tranOk).AddListener(OnSendBtnClick);
    }
    
    private void SwitchLaba(object renderData)
    {
        // idSelectNow decides both the stock check and the chat channel in OnSendBtnClick.
        int laba = (int)renderData;
        idSelectNow = laba;
        var item = ItemDataManager.GetDepotItem(laba);
        if (item != null)
        {
            m_txtLabaCount.text = string.Format("Remaining Loudspeaker: {0}",item.item_cnt);
        }
        else
        {
            m_txtLabaCount.text = "Remaining Loudspeaker: 0";
        }

        // By default the plain button text shows and the price icon is hidden; this resets what an
        // earlier selection left.
        m_bntxt.gameObject.TrySetActive(true);
        m_imgIcon.gameObject.TrySetActive(false);

        // The price replaces the button text only when nothing is owned and a mall line exists;
        // with no mall line the plain text stays.
        if (item == null || (item != null && item.item_cnt == 0))
        {
            var mall = ConfigManager.GetConfig<ConfigMall>().GetMallLine(laba);
            if (mall != null)
            {
                selectMallid = mall.ID;
                m_bntxt.gameObject.TrySetActive(false);
                m_imgIcon.gameObject.TrySetActive(true);
                // Only the first CostGroup entry is shown as the price and currency.
                m_txtCost.text = mall.CostGroup[0].price.ToString();
                m_imgIcon.SetSprite(ResourceManager.LoadMoneyIcon(mall.CostGroup[0].moneytype));
            }
        }

    }

    private void OnSendBtnClick(GameObject target, PointerEventData eventData)
    {
        // Only spaces and newlines are trimmed, so a message of tabs alone still passes the empty
        // check.
        var input = m_input.text.Trim(new char[] { ' ', '\n' });

        // 为空时
        if (string.IsNullOrEmpty(input))
        {
            var string_data = "Enter the content first";
            TipsManager.Get().ShowText(string_data, Vector2.zero);
            return;
        }

        // 检查是否有小喇叭
        var item = ItemDataManager.GetDepotItem(idSelectNow);
        // Owned stock sends straight away; the item is not bought.
        if (item != null && item.item_cnt > 0)
        {
            input = Common.WordFilter.ReplaceWord(input);
            // The first LabaId entry goes out on CC_LABA and any other id on CC_SMALL_LABA. The
            // reply handler repeats the same choice.
            if (idSelectNow == 5208)
            {
                졶.ChatHandler.sendChatMsg((int)CHAT_CHANNEL.CC_LABA, 0, input, null, 0, 0, "");
            }
            else
            {
                졶.ChatHandler.sendChatMsg((int)CHAT_CHANNEL.CC_SMALL_LABA, 0, input, null, 0, 0, "");
            }
            HidePanel();
        }
        else
        {
            System.Action action = null;
                // If the selected id has no mall line, pressing send with no stock does nothing.
                var mall = ConfigManager.GetConfig<ConfigMall>().GetMallLine(idSelectNow);
                if (mall != null)
                {
                    // The shortfall prompt covers only voucher prices; other currencies go to the
                    // purchase confirmation, where CheckMoney runs when the player confirms.
                    if (mall.CostGroup[0].moneytype == EnumMoneyType.VOUNCH && PlayerDataManager.Instance.vounch < mall.CostGroup[0].price)
                        {
                        var string_data = "Not enough Vouchers. Top up now?";
                        var confirmStr = "Confirm";
                        var cancelStr = "Cancel";
                        action = () =>
                        {
                            HidePanel();
                            UIManager.PopPanel<PanelRecharge>(null, false);
                        };
                        UIManager.ShowTipPanel(string_data, action, null, showCloseBtn: true, showCancel: true,
                            okLabel: confirmStr,cancelLabel: cancelStr);
                        
                    }
                    else
                    {
                        var string_data = string.Format("Confirm to buy <color=cyan>{2}</color> with {0} {1} to send message", mall.CostGroup[0].price.ToString(), (ItemDataManager.GetMoneyIconNameZN(mall.CostGroup[0].moneytype)), mall.Name);
                        var confirmStr = "Confirm";
                        var cancelStr = "Cancel";
                        action = () =>
                        {
                            // The buy request is sent once the money check passes; the message
                            // itself goes out only after the purchase reply arrives.
                            if (Game.PlayerProxy.CheckMoney(mall.CostGroup[0].price, mall.CostGroup[0].moneytype, null))
                            {
                                // Buys exactly one item of the selected mall line.
                                NetManager.Send(new tos_player_buy_mall_item()
                                {
                                    cnt = (byte)1,
                                    mall_id = mall.ID,
                                    money_type_index = 1
                                });

                            }
                        };
                        UIManager.ShowTipPanel(string_data, action, null, showCloseBtn: true, showCancel: true,
                            okLabel: confirmStr, cancelLabel: cancelStr);
                    }
                }


        }
    }
    private void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        // Replies for other mall ids are ignored, so only the purchase made from this panel sends
        // a message.
        if(selectMallid == data.mall_id)
        {
            // The text is read again from the input field when the reply arrives. It depends on
            // the field still holding it, and OnHide clears the field.
            string input = m_input.text.Trim(new char[] { ' ', '\n' });
            input = Common.WordFilter.ReplaceWord(input);
            if (idSelectNow == 5208)
            {
                졶.ChatHandler.sendChatMsg((int)CHAT_CHANNEL.CC_LABA, 0, input, null, 0, 0, "");
                HidePanel();
                return;
            }
            졶.ChatHandler.sendChatMsg((int)CHAT_CHANNEL.CC_SMALL_LABA, 0, input, null, 0, 0, "");            
            HidePanel();
        }
    }
    public override void OnShow()
    {
        UpdateView();
        // Assigning Data fills the grid with both ids.
        m_labaGrid.Data = LabaId;
        malldata = new ConfigMallLine[2];
        for (int i = 0; i < 2; i++)
        {
            malldata[i] = ConfigManager.GetConfig<ConfigMall>().GetMallLine((int)LabaId[i]);
        }
    }

    public override void OnHide()
    {
        // Clears the text so the next open starts blank and the character counter resets.
        m_input.text = "";
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (chars != m_input.text.Length)
        {
            chars = m_input.text.Length;
            // Example: 12 characters typed gives "Can enter 18 more character". This only counts
            // down from 30 and does not stop longer input.
            m_txtCharCount.text = string.Format("Can enter {0} more character", 30 - chars);
        }
    }

    private void UpdateView()
    {
    }

    #region 子 类

    /// <summary>
    /// Each cell looks up its id in ConfigItemOther and shows that item's icon at native size.
    /// </summary>
    private class itemLaba : ItemRender
    {
        Image icon;

        public override void Awake()
        {
            icon = m_tran.Find("tog/item").GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            var line = ConfigManager.GetConfig<ConfigItemOther>().GetLine((int)data);
            icon.SetSprite(ResourceManager.LoadSprite("Icon", line.Icon)); 
            icon.SetNativeSize();
        }
    }

    #endregion

}
