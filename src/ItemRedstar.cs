/*
 * Renders one red-star exchange reward and handles its confirmed exchange. OnSetData takes the
 * welfare config line for mData.welId to set the limit and out-of-print markers, the first reward
 * item and the star cost. It chooses the button label from EventManager's status. A click checks
 * that status, shows a tip or a confirmation dialog, and only the dialog's OK sends the request
 * and opens the reward popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemRedstar : ItemRender
{
    private RedstarData mData;
    private GameObject m_unlimited;
    private GameObject m_outOfPrint;
    private GameObject m_btnReceive;
    private Text m_btnReceiveLabel;
    private Image m_iconImage;
    private Text m_nameTxt;
    private Text m_starNum;
    private ConfigEventWelfareLine mDataConfig;
    /// <summary>
    /// Keeps the reward text built in OnSetData so that the confirmation dialog can repeat it.
    /// </summary>
    private string msg;

    public override void Awake()
    {
        m_unlimited = transform.Find("limit").gameObject;
        m_outOfPrint = transform.Find("out_of_print").gameObject;
        m_btnReceive = transform.Find("btn_get").gameObject;
        m_btnReceiveLabel = transform.Find("btn_get/Label").GetComponent<Text>();
        m_iconImage = transform.Find("item_img").GetComponent<Image>();
        m_nameTxt = transform.Find("item_num").GetComponent<Text>();
        m_starNum = transform.Find("star_num").GetComponent<Text>();
        UGUIClickHandler.Get(m_btnReceive).onPointerClick += OnBtnReceiveClick;
    }

    protected override void OnSetData(object data)
    {
        mData = data as RedstarData;
        ConfigEventWelfare config = ConfigManager.GetConfig<ConfigEventWelfare>();
        mDataConfig = config.GetLine(mData.welId);
            // A Times of 0 hides the limit marker. A nonzero Sign shows the out-of-print marker.
            if (mDataConfig.Times == 0)
                ExtendFuncHelper.TrySetActive(m_unlimited, false);
            else
                ExtendFuncHelper.TrySetActive(m_unlimited, true);
        if (mDataConfig.Sign == 0)
            ExtendFuncHelper.TrySetActive(m_outOfPrint, false);
        else
            ExtendFuncHelper.TrySetActive(m_outOfPrint, true);
        ItemInfo info = mDataConfig.Item[0];   
        ConfigItemLine itemConfig = ItemDataManager.GetItem(info.ID);
        ExtendFuncHelper.SetSprite(m_iconImage, ResourceManager.LoadIcon(itemConfig.Icon), itemConfig.SubType);
        m_iconImage.SetNativeSize();

        msg = itemConfig.DispName + " ";
        if (info.cnt > 1)
            msg += "X" + info.cnt + " ";
        if (info.day == 0)
        {
            msg += "(Perm.)";
        }
        else if (info.day > 0)
        {
            msg += string.Format("({0} days)", info.day);
        }
                    
        m_nameTxt.text = msg;
        // Condition[1] holds the star cost that is shown here and again in the confirmation text.
        m_starNum.text = mDataConfig.Condition[1].ToString();
        int status = EventManager.GetWelfareStatus(mData.welId);
        // Only S_RECEIVED greys the button. S_UN_GET and S_ALLOW_RECEIVE both show "Exchange", and
        // the click handler tells them apart.
        if (status == (int)EventManager.Event_Status.S_RECEIVED)
        {
            m_btnReceiveLabel.text = "Exchanged";
            Util.SetGrayShader(m_btnReceive.GetComponent<Image>());
        }    
        else
        {
            m_btnReceiveLabel.text = "Exchange";
            Util.SetNormalShader(m_btnReceive.GetComponent<Image>());
        }    
    }

    void OnBtnReceiveClick(GameObject go, PointerEventData eventData)
    {
        int status = EventManager.GetWelfareStatus(mData.welId);
        if (status == (int)EventManager.Event_Status.S_RECEIVED)
            return;
        // A status of S_UN_GET only shows a tip and never opens the confirmation dialog.
        if (status == (int)EventManager.Event_Status.S_UN_GET)
        {
            TipsManager.Instance.ShowTips("Not enough Stars or it is not event time. Can't exchange.");
            return;
        }        

        // The local msg hides the field of the same name, so this.msg is needed to reach the
        // stored reward text.
        string msg = string.Format("Are you sure you want to exchange {0} Stars for: {1}?", mDataConfig.Condition[1], this.msg);
        UIManager.ShowTipPanel(msg, OnClickSureExchange, null, true, true, "OK", "Cancel");
    }

    /// <summary>
    /// Unlike the seven-day row, this does not set the status to S_RECEIVED locally. The label
    /// changes only when the row is set up again.
    /// </summary>
    void OnClickSureExchange()
    {
        NetClient.Send(new tos_player_get_event { id = mData.welId });
        var config = ConfigManager.GetConfig<ConfigEventWelfare>();
        var line = config.GetLine(mData.welId);
        if (line != null)
        {
            PanelRewardItemTipsWithEffect.DoShow(line.Item, false, LayerType.POP);
        }
    }
}
