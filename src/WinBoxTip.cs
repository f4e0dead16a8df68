/*
 * Popup shown when a locked or opening win chest is tapped, offering to unlock it or to open it
 * early. show picks one of three panels by comparing the slot with wait_open_slot_index. It then
 * fills the name and icon, the reward list and the arrow position. Both buttons send their request
 * for the remembered slot index and hide the popup, and pressing the mask also hides it. init must
 * run before show, since it caches every node the other methods use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

public class WinBoxTip
{

    /// <summary>
    /// Grid cell that shows one reward item's icon from its config line.
    /// </summary>
    class co : ItemRender
    {
        Image goodIcon;

        public override void Awake()
        {
            goodIcon = transform.Find("good_icon").GetComponent<Image>();

        }

        protected override void OnSetData(object data)
        {
            ConfigItemLine gc = data as ConfigItemLine;

            ItemDataManager.SetItemIcon(goodIcon, gc, false);
        }

    }

    public Transform m_tran;
    Transform tip;
    Transform m_locked;
    Transform m_opening;
    Transform m_cannot_open;

    Text box_name;
    Image box_icon;

    GameObject opening_time;

    Button btn_open;
    Text txt_res_num;

    Button btn_unlocking;
    Text txt_need_time;

    /// <summary>
    /// Reused by each setReward call: rewards remembers IDs already added, and data keeps those
    /// items in first-seen order.
    /// </summary>
    Dictionary<int, ConfigItemLine> rewards = new Dictionary<int, ConfigItemLine>();
    List<ConfigItemLine> data = new List<ConfigItemLine>();
    DataGrid m_contentGrid;

    public void init(Transform tran)
    {
        m_tran = tran;
        m_tran.gameObject.SetActive(false);
        m_rectTran = m_tran.GetComponent<RectTransform>();

        tip = m_tran.Find("content");
        m_locked = tip.Find("locked");
        m_opening = tip.Find("opening");
        m_cannot_open = tip.Find("cannotOpen");

        box_name = tip.Find("txt_box_name").GetComponent<Text>();
        box_icon = tip.Find("box_icon").GetComponent<Image>();

        opening_time = m_opening.Find("txt_time_opening").gameObject;
        btn_open = m_opening.Find("btn_open").GetComponent<Button>();
        txt_res_num = m_opening.Find("btn_open/txt_res_num").GetComponent<Text>();

        btn_unlocking = m_locked.Find("btn_unlocking").GetComponent<Button>();
        txt_need_time = m_locked.Find("btn_unlocking/txt_need_time").GetComponent<Text>();

        btn_open.onClick.RemoveAllListeners();
        btn_open.onClick.AddListener(openTimerBox);

        btn_unlocking.onClick.RemoveAllListeners();
        btn_unlocking.onClick.AddListener(unlockTimerBox);

        // A press anywhere on the mask dismisses the tip.
        EventTriggerListener.Get(tip.Find("mask").gameObject).onPointerDown = (GameObject go, PointerEventData e) =>
        {
            close();
        };

        m_contentGrid = tip.Find("rewards/content").gameObject.AddComponent<DataGrid>();
        m_contentGrid.SetItemRender(tip.Find("rewards/content/good_tpl").gameObject, typeof(co));

        m_arrow = tip.Find(@"bg2/arrow");
    }

    void openTimerBox()
    {
        // Passes is_use_vounch true, unlike the row tap in PanelWinBox, which passes false.
        TimerBoxProto.send_player_open_win_box(m_index, true);
        close();
    }

    void unlockTimerBox()
    {
        TimerBoxProto.send_player_unlock_win_box(m_index);
        close();
    }

    p_timer_box_win_box_data m_data;
    int m_index;
    public void show(p_timer_box_win_box_data data, Vector3 worldPos)
    {
        m_data = data;
        m_index = data.box_slot_index;
        PanelWinBox.BoxState state = (PanelWinBox.BoxState)data.box_status;
        if (state != PanelWinBox.BoxState.locked && state != PanelWinBox.BoxState.opening)// 视图中只展示 locked 和 opening
        {
            return;
        }
        m_tran.gameObject.SetActive(true);
        m_locked.gameObject.SetActive(false);
        m_opening.gameObject.SetActive(false);
        m_cannot_open.gameObject.SetActive(false);

        // With a slot waiting, only that slot gets the open-now panel and every other slot gets
        // the cannot-open panel; with zero or less, any locked or opening slot gets the unlock
        // panel.
        int waitOpenSlotIndex = Singleton<TimerBoxDataMgr>.Instance.WinBoxInfo.wait_open_slot_index;
        if (waitOpenSlotIndex > 0)// 有宝箱在解锁
        {
            if (waitOpenSlotIndex == m_data.box_slot_index)// 可开启
            {
                showTip_opening(data);
            }
            else// 正在解锁
            {
                showCannotOpen(data);
            }
        }
        else // 无解锁中的
        {
            showTip_unlocking(data);
        }

        setIcon();
        setReward();
        setArrow(worldPos);
    }

    void setState(PanelWinBox.BoxState state)
    {
        m_locked.gameObject.SetActive(state == PanelWinBox.BoxState.locked);
        m_opening.gameObject.SetActive(state == PanelWinBox.BoxState.opening);
    }

    void showTip_opening(p_timer_box_win_box_data data)
    {
        m_opening.gameObject.SetActive(true);
        // The resource count uses the seconds left when the tip opens and is not updated while the
        // countdown runs.
        var diff = (Int32)(data.open_time) - TimeUtil.GetNowTimeStamp();

        var timer = ExtendFuncHelper.AddMissingComponent<CountDownTimer>(opening_time.gameObject);
        timer.beginCount(((int)data.open_time));
        txt_res_num.text = TimerBoxDefine.getNeedResBySec(diff).ToString();
    }

    void showTip_unlocking(p_timer_box_win_box_data data)
    {
        m_locked.gameObject.SetActive(true);

        var conf = ConfigManager.GetConfig<ConfigTimerBoxType>().GetLine(data.box_type_id);
        // Hours come straight from the box type config.
        txt_need_time.text = conf.OpenTimeNeeded + " hr ";
    }

    void showCannotOpen(p_timer_box_win_box_data data)
    {
        m_cannot_open.gameObject.SetActive(true);
    }

    public void close()
    {
        if (m_tran == null)
        {
            return;
        }
        m_tran.gameObject.SetActive(false);
    }

    void setReward()
    {
        // Duplicate item IDs are shown once, keeping the first: pool IDs 5, 7, 5 become cells 5
        // and 7.
        var items = ConfigTimerBoxRewardPool.getRewardItems(m_data.box_item_id);
        rewards.Clear();
        data.Clear();

        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            if (!rewards.ContainsKey(item.ID))
            {
                rewards.Add(item.ID, item);
                data.Add(item);
            }
        }

        m_contentGrid.Data = data.ToArray();
    }

    RectTransform m_rectTran;

    Transform m_arrow;

    void setArrow(Vector3 worldPos)
    {
        var rectTran = ExtendFuncHelper.GetRectTransform(tip.gameObject);
        Vector3 pos = m_tran.InverseTransformPoint(new Vector3(worldPos.x, worldPos.y));
        // The arrow is placed in world space at the row's x and 2.1 units above it; z becomes 0
        // through the Vector2 conversion.
        var newpos = new Vector2(worldPos.x, worldPos.y + 2.1f);

        m_arrow.position = newpos;
    }

    void setIcon()
    {
        var data = ConfigManager.GetConfig<ConfigTimerBoxType>().GetLine(m_data.box_type_id);
        box_name.text = data.BoxType;
        ExtendFuncHelper.SetSprite(box_icon, ResourceManager.LoadSprite("TimerBox", data.Icon), "");
    }
}
