/*
 * Renders one exchange offer and sends an exchange request when its button is clicked. OnSetData
 * takes the ConfigExchange line for mData.Id and fills in the limit marker, the exchange icon, the
 * condition text and the first reward item. It then shows exactly one of three buttons according
 * to mData.State. That state is first upgraded to ES_HAS_FOREVER when the depot already holds the
 * item with no time limit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemExchange : ItemRender
{
    ExchangeData mData;
    private GameObject m_unlimited;
    private GameObject m_outOfPrint;
    private GameObject m_btnGet;
    private GameObject m_btnGetted;
    private GameObject m_fuGot;
    private Text m_condition;
    private Image m_icon;
    private GameObject m_item;

    #region implementInterface
    public override void Awake()
    {
        m_unlimited = transform.Find("limit").gameObject;
        m_outOfPrint = transform.Find("out_of_print").gameObject;
        m_btnGet = transform.Find("btn_get").gameObject;
        m_btnGetted = transform.Find("btn_getted").gameObject;
        m_fuGot = transform.Find("btn_has_forever").gameObject;
        m_condition = transform.Find("condition").GetComponent<Text>();
        m_icon = transform.Find("exchange_icon").GetComponent<Image>();
        m_item = transform.Find("item").gameObject;
        UGUIClickHandler.Get(m_btnGet).onPointerClick += OnBtnReceiveClick;
    }

    protected override void OnSetData(object data)
    {
        this.mData = data as ExchangeData;
        ConfigExchange config = ConfigManager.GetConfig<ConfigExchange>();
        ConfigExchangeLine line = config.GetLine(mData.Id);
        // With no config line the method returns before anything is drawn, so the row keeps its
        // previous visuals.
        if (line == null)
            return;
        // A Times value of 0 hides the limit marker, and any other value shows it.
        if (line.Times == 0)
            ExtendFuncHelper.TrySetActive(m_unlimited, false);
        else
            ExtendFuncHelper.TrySetActive(m_unlimited, true);
        if (line.Times == 0)
            ExtendFuncHelper.TrySetActive(m_unlimited, false);
        else
            ExtendFuncHelper.TrySetActive(m_unlimited, true);
        ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite(AtlasName.Activity, line.ExchangeIcon)); 
        m_condition.text = line.Condition.ToString();

        // An offer with no reward items stops here, so its item text, icon and button states are
        // not updated.
        if (line.Item.Length == 0)
            return;

        //Item
        Text m_text       = m_item.transform.FindChild("item_num").GetComponent<Text>();
        Image m_image     = m_item.transform.FindChild("item_img").GetComponent<Image>();

        ItemInfo info = line.Item[0];

        ConfigItemLine itemConfig = ItemDataManager.GetItem(info.ID);
        ExtendFuncHelper.SetSprite(m_image, ResourceManager.LoadIcon(itemConfig.Icon), itemConfig.SubType);
        m_image.SetNativeSize();

        string text = itemConfig.DispName + " ";
        // The count is added only when it is above 1. A single item therefore shows as "Name
        // (Perm.)" instead of "Name X1 (Perm.)".
        if (info.cnt > 1)
            text += "X" + info.cnt + " ";
        if (info.day == 0)
            text += "(Perm.)";
        else if (info.day > 0)
        {
            // For timed items the day value is converted into a day, hour and minute text. A
            // negative day adds no suffix.
            ItemTime time = ItemDataManager.FloatToDayHourMinute(info.day);
            text += time.ToString(true);
        }
        m_text.text = text;

        p_item pitem = ItemDataManager.GetDepotItem(info.ID);
        // This writes into the shared ExchangeData object, so the upgrade to ES_HAS_FOREVER stays
        // after the row is redrawn.
        if (pitem != null && pitem.time_limit == 0)
            mData.State = Exchange_State.ES_HAS_FOREVER;

        // Every state other than ES_HAS_FOREVER and ES_EXCHANGE falls into the final branch and
        // shows the already-received button.
        if(mData.State == Exchange_State.ES_HAS_FOREVER)
        {
            ExtendFuncHelper.TrySetActive(m_fuGot, true);
            ExtendFuncHelper.TrySetActive(m_btnGet, false);
            ExtendFuncHelper.TrySetActive(m_btnGetted, false);
        }
        else if(mData.State == Exchange_State.ES_EXCHANGE)
        {
            ExtendFuncHelper.TrySetActive(m_fuGot, false);
            ExtendFuncHelper.TrySetActive(m_btnGet, true);
            ExtendFuncHelper.TrySetActive(m_btnGetted, false);            
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_fuGot, false);
            ExtendFuncHelper.TrySetActive(m_btnGet, false);
            ExtendFuncHelper.TrySetActive(m_btnGetted, true);
        }
    }
    #endregion
    /// <summary>
    /// The handler only sends the request with the line's Type and Id. It changes no state or
    /// button itself, so the row changes only on a later OnSetData.
    /// </summary>
    void OnBtnReceiveClick(GameObject go, PointerEventData eventData)
    {
        ConfigExchange config = ConfigManager.GetConfig<ConfigExchange>();
        ConfigExchangeLine line = config.GetLine(mData.Id);
        if (line == null)
            return;
        NetClient.Send(new tos_player_exchange { type = line.Type, id = line.Id });
    }
}
