/*
 * Shows a weapon reward and lets the player equip it into one chosen bag group. It reads ItemQueue
 * and isShowing from PanelRewardItemTipsWithEffect through two properties, so both panels drain
 * one shared queue. OnShow dequeues one entry. OnHide opens this panel again for a WEAPON1,
 * WEAPON2 or DAGGER item, opens the item tip panel for anything else, or clears isShowing and
 * starts AutoUseGiftBag once the queue is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PanelRewardWeaponWithEffect : BasePanel
{
    Image m_item_img;
    UIEffect m_effect;

    DataGrid m_bagGroup;
    GameObject m_sureBtn;
    GameObject m_closeBtn;
    GameObject m_item0;

    ItemInfo m_itemInfo;

    Text desc_txt;
    /// <summary>
    /// Group chosen in the bag grid; it stays 0 until OnItemSelected sets it, and it keeps the last
    /// choice across showings.
    /// </summary>
    int bagGroupID;

    Queue<ItemInfo> ItemQueue { get { return PanelRewardItemTipsWithEffect.ItemQueue; } }
    bool isShowing { get { return PanelRewardItemTipsWithEffect.isShowing; } set { PanelRewardItemTipsWithEffect.isShowing = value; } }
    public PanelRewardWeaponWithEffect()
    {
        SetPanelPrefabPath("UI/Common/PanelRewardWeaponWithEffect");
        AddPreLoadRes("UI/Common/PanelRewardWeaponWithEffect", EResType.UI);
    }

    public override void Init()
    {
        m_item_img = m_tran.Find("sp_frame/item_img").GetComponent<Image>();
        m_bagGroup = m_tran.Find("HitArea/Text/bagGroup").gameObject.AddComponent<DataGrid>();
        m_item0 = m_bagGroup.transform.Find("item0").gameObject;
        m_item0.TrySetActive(false);

        // Each grid cell is a BagItemRender built from the hidden item0 template and fed one group
        // ID from OnShow.
        m_bagGroup.SetItemRender(m_item0, typeof(BagItemRender));

        m_sureBtn = m_tran.Find("HitArea/Text/sure").gameObject;
        m_closeBtn = m_tran.Find("HitArea/Text/close_btn2").gameObject;
        m_effect = UIEffect.ShowEffectAfter(m_item_img.transform, "UI_shouchong_gongxinihuodekuxuanwuqi(nowuqi)", new Vector3(30,142,0));
        desc_txt = m_tran.Find("sp_frame/desc_txt").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        m_sureBtn.Click(OnSureClick);
        m_closeBtn.Click(OnCancelClick);

        m_bagGroup.onItemSelected += OnItemSelected;
    }

    void OnItemSelected(System.Object renderData)
    {
        // The render data is a group ID from the array that OnShow assigns to m_bagGroup.Data.
        bagGroupID = (int)renderData;
    }

    void OnCancelClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
    }

    void OnSureClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {

        // Equips the shown item into the selected group only, unlike the item tip panel, which
        // equips into every group.
        int uid = ItemDataManager.GetDepotItem(m_itemInfo.ID).uid;
        NetLayer.Send(new tos_player_equip_item() { group = bagGroupID, uid = uid });
        HidePanel();
    }

    public override void OnShow()
    {
        m_itemInfo = ItemQueue.Dequeue();

        if (m_itemInfo == null) { HidePanel(); return; }

        var config= ItemDataManager.GetItem(m_itemInfo.ID);

        m_item_img.SetSprite(ResourceManager.LoadIcon(m_itemInfo.ID),config!=null?config.SubType:"");
        m_bagGroup.Data = ItemDataManager.GetGroupsID();
        m_effect.Play();
        AudioManager.PlayUISound("lotteryGetNbWeapon", true);

        ItemTime time = ItemDataManager.FloatToDayHourMinute(m_itemInfo.day);
        // The description is the display name followed by the duration derived from the entry's
        // day value.
        desc_txt.text = string.Format("{0}{1}", ItemDataManager.GetItem(m_itemInfo.ID).DispName, time.ToString(true));
    }

    public override void Update()
    {
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
        if (m_effect != null) { m_effect.Destroy(); m_effect = null; }
    }

    public override void OnHide()
    {
        if (ItemQueue.Count > 0)
        {
            ConfigItemLine info = ItemDataManager.GetItem(ItemQueue.Peek().ID);
            if (info.SubType == "WEAPON1" || info.SubType == "WEAPON2" || info.SubType == "DAGGER")
            {
                UIManager.PopPanel<PanelRewardWeaponWithEffect>(null, true, null, false, LayerType.POP, false, 1f);
            }
            else
            {
                UIManager.PopPanel<PanelRewardItemTipsWithEffect>(null, true, null, false, LayerType.POP, false, 1f);
            }
        }
        else
        {
            isShowing = false;
            PanelRewardItemTipsWithEffect.AutoUseGiftBag();
        }
    }
}
