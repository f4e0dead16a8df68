/*
 * Shows reward pop-ups one item at a time from a static queue that DoShow fills. DoShow sorts and
 * merges the incoming items and enqueues the IDs not already waiting. Unless a reward pop-up is
 * already up, it then opens PanelNewHeroSkinShare for hero, hero skin and weapon skin items, or
 * this panel for anything else. OnShow dequeues and renders one entry. OnHide then opens the panel
 * for the next queued entry, or clears isShowing and calls AutoUseGiftBag when the queue is empty.
 * ItemQueue and isShowing are shared with PanelRewardWeaponWithEffect, which drains the same
 * queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PanelRewardItemTipsWithEffect : BasePanel
{
    UIEffect m_effect;
    GameObject m_btn;

    Transform m_effctTran;

    /// <summary>
    /// Item IDs that Sort moves to the end of a reward list, tested through ItemCheck; OnGoLottery
    /// maps the same three IDs to lottery panels.
    /// </summary>
    static int[] m_jintiArr = new int[] { 5040, 5041, 5042 };

    Item m_icon;
    Text m_count;
    GameObject m_gotoLottery;

    GameObject m_equipPart;
    Transform m_equipSureBtn;
    Transform m_equipCancelBtn;

    Text m_tips;
    /// <summary>
    /// Entry dequeued by the latest OnShow; the click handlers read its ID.
    /// </summary>
    ItemInfo info;
    /// <summary>
    /// Pending rewards shared by both reward panels; DoShow never adds an ID that is already
    /// waiting here.
    /// </summary>
    public static Queue<ItemInfo> ItemQueue = new Queue<ItemInfo>();

    /// <summary>
    /// True from the DoShow call that opens a pop-up until an OnHide finds the queue empty; while
    /// it is true, DoShow only enqueues, unless neither reward panel is open.
    /// </summary>
    public static bool isShowing = false;

    /// <summary>
    /// One-shot flag: the next DoShow call clears it and returns without queuing anything.
    /// </summary>
    public static bool isSkip = false;
    /// <summary>
    /// Layer taken from the most recent DoShow and reused by OnHide when it reopens this panel for
    /// the next entry.
    /// </summary>
    private static LayerType m_layerType = LayerType.POP;
    /// <summary>
    /// Gift bags waiting for the open-now prompt; AutoUseGiftBag handles one per call.
    /// </summary>
    private static Queue<ItemInfo> m_autoUseItemQueue = new Queue<ItemInfo>();

    public PanelRewardItemTipsWithEffect()
    {
        SetPanelPrefabPath("UI/Common/PanelRewardItemTipWithEffect");
        AddPreLoadRes("UI/Common/PanelRewardItemTipWithEffect", EResType.UI);

        AddPreLoadRes("Atlas/Bag", EResType.Atlas);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    public override void Init()
    {
        m_effctTran = m_tran.Find("effectTran");
        m_btn = m_tran.Find("sure").gameObject;

        m_icon = m_tran.Find("Icon").gameObject.AddComponent<Item>();
        m_count = m_tran.Find("count").GetComponent<Text>();
        m_equipPart = m_tran.Find("equipPart").gameObject;
        m_gotoLottery = m_tran.Find("gotoLottery").gameObject;
        m_equipSureBtn = m_equipPart.transform.Find("sure");
        m_equipCancelBtn = m_equipPart.transform.Find("cancel");

        m_tips = m_tran.Find("text").GetComponent<Text>();


        // The effect is created once, under the icon, and OnDestroy releases it.
        m_effect = UIEffect.ShowEffectAfter(m_icon.transform, "UI4_gongxinihuode", new Vector3(0,-42,0));

    }

    public override void InitEvent()
    {
        m_btn.Click(OnSureClick);
        m_equipSureBtn.Click(OnEquipAllClick);
        m_equipCancelBtn.Click(OnEquipCancelClick);

        m_tran.Find("gotoLottery/sure").Click(OnSureClick);     
        m_tran.Find("gotoLottery/toLottery").Click(OnGoLottery);
    }

     /// <summary>
     /// Hides this panel and PanelEvent, then opens the lottery panel that matches the shown item
     /// ID; for any other ID it only hides them.
     /// </summary>
     void OnGoLottery(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();

        PanelEvent panel = UIManager.GetPanel<PanelEvent>();
        if (panel != null)
        {
            panel.HidePanel();
        }
        if (info.ID == 5040)
        {
            UIManager.GotoPanel("lottery#baijing", null);
        }
        else if (info.ID == 5041)
        {
            UIManager.GotoPanel("lottery#lanjing", null);
        }
        else if (info.ID == 5042)
        {
            UIManager.GotoPanel("lottery#zijing", null);
        }
    }



     void OnEquipCancelClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
    }

     void OnEquipAllClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Sends one equip request per bag group, all with the depot item's uid, so the item goes
        // into every bag; this expects the depot to hold the shown item.
        var arrGroupsID = ItemDataManager.GetGroupsID();
        int id = ItemDataManager.GetDepotItem(info.ID).uid;
        for (int i = 0; i < arrGroupsID.Length; i++)
        {
            NetLayer.Send(new tos_player_equip_item() { group = (int)arrGroupsID[i], uid = id });
        }
        HidePanel();
    }

     void OnSureClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
    }

    /// <summary>
    /// Merges entries with equal IDs into the first one and adds their counts, so [A×2, B×1, A×3]
    /// gives [A×5, B×1]. The list holds the same objects as the input array, so the first entry's
    /// cnt also changes in the caller's array. The j-- makes sure the element that slides into slot
    /// j after RemoveAt is still checked.
    /// </summary>
    private static ItemInfo[] CheckItemList(ItemInfo[] items)
    {
        List<ItemInfo> checkedItems = new List<ItemInfo>(items);
        for (int i = 0; i < checkedItems.Count; i++)
        {
            int firItemID = checkedItems[i].ID;
            for (int j = i + 1; j < checkedItems.Count; j++)
            {
                if (firItemID == checkedItems[j].ID)
                {
                    checkedItems[i].cnt += checkedItems[j].cnt;
                    checkedItems.RemoveAt(j);
                    j--;
                }
            }
        }
        return checkedItems.ToArray();
    }

    public static void DoShow(ItemInfo[] items, bool addMask = false, LayerType layerType = LayerType.POP)
    {
        // No reward pop-ups during battle; the items are dropped, not queued.
        if (UIManager.IsBattle())
        {
            return;
        }

        m_layerType = layerType;
        // This is checked after m_layerType is set, so a skipped call still changes the layer.
        if (isSkip) { isSkip = false; return; }
        // Sorting happens before merging, so items in m_jintiArr end up last in the queue.
        Sort(items);
        var itemList = CheckItemList(items);

        if (itemList != null)
        {
            for (int index = 0; index < itemList.Length; index++)
            {
                // An ID that is already waiting is dropped along with its count: a queued 7×1 plus
                // an incoming 7×3 leaves 7×1.
                bool isSame = false;
                foreach (var a in ItemQueue.ToArray())
                {
                    if (a.ID == itemList[index].ID)
                    {
                        isSame = true;
                        break;
                    }
                }
                if (isSame == false) { ItemQueue.Enqueue(itemList[index]); }

            }
        }


        // Only the first call in a run opens a pop-up; later calls just enqueue and leave OnHide
        // to reach the new entries.
        if (isShowing == false)
        {
            isShowing = true;
            ItemInfo isInfo = ItemQueue.Peek();
            ConfigItemLine info = ItemDataManager.GetItem(isInfo.ID);
            if (isInfo != null && info != null)
            {
                if (info is ConfigItemHeroLine || info is ConfigItemHeroSkinLine || info is ConfigItemWeaponSkinLine)
                {
                    // The share panel is handed the entry dequeued here, so this panel's OnShow
                    // never sees it.
                    UIManager.PopPanel<PanelNewHeroSkinShare>(new object[] { ItemQueue.Dequeue() }, true, null, false, LayerType.Chat, false, 0.5f);
                    return;
                }
            }
            UIManager.PopPanel<PanelRewardItemTipsWithEffect>(null, true, null, false, m_layerType, true, 1f);
        }
        else
        {
            var panel1 = UIManager.GetPanel<PanelRewardItemTipsWithEffect>();
            var panel2 = UIManager.GetPanel<PanelRewardWeaponWithEffect>();
            bool isOpenItem = panel1 != null && panel1.IsOpen();
            bool isOpenWeapon = panel2 != null && panel2.IsOpen();
            // If isShowing is still true but no reward panel is open, the pop-up chain is
            // restarted here.
            if (isOpenItem == false && isOpenWeapon == false)
            {
                isShowing = false;
                isShowing = true;

                ItemInfo isInfo = ItemQueue.Peek();
                ConfigItemLine info = null;
                // BuffInfo entries are not looked up by ID, so they always open this panel.
                info = isInfo is BuffInfo ? null : ItemDataManager.GetItem(isInfo.ID);
                if (isInfo != null && info != null)
                {
                    if (info is ConfigItemHeroLine || info is ConfigItemHeroSkinLine || info is ConfigItemWeaponSkinLine)
                    {
                        UIManager.PopPanel<PanelNewHeroSkinShare>(new object[] { ItemQueue.Dequeue() }, true, null, false, LayerType.Chat, false, 0.5f);
                        return;
                    }
                }
                UIManager.PopPanel<PanelRewardItemTipsWithEffect>(null, true, null, false, m_layerType, true, 1f);
                
            }
        }
    }

    public override void OnShow()
    {
        // Each OnShow consumes exactly one queued entry; OnHide decides what opens next.
        info = ItemQueue.Dequeue();
        if (info == null) { OnHide(); return; }
        // Buff entries use their own icon and buff name instead of a config item, and show no
        // count.
        if (info is BuffInfo)
        {
            BuffInfo temp = (info as BuffInfo);
            m_equipPart.TrySetActive(false);
            m_btn.TrySetActive(true);
            m_tips.text = "Already received the buff. Hurry up to join a battle!";

            m_icon.ClearItem();

            m_icon.GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Icon", temp.icon));
            m_icon.GetComponent<Image>().SetNativeSize();
            m_count.text = string.Format("{0}",temp.buff_name);
            return;
        }
        var config= ItemDataManager.GetItem(info.ID);

        // Equipment and throwable subtypes offer to equip into every bag group through
        // OnEquipAllClick instead of showing a plain confirm.
        if (config.SubType == "ARMOR" || config.SubType == "HELMET" || config.SubType == "BOOTS" || config.SubType == "GRENADE"||config.SubType=="FLASHBOMB")
        {
            m_equipPart.TrySetActive(true);
            m_btn.TrySetActive(false);
            m_gotoLottery.TrySetActive(false);
            m_tips.text = "Equip in all bags";
        }
        else
        {
            AudioManager.PlayUISound("fps1/2D/activityBtnClick",true);
            m_equipPart.TrySetActive(false);
            m_btn.TrySetActive(true);
            m_tips.text = "";

            if (ItemDataManager.ItemIsHeroCard(config))
            {
                m_tips.text = "Enjoy abundant privileges. [Bonus-Exclusive Hero's Daily Pack] is waiting for you.";
            }

            m_gotoLottery.TrySetActive(false);
        }
        m_gotoLottery.TrySetActive(false);

        ItemDataManager.SetItemIcon(m_icon.GetComponent<Image>(), config,true);
        m_icon.GetComponent<Image>().SetNativeSize();

        // The label is the name and count joined by x, so "Kit" with cnt 3 gives "Kitx3"; hero
        // cards show the name only.
        m_count.text = string.Format("{0}x{1}", config.DispName, info.cnt);
        if (ItemDataManager.ItemIsHeroCard(config))
        {
            m_count.text = string.Format("{0}", config.DispName);
        }
    }

    /// <summary>
    /// 自动使用礼包道具,根据 id，和 cnt 
    /// id、cnt 为 0 时，处理 m_autoUseItemQueue 中的礼包
    /// id、cnt 不为0 时，先加入 m_autoUseItemQueue 队列，在处理队列中的礼包，由于领取时间短，上一个处理还没有处理完(使用成功)
    /// 道具的数量还没来及刷新，会导致使用道具时使用不了全部的礼包
    /// </summary>
    public static void AutoUseGiftBag(int id = 0,int cnt = 0)
    {
        // A call with no ID only advances the queue; both reward panels make that call from OnHide
        // once the shared reward queue is empty.
        if (id != 0)
            m_autoUseItemQueue.Enqueue(new ItemInfo() { ID = id, cnt = cnt});
        // While a tip or reward panel is open it returns and leaves the entry queued, so the
        // prompt never stacks on a reward pop-up.
        if (m_autoUseItemQueue.Count == 0 || UIManager.IsOpen<PanelTip>() || UIManager.IsOpen<PanelRewardItemTipsWithEffect>() || UIManager.IsOpen<PanelRewardWeaponWithEffect>())
            return;
        // Only one bag is handled per call.
        ItemInfo info = m_autoUseItemQueue.Dequeue();

        int itemId = info.ID;
        int itemCnt = info.cnt;
        p_item pitem =  ItemDataManager.GetDepotItem(itemId);
        ConfigItemLine itemCfgLine = ItemDataManager.GetItem(itemId);
        // A bag that is no longer in the depot is dropped from the queue without a prompt.
        if (pitem != null)
        {
            // The request never exceeds what is owned: asking for 5 with 3 in the depot sends 3.
            if (itemCnt > pitem.item_cnt)
                itemCnt = pitem.item_cnt;
            string msgContent = string.Format("You just claimed {0}. Open it now? \n\n\n(You can also open it in your [Bag])", itemCfgLine.DispName);
            System.Action sureCB = ()=>
            {
                ItemDataManager.ResetTempAddedRecord(ItemDataManager.UPDATE_REASON_EQUIP_BOX);
                NetLayer.Send(new tos_player_use_item() { item_uid = pitem.uid, item_cnt = itemCnt});
            };
            System.Action cancelCB = () =>
                {
                    // Declining one prompt discards every gift bag still waiting.
                    m_autoUseItemQueue.Clear();
                };
            UIManager.ShowTipPanel(msgContent, sureCB, cancelCB);
        }

    }

    public override void OnBack()
    {

    }

    public override void OnHide()
    {
        // Keeps the chain going: the next entry opens the share panel or this panel again after a
        // 0.5 delay, and an empty queue ends the run so pending gift bags can prompt.
        if (ItemQueue.Count > 0)
        {
            ConfigItemLine info = ItemDataManager.GetItem(ItemQueue.Peek().ID);
            if (info != null)
            {
                if (info is ConfigItemHeroLine || info is ConfigItemHeroSkinLine || info is ConfigItemWeaponSkinLine)
                {
                    UIManager.PopPanel<PanelNewHeroSkinShare>(new object[] { ItemQueue.Dequeue() }, true, null, false, LayerType.Chat, false, 0.5f);
                    return;
                }
            }

            UIManager.PopPanel<PanelRewardItemTipsWithEffect>(null, true, null, false, m_layerType, true, 0.5f);
        }
        else
        {
            isShowing = false;
            AutoUseGiftBag();
        }
    }

    public override void Update()
    {
    }

    public override void OnDestroy()
    {

        if (m_effect != null) { m_effect.Destroy(); m_effect = null; }
    }

    /// <summary>
    /// True when id is one of the three IDs in m_jintiArr.
    /// </summary>
    static bool ItemCheck(int id)
    {
        bool ck = false;
        for (int i = 0; i < m_jintiArr.Length; i++)
        {
            if (m_jintiArr[i] == id)
            {
                ck = true;
                break;
            }
        }
        return ck;
    }

    /// <summary>
    /// Moves each m_jintiArr item to the end and shifts the rest left, so [5040, 1, 2] becomes [1,
    /// 2, 5040]. The last slot is never tested, since an item there is already at the end.
    /// </summary>
    static void Sort(ItemInfo[] itemArr)
    {
        for (int i = itemArr.Length, j = 0; j < i - 1; j++)
        {
            if (ItemCheck(itemArr[j].ID))
            {
                ItemInfo temp = itemArr[j];
                for (int k = j; k < i - 1; k++)
                {
                    itemArr[k] = itemArr[k + 1];
                }
                itemArr[i - 1] = temp;
            }
        }
    }
}
