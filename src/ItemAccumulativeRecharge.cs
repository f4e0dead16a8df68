/*
 * Draws one reward row of the cumulative-recharge list and handles its two buttons. OnSetData
 * reads an AccumulativeRechargeGift and picks one of three buttons from its State: claim, recharge
 * or already-claimed. It then writes the progress text and fills either a single-weapon layout or
 * a multi-item layout from the gift bag config row named by WelfareId. GetGift sends the claim,
 * switches the row to its claimed look at once, asks for a fresh list and shows the reward popup.
 * GoRecharge closes the event panels and opens the recharge view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemAccumulativeRecharge : ItemRender {
    AccumulativeRechargeGift m_data;
    Text m_txtState;
    GameObject m_goItemEquip;
    GameObject m_goItemList;
    Text m_txtEvent;
    Text m_txtRechargeCount;


    GameObject m_goBtnGet;
    GameObject m_goBtnRecharge;
    GameObject m_goBtnGetted;

    public override void Awake() {
        // Each child path must exist in the row prefab, because Find returns null for a missing
        // child and the GetComponent call after it would then throw.
        m_txtState = transform.Find("btn_get/Label").GetComponent<Text>();
        m_goItemEquip = transform.Find("equip_list").gameObject;
        m_goItemList = transform.Find("item_list").gameObject;
        m_txtEvent = transform.Find("title").GetComponent<Text>();
        m_txtRechargeCount = transform.Find("recharge").GetComponent<Text>();


        m_goBtnGet = transform.Find("btn_get").gameObject;
        m_goBtnRecharge = transform.Find("btn_recharge").gameObject;
        m_goBtnGetted = transform.Find("btn_getted").gameObject;
    }


    protected override void OnSetData(object data) {
        m_data = data as AccumulativeRechargeGift;
        // Each state shows exactly one of the three buttons. A State outside these three leaves
        // the buttons as an earlier call set them.
        if (m_data.State == ACCUMULATIVE_RECHARGE_STATE.ACC_HAS_GIFT) {
            ExtendFuncHelper.TrySetActive(m_goBtnGet, true);
            ExtendFuncHelper.TrySetActive(m_goBtnRecharge, false);
            ExtendFuncHelper.TrySetActive(m_goBtnGetted, false);
            // The handler is assigned with "=", so binding it again when a recycled row gets new
            // data replaces the old handler instead of adding a second one.
            UGUIClickHandler.Get(transform.Find("btn_get")).onClick = GetGift;
            m_txtState.text = "Claim";
        }
        else if (m_data.State == ACCUMULATIVE_RECHARGE_STATE.ACC_GETTED_GIFT) {
            ExtendFuncHelper.TrySetActive(m_goBtnGet, false);
            ExtendFuncHelper.TrySetActive(m_goBtnRecharge, false);
            ExtendFuncHelper.TrySetActive(m_goBtnGetted, true);
        }
        else if (m_data.State == ACCUMULATIVE_RECHARGE_STATE.ACC_NOT_ENOUGH) {
            ExtendFuncHelper.TrySetActive(m_goBtnGet, false);
            ExtendFuncHelper.TrySetActive(m_goBtnRecharge, true);
            ExtendFuncHelper.TrySetActive(m_goBtnGetted, false);
            UGUIClickHandler.Get(m_goBtnRecharge).onClick = GoRecharge;
        }
        m_txtEvent.text = m_data.EventDisp;
        
        // The shown progress is capped at the target, so RechargeSum 150 with Recharge 100 gives
        // "100/100", and RechargeSum 40 gives "40/100".
        int rc = 0;
        if (m_data.RechargeSum >= m_data.Recharge){
           rc = m_data.Recharge;
        }else {
            rc = m_data.RechargeSum;
        }      
        m_txtRechargeCount.text = rc.ToString()+"/"+ m_data.Recharge.ToString();       
        ConfigGiftBag config = ConfigManager.GetConfig<ConfigGiftBag>();
        ConfigGiftBagLine gift = config.GetLine(m_data.WelfareId);
        // With no config row, or a row with an empty gift list, the method returns early and
        // leaves the reward area as the previous data left it.
        if (gift == null) return;
        if (gift.GiftList.Length == 0) return;
        ConfigItemLine item = ItemDataManager.GetItem(gift.GiftList[0].ID);
        // Only the first gift entry decides the layout. A weapon shows that first entry alone, and
        // any further entries are not drawn.
        if (item.Type == "WEAPON") {
            ExtendFuncHelper.TrySetActive(m_goItemEquip, true);
            ExtendFuncHelper.TrySetActive(m_goItemList, false);

            ConfigItemLine item1 = ItemDataManager.GetItem(gift.GiftList[0].ID);
            // If the item config lookup fails, an empty subtype string is passed on instead of
            // dereferencing null.
            ExtendFuncHelper.SetSprite(m_goItemEquip.transform.FindChild("img_equip").GetComponent<Image>(), ResourceManager.LoadIcon(gift.GiftList[0].ID), item1 != null ? item1.SubType : "");
            m_goItemEquip.transform.FindChild("img_equip").GetComponent<Image>().SetNativeSize();
            m_goItemEquip.transform.FindChild("name").GetComponent<Text>().text = m_data.Name;
        }
        else {
            ExtendFuncHelper.TrySetActive(m_goItemEquip, false);
            ExtendFuncHelper.TrySetActive(m_goItemList, true);
            // Entry i is written into the child group named "item{i+1}", so the prefab needs one
            // such group per gift entry. Every entry gets the same row Name and Txt, and only the
            // icon and count differ.
            for (int i = 0; i < gift.GiftList.Length; i++) {
                string icon = string.Format("item{0}/icon", (i + 1).ToString());
                string num = string.Format("item{0}/num", (i + 1).ToString());
                string name = string.Format("item{0}/name", (i + 1).ToString());
                string diss = string.Format("item{0}/discription", (i + 1).ToString());
                ConfigItemLine item1 = ItemDataManager.GetItem(gift.GiftList[i].ID);
                ExtendFuncHelper.SetSprite(m_goItemList.transform.FindChild(icon).GetComponent<Image>(), ResourceManager.LoadIcon(gift.GiftList[i].ID), item1 != null ? item1.SubType : "");
                m_goItemList.transform.FindChild(icon).GetComponent<Image>().SetNativeSize();
                m_goItemList.transform.FindChild(num).GetComponent<Text>().text = "X" + gift.GiftList[i].cnt;
                m_goItemList.transform.FindChild(name).GetComponent<Text>().text = m_data.Name;
                m_goItemList.transform.FindChild(diss).GetComponent<Text>().text = m_data.Txt;
            }

            // The separator and the second slot are only switched on here, when there are at least
            // two entries. With fewer entries they keep whatever active state they already had.
            if (gift.GiftList.Length >= 2) {
                ExtendFuncHelper.TrySetActive(m_goItemList.transform.FindChild("add").gameObject, true);
                ExtendFuncHelper.TrySetActive(m_goItemList.transform.FindChild("item2").gameObject, true);
            }
        }
    }

    //领取奖励
    protected void GetGift(GameObject target, PointerEventData eventData) {
        // The row is switched to its claimed look right after the request goes out, without
        // waiting for the server reply, and the list request that follows lets the panel redraw
        // from server data.
        NetClient.Send(new tos_player_get_recharge_welfare() { id = m_data.ID });
        ExtendFuncHelper.TrySetActive(m_goBtnGet, false);
        ExtendFuncHelper.TrySetActive(m_goBtnRecharge, false);
        ExtendFuncHelper.TrySetActive(m_goBtnGetted, true);
        NetClient.Send(new tos_player_recharge_welfare_list());

        ConfigGiftBag config = ConfigManager.GetConfig<ConfigGiftBag>();
        ConfigGiftBagLine data = config.GetLine(m_data.WelfareId);
        if (data != null) {
            // The popup lists the config's gift entries, not anything read from a server reply.
            PanelRewardItemTipsWithEffect.DoShow(data.GiftList, false, LayerType.POP);
        }
    }

    protected void GoRecharge(GameObject target, PointerEventData eventData) {
        // The cumulative panel is destroyed and the event panel only hidden before the recharge
        // view opens, and each step is skipped when its panel is not present.
        PanelAccumulativeRecharge panelAccumulativeRecharge = UIManager.GetPanel<PanelAccumulativeRecharge>();
        if (panelAccumulativeRecharge != null) {
            panelAccumulativeRecharge.DestroyPanel();
        }

        PanelEvent panelEvent = UIManager.GetPanel<PanelEvent>();
        if (panelEvent != null) {
            panelEvent.HidePanel();
        }

        PanelRechargeMember.OpenView(PanelRechargeMember.VIEW_RECHARGE);

    }
}
