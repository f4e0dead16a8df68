/*
 * Shows today's first-recharge gift: the event window, the gift bag contents, and a button whose
 * action depends on the claim state received. OnShow needs a toc_player_first_recharge_data as its
 * first parameter, turns its tag into the claim state, and passes that state and its id to
 * UpdateData. UpdateData sets the button and claimed marker, then resolves the id to a
 * first-recharge config line, and that line's WelfareId to a gift bag. It then fills one content
 * child per gift through SetItem. OnClkGetGift acts on the stored state: it opens recharge, claims
 * the gift, or reports that the gift is already claimed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PanelTodayFirstRechargeGift : BasePanel
{
    #region C# 面板组件变量定义
    #endregion

    private int m_id;
    private TODAY_FIRST_RECHARGE_GIFT_GET_TYPE m_enumGetType;

    private Image m_imgGetGift;

    GameObject m_goProto;

    Transform m_transParentContent;
    Text m_time_txt;

    private GameObject m_goGetBtn;
    private GameObject m_goGetted;

    public PanelTodayFirstRechargeGift()
    {
        SetPanelPrefabPath("UI/RechargeGift/PanelTodayFirstRechargeGift");
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/RechargeGift", EResType.Atlas);
        AddPreLoadRes("UI/RechargeGift/PanelTodayFirstRechargeGift", EResType.UI);
    }

    public override void Init()
    {
        m_imgGetGift = m_tran.Find("get_btn/title").GetComponent<Image>();

        m_goProto = m_tran.Find("item").gameObject;

        m_transParentContent = m_tran.Find("content");

        m_time_txt = m_tran.Find("time_txt").GetComponent<Text>();
        m_goGetBtn = m_tran.Find("get_btn").gameObject;
        m_goGetted = m_tran.Find("gift_getted").gameObject;
    }

    public override void Update()
    {

    }

    public override void InitEvent()
    {
        m_tran.Find("get_btn").GetComponent<EventTrigger>().AddEventListener(EventTriggerType.PointerClick, OnClkGetGift);
    }

    public override void OnShow()
    {
        // When HasParams(1) fails, the panel is left as it was.
        if (!HasParams(1))
        {
            return;
        }
        DateTime dt = TimeUtil.GetNowTime();
        DateTime startTime = new DateTime(dt.Year, dt.Month, dt.Day);
        // The window runs from midnight of the current date for 1450 minutes, which is 24 hours 10
        // minutes. For example, on January 5 the text reads 1 5 00:00-1 6 00:10.
        DateTime endTime = startTime.AddMinutes(1450);
        m_time_txt.text = string.Format("Event Duration: {0}-{1}",startTime.ToString ("M d HH:mm"),endTime.ToString ("M d HH:mm"));

        toc_player_first_recharge_data proto = m_params[0] as toc_player_first_recharge_data;

        // A missing first parameter, or one of another type, hides the panel and shows a tip
        // instead of continuing.
        if (proto != null)
        {
            m_enumGetType = (TODAY_FIRST_RECHARGE_GIFT_GET_TYPE)proto.tag;
        }
        else
        {
            HidePanel();
            UIManager.ShowTipPanel("Network lag");
            return;
        }

        m_id = proto.id;

        UpdateData(m_enumGetType, m_id);
    }

    private void SetItem(GameObject go, ItemInfo info)
    {
        ConfigItemLine item = ItemDataManager.GetItem(info.ID);
        if (item == null)
        {
            return;
        }
        //item icon
        ExtendFuncHelper.SetSprite(go.transform.FindChild("icon").GetComponent<Image>(), ResourceManager.LoadIcon(item.Icon), item.SubType);
        // SetNativeSize runs after the sprite is set, so the icon takes that sprite's own pixel
        // size.
        go.transform.FindChild("icon").GetComponent<Image>().SetNativeSize();
        go.transform.FindChild("num").GetComponent<Text>().text = "X" + info.cnt;

        // For BUFF items, a duration converted from info.day is appended to the name; other items
        // show the plain name.
        if (item.Type == "BUFF")
        {
            Text txtName = go.transform.FindChild("name").GetComponent<Text>();
            ItemTime time = ItemDataManager.FloatToDayHourMinute(info.day);

            txtName.text = string.Format("{0}{1}", item.DispName, time.ToString(true));
        }
        else
        {
            go.transform.FindChild("name").GetComponent<Text>().text = item.DispName;
        }
    }

    private void UpdateData(TODAY_FIRST_RECHARGE_GIFT_GET_TYPE tag, int id)
    {
        m_enumGetType = tag;
        m_id = id;

        // Each state picks the button look: recharge_get before any recharge, and gift_get when a
        // gift is waiting. Once claimed, the button hides and the claimed marker shows.
        if (m_enumGetType == TODAY_FIRST_RECHARGE_GIFT_GET_TYPE.NOT_RECHARGE)
        {
            ExtendFuncHelper.TrySetActive(m_goGetBtn, true);
            ExtendFuncHelper.TrySetActive(m_goGetted, false);
            ExtendFuncHelper.SetSprite(m_imgGetGift, ResourceManager.LoadSprite("RechargeGift", "recharge_get"));
        }
        else if (m_enumGetType == TODAY_FIRST_RECHARGE_GIFT_GET_TYPE.NOT_GET_GIFT)
        {
            ExtendFuncHelper.TrySetActive(m_goGetBtn, true);
            ExtendFuncHelper.TrySetActive(m_goGetted, false);
            ExtendFuncHelper.SetSprite(m_imgGetGift, ResourceManager.LoadSprite("RechargeGift", "gift_get"));
        }
        else if (m_enumGetType == TODAY_FIRST_RECHARGE_GIFT_GET_TYPE.GETTED_GIFT)
        {
            ExtendFuncHelper.TrySetActive(m_goGetBtn, false);
            ExtendFuncHelper.TrySetActive(m_goGetted, true);
        }

        ConfigFirstRecharge config = ConfigManager.GetConfig<ConfigFirstRecharge>();
        ConfigFirstRechargeLine line = config.GetLine(m_id);
        // If the config line or the gift bag line is missing, the method stops here and the item
        // slots keep their previous contents.
        if (line == null)
        {
            return;
        }
        ConfigGiftBag config_giftbag = ConfigManager.GetConfig<ConfigGiftBag>();
        ConfigGiftBagLine line_giftbag = config_giftbag.GetLine(line.WelfareId);
        if (line_giftbag == null)
        {
            return;
        }
        //礼包内容显示
        for (int i = 0; i < line_giftbag.GiftList.Length; i++)
        {
            // Children are matched by name starting from item1. For example, a bag with three
            // gifts fills item1, item2 and item3 and leaves any further slots untouched.
            GameObject go = m_transParentContent.FindChild(string.Format("item{0}", (i + 1).ToString())).gameObject;
            SetItem(go, line_giftbag.GiftList[i]);
        }
    }
    public override void OnHide()
    {

    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }

    #region UI事件和协议回调
    protected void OnClkGetGift(GameObject target, PointerEventData eventData)
    {
        // Not yet recharged: this panel is destroyed, the event panel is hidden if it is open, and
        // the recharge panel is popped in their place.
        if (m_enumGetType == TODAY_FIRST_RECHARGE_GIFT_GET_TYPE.NOT_RECHARGE)
        {
            DestroyPanel();
            PanelEvent panel = UIManager.GetPanel<PanelEvent>();
            if (panel != null)
            {
                panel.HidePanel();
            }
            UIManager.PopPanel<PanelRecharge>(null, false, null, false, LayerType.POP, false, 0.5f);
        }
        else if (m_enumGetType == TODAY_FIRST_RECHARGE_GIFT_GET_TYPE.NOT_GET_GIFT)
        {
            // The claimed look is set at once, before any reply, and a fresh first-recharge data
            // request follows the claim. The reward popup lists the same gift bag that UpdateData
            // showed.
            NetClient.Send(new tos_player_get_first_recharge { id = m_id });
            ExtendFuncHelper.TrySetActive(m_goGetBtn, false);
            ExtendFuncHelper.TrySetActive(m_goGetted, true);

            PanelEvent panel = UIManager.GetPanel<PanelEvent>();
            NetClient.Send(new tos_player_first_recharge_data());

            ConfigFirstRecharge config = ConfigManager.GetConfig<ConfigFirstRecharge>();
            ConfigFirstRechargeLine line = config.GetLine(m_id);

            ConfigGiftBag config_giftbag = ConfigManager.GetConfig<ConfigGiftBag>();
            ConfigGiftBagLine line_giftbag = config_giftbag.GetLine(line.WelfareId);

            PanelRewardItemTipsWithEffect.DoShow(line_giftbag.GiftList, false);
        }
        else if (m_enumGetType == TODAY_FIRST_RECHARGE_GIFT_GET_TYPE.GETTED_GIFT)
        {
            UIManager.ShowTipPanel("You already claimed today");
        }
    }
    #endregion
}
