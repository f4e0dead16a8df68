/*
 * Draws one row of the seven-day welfare list and lets the player claim its reward. OnSetData
 * reads the welfare config line for mData.welId, shows its first reward item and a condition
 * string from the event config, and picks the button label from EventManager's status. A click
 * re-checks that status, sends the claim request, marks the row claimed locally and opens the
 * reward popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Item7HappyDay : ItemRender
{
    private SevenHappyDayData mData;
    private GameObject m_btnReceive;
    private Text m_btnReceiveLabel;
    private Image m_iconImage;
    private Text m_nameTxt;
    private Text m_condition;
    private ConfigEventWelfareLine mDataConfig;

    public override void Awake()
    {
        m_btnReceive = transform.Find("btn_get").gameObject;
        m_btnReceiveLabel = transform.Find("btn_get/Label").GetComponent<Text>();
        m_iconImage = transform.Find("item_img").GetComponent<Image>();
        m_nameTxt = transform.Find("item_num").GetComponent<Text>();
        m_condition = transform.Find("online").GetComponent<Text>();
        UGUIClickHandler.Get(m_btnReceive).onPointerClick += OnBtnReceiveClick;
    }

    protected override void OnSetData(object data)
    {
        // welId selects the welfare reward line and id selects the event line that supplies the
        // condition text.
        mData = data as SevenHappyDayData;
        ConfigEventWelfare config = ConfigManager.GetConfig<ConfigEventWelfare>();
        mDataConfig = config.GetLine(mData.welId);
        // Only the first reward item of the welfare line is shown in the row.
        ItemInfo itemInfo = mDataConfig.Item[0];
        ConfigItemLine itemConfig = ItemDataManager.GetItem(itemInfo.ID);
        ExtendFuncHelper.SetSprite(m_iconImage, ResourceManager.LoadIcon(itemConfig.Icon), itemConfig.SubType);
        m_iconImage.SetNativeSize();
        // Gives, for example, "Name X3 " followed by "(Perm.)" when day is 0 or "(7 days)" when
        // day is 7. A negative day adds no suffix.
        m_nameTxt.text = itemConfig.DispName + " X" + itemInfo.cnt + " ";
        if (itemInfo.day == 0)
        {
            m_nameTxt.text += "(Perm.)";
        }
        else if (itemInfo.day > 0)
        {
            m_nameTxt.text += string.Format("({0} days)",itemInfo.day);
        }

        ConfigEventLine evConfig = ConfigManager.GetConfig<ConfigEvent>().GetLine(mData.id);
        // Params[1] is used only when the line exists and has at least two params; in every other
        // case the text is blank.
        m_condition.text = evConfig != null && evConfig.Params != null && evConfig.Params.Length > 1 ? evConfig.Params[1] : "";
        int status = EventManager.GetWelfareStatus(mData.welId);
        if (status == (int)EventManager.Event_Status.S_RECEIVED)
        {
            m_btnReceiveLabel.text = "Claimed";
            Util.SetGrayShader(m_btnReceive.GetComponent<Image>());
        }            
        else if (status == (int)EventManager.Event_Status.S_ALLOW_RECEIVE)
        {
            m_btnReceiveLabel.text = "Claim";
            Util.SetNormalShader(m_btnReceive.GetComponent<Image>());
        }            
        else if (status == (int)EventManager.Event_Status.S_UN_GET)
        {
            m_btnReceiveLabel.text = "Not achieved";
            Util.SetNormalShader(m_btnReceive.GetComponent<Image>());
        }
    }

    /// <summary>
    /// Anything except S_ALLOW_RECEIVE is ignored, which keeps a second click from sending a second
    /// claim.
    /// </summary>
    void OnBtnReceiveClick(GameObject go, PointerEventData eventData)
    {
        int status = EventManager.GetWelfareStatus(mData.welId);
        if (status != (int)EventManager.Event_Status.S_ALLOW_RECEIVE)
            return;
        NetClient.Send(new tos_player_get_event { id = mData.welId });
        // The row and EventManager switch to claimed right after sending, without waiting for a
        // reply. SetWelfareStatus also raises "ui_bubble_change".
        m_btnReceiveLabel.text = "Claimed";
        Util.SetGrayShader(m_btnReceive.GetComponent<Image>());
        EventManager.SetWelfareStatus(mData.welId, (int)EventManager.Event_Status.S_RECEIVED);
        var welConfig = ConfigManager.GetConfig<ConfigEventWelfare>();
        var welfareInfo = welConfig.GetLine(mData.welId);
        if (welfareInfo != null)
        {
            PanelRewardItemTipsWithEffect.DoShow(welfareInfo.Item, false, LayerType.POP);
        }
    }
}

public class SevenHappyDayData
{
    public int id;
    public int welId;
    public int day;
}
