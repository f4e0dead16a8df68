/*
 * Shows the player's win chest slots in a panel that slides between an expanded grid of every slot
 * and a collapsed view of a single slot. refreshWinBox reads the slot list held by TimerBoxDataMgr
 * and gives it to whichever grid matches isExpanded. It runs on show and whenever the win box info
 * event fires. Each slot is drawn by the nested ItemBox, which picks one of four child nodes from
 * the slot's status. On tap, ItemBox asks the server to open the chest, shows a hint, or has the
 * panel show the shared WinBoxTip. clickArrow tweens the arrow, background and content, then flips
 * isExpanded and redraws.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class PanelWinBox : BasePanel
{
    /// <summary>
    /// Set by the constructor so ItemBox rows can reach the tip through showTip and closeTip; the
    /// most recently constructed panel is the one they reach.
    /// </summary>
    public static PanelWinBox instance;

    private const int MAX_CNT = 4;

    /// <summary>
    /// Declaration order gives empty=0, locked=1, opening=2, canOpen=3; box_status is cast straight
    /// to this enum and compared as an int in matchSort, so reordering it changes both.
    /// </summary>
    public enum BoxState
    {
        empty,
        locked,
        opening,
        canOpen,
    }

    public PanelWinBox()
    {
        SetPanelPrefabPath(@"count/winBox");
        instance = this;
    }

    //-------------------------------------
    WinBoxTip m_winBoxTip;
    DataGrid m_contentGrid; //展开时候的界面
    DataGrid m_singleDataGrid; //不展开
    Button btn_arrow;
    RectTransform btn_arrow_rectTran;
    RectTransform m_bg1;
    RectTransform m_content;
    List<ItemBox> m_items;

    /// <summary>
    /// Adds a DataGrid to each grid node and registers box_tpl as the ItemBox template, so every
    /// entry assigned to Data is drawn by an ItemBox; the tip is created here and hidden by its own
    /// init.
    /// </summary>
    public override void Init()
    {
        m_contentGrid = m_tran.Find(@"ScrollDataGrid/content/contentGrid").gameObject.AddComponent<DataGrid>();
        m_contentGrid.SetItemRender(m_tran.Find(@"ScrollDataGrid/content/contentGrid/box_tpl").gameObject, typeof(ItemBox));
        m_singleDataGrid = m_tran.Find(@"SingleDataGrid/content/contentGrid").gameObject.AddComponent<DataGrid>();
        m_singleDataGrid.SetItemRender(m_tran.Find(@"SingleDataGrid/content/contentGrid/box_tpl").gameObject, typeof(ItemBox));

        m_winBoxTip = new WinBoxTip();
        m_winBoxTip.init(transform.Find("show_tip"));

        btn_arrow = m_tran.Find("btn_arrow").GetComponent<Button>();
        btn_arrow_rectTran = m_tran.Find("btn_arrow").GetComponent<RectTransform>();
        m_bg1 = m_tran.Find("bg1").GetComponent<RectTransform>();
        m_content = m_tran.Find("ScrollDataGrid/content").GetComponent<RectTransform>();
    }

    public override void InitEvent()
    {
        // Clearing first keeps clickArrow bound only once even if InitEvent runs again.
        btn_arrow.onClick.RemoveAllListeners();
        btn_arrow.onClick.AddListener(clickArrow);
        // Paired with the RemoveEventListener in OnDestroy; fires each time
        // TimerBoxDataMgr.WinBoxInfo is assigned.
        GameDispatcher.AddEventListener(EventEnum.UI_TIMER_BOX_WIN_BOX_INFO, refreshWinBox);
    }

    public override void OnShow()
    {
        refreshWinBox();
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
        GameDispatcher.RemoveEventListener(EventEnum.UI_TIMER_BOX_WIN_BOX_INFO, refreshWinBox);
    }

    public override void Update()
    {
    }

    public override void OnHide()
    {
    }

    void clickBtnCrownBox()
    {
        TimerBoxProto.send_player_open_crown_box();
    }

    void refreshWinBox()
    {
        // Nothing is drawn until a win box info reply has been stored.
        var info = Singleton<TimerBoxDataMgr>.Instance.WinBoxInfo;
        if (info == null)
        {
            return;
        }

        // Both grids are hidden first so exactly one is left active below.
        m_contentGrid.gameObject.SetActive(false);
        m_singleDataGrid.gameObject.SetActive(false);
        if (isExpanded)
        {
            m_contentGrid.gameObject.SetActive(true);
            m_contentGrid.Data = info.win_box_slots;
        }
        else
        {
            m_singleDataGrid.gameObject.SetActive(true);

            // A copy is sorted so the stored slot order is left untouched; only its first entry is
            // shown, e.g. with slots locked, canOpen and empty, the canOpen slot is displayed.
            var list = new List<p_timer_box_win_box_data>(info.win_box_slots);
            list.Sort(matchSort);
            m_singleDataGrid.Data = new object[] { list[0] };
        }
    }

    /// <summary>
    /// Orders by box_status descending, then box_type_id descending, then slot index ascending.
    /// Example: a opening (2) and b canOpen (3) gives 3 - 2 = 1, so b sorts first; two locked slots
    /// of one type at indices 1 and 3 give 1 - 3 = -2, keeping index 1 first.
    /// </summary>
    static Comparison<p_timer_box_win_box_data> matchSort = (p_timer_box_win_box_data a, p_timer_box_win_box_data b) =>
    {
        if (a.box_status == b.box_status)
        {
            if (a.box_type_id == b.box_type_id)
            {
                return a.box_slot_index - b.box_slot_index;
            }
            else
            {
                return b.box_type_id - a.box_type_id;
            }
        }
        else
        {
            return b.box_status - a.box_status; // canOpen>opening>locked>empty
        }
    };

    /// <summary>
    /// Whole hours plus leftover minutes rounded up: 3700 seconds gives 1 hour and ceil(100 / 60) =
    /// 2 minutes.
    /// </summary>
    string getTimeStr(int sec)
    {
        int hour = sec / 3600;
        int min = Mathf.CeilToInt((sec % 3600) / 60.0f);
        return string.Format("{0} Hours {1} Minutes", hour, min);
    }

    /// <summary>
    /// Called by ItemBox rows; the null check covers calls made before Init has created the tip.
    /// </summary>
    public void showTip(p_timer_box_win_box_data data, Vector3 worldPos)
    {
        if (m_winBoxTip == null)
        {
            return;
        }
        m_winBoxTip.show(data, worldPos);
    }

    public void closeTip()
    {
        if (m_winBoxTip == null)
        {
            return;
        }
        m_winBoxTip.close();
    }


    /// <summary>
    /// Renders one slot: the four state children are toggled so only the one matching box_status
    /// shows, and the matching setter fills that child's texts and icons.
    /// </summary>
    class ItemBox : ItemRender
    {
        Transform m_tran;
        Transform m_empty;
        Transform m_locked;
        Transform m_opening;
        Transform m_canOpen;

        GameObject txt_time;
        Image box_icon;
        Text txt_num;
        Image res_icon;

        Text txt_need_time;
        Image box_icon_locked;
        Text txt_box_name;
        Text lock_msg;

        Image box_icon_canOpen;
        GameObject pointer;

        p_timer_box_win_box_data m_data;
        int m_index;

        /// <summary>
        /// Static, so the five-second throttle in countDownTimerCallback is shared by every ItemBox
        /// in both grids.
        /// </summary>
        static float pre_send_time = 0;

        public override void Awake()
        {
            m_tran = transform;
            m_empty = m_tran.Find("empty");
            m_locked = m_tran.Find("locked");
            m_opening = m_tran.Find("opening");
            m_canOpen = m_tran.Find("canOpen");

            txt_time = m_opening.Find("txt_time").gameObject;
            box_icon = m_opening.Find("box_icon").GetComponent<Image>();
            txt_num = m_opening.Find("txt_num").GetComponent<Text>();
            res_icon = m_opening.Find("res_icon").GetComponent<Image>();

            txt_need_time = m_locked.Find("txt_need_time").GetComponent<Text>();
            box_icon_locked = m_locked.Find("box_icon").GetComponent<Image>();
            txt_box_name = m_locked.Find("txt_box_name").GetComponent<Text>();
            lock_msg = m_locked.Find("lock_msg").GetComponent<Text>();

            box_icon_canOpen = m_canOpen.Find("box_icon").GetComponent<Image>();

            // The pointer sits under the opening node, so Update only spins it while a slot is
            // opening.
            pointer = m_tran.Find(@"opening/poiner").gameObject;

            // Reacts on pointer down rather than on a full click.
            EventTriggerListener.Get(m_tran).onPointerDown = (go, e) =>
            {
                clickItem();
            };
        }

        protected override void OnSetData(object data)
        {
            // The slot index is kept separately because clickItem sends it with the open request.
            m_data = data as p_timer_box_win_box_data;
            m_index = m_data.box_slot_index;
            // Statuses outside 0 to 3 are logged, and the nodes keep whatever visibility the
            // previous data gave them.
            if (m_data.box_status < 0 || m_data.box_status > (int)BoxState.canOpen)
            {
                Logger.Error("不存在p_timer_box_win_box_data box_status=" + m_data.box_status);
                return;
            }

            BoxState state = (BoxState)m_data.box_status;
            setNodeState((BoxState)m_data.box_status);
            if (state == BoxState.empty)
            {
                return;
            }
            else if (state == BoxState.locked)
            {
                setLocked(m_data);
            }
            else if (state == BoxState.opening)
            {
                setOpening(m_data);
            }
            else if (state == BoxState.canOpen)
            {
                setCanOpen(m_data);
            }
        }

        private void setNodeState(BoxState state)
        {
            m_empty.gameObject.SetActive(state == BoxState.empty);
            m_locked.gameObject.SetActive(state == BoxState.locked);
            m_opening.gameObject.SetActive(state == BoxState.opening);
            m_canOpen.gameObject.SetActive(state == BoxState.canOpen);
        }

        void setOpening(p_timer_box_win_box_data data)
        {
            // Seconds left until open_time; this value, not the timer, sets the resource count in
            // txt_num.
            var diff = (Int32)(data.open_time) - TimeUtil.GetNowTimeStamp();

            // The countdown targets open_time itself, and its end callback asks for fresh slot
            // info.
            var timer = ExtendFuncHelper.AddMissingComponent<CountDownTimer>(txt_time.gameObject);
            timer.beginCount(((int)data.open_time));
            timer.setEndCallback(countDownTimerCallback);
            txt_num.text = TimerBoxDefine.getNeedResBySec(diff).ToString();

            var conf = ConfigManager.GetConfig<ConfigTimerBoxType>().GetLine(data.box_type_id);
            ExtendFuncHelper.SetSprite(box_icon, ResourceManager.LoadSprite("TimerBox", conf.Icon), "");
        }

        void countDownTimerCallback()
        {
            // Real-time throttle: once the first five seconds of play have passed, at most one
            // info request goes out per five seconds across all rows, so several rows ending
            // together send one request; the tip is closed every time.
            if (Time.realtimeSinceStartup - pre_send_time > 5)
            {
                TimerBoxProto.send_view_win_box_info();
                pre_send_time = Time.realtimeSinceStartup;
            }
            PanelWinBox.instance.closeTip();
        }

        void setLocked(p_timer_box_win_box_data data)
        {
            var conf = ConfigManager.GetConfig<ConfigTimerBoxType>().GetLine(data.box_type_id);
            txt_need_time.text = conf.OpenTimeNeeded + " hr ";
            ExtendFuncHelper.SetSprite(box_icon_locked, ResourceManager.LoadSprite("TimerBox", conf.Icon), "");

            txt_box_name.text = conf.BoxType;
            // A positive wait_open_slot_index is read as some slot already unlocking, so the row
            // says it is locked instead of inviting a tap.
            if (Singleton<TimerBoxDataMgr>.Instance.WinBoxInfo.wait_open_slot_index > 0)
            {
                lock_msg.text = TimerBoxDefine.msg_shang_wei_jie_suo;
            }
            else
            {
                lock_msg.text = TimerBoxDefine.msg_dian_ji_jie_suo;
            }

        }

        void setCanOpen(p_timer_box_win_box_data data)
        {
            var conf = ConfigManager.GetConfig<ConfigTimerBoxType>().GetLine(data.box_type_id);
            ExtendFuncHelper.SetSprite(box_icon_canOpen, ResourceManager.LoadSprite("TimerBox", conf.Icon), "");
        }

        /// <summary>
        /// canOpen sends an open request with is_use_vounch false; empty shows a text hint; locked
        /// and opening open the tip anchored at this row's world position.
        /// </summary>
        void clickItem()
        {
            if (m_data == null)
            {
                return;
            }

            BoxState state = (BoxState)m_data.box_status;
            if (state == BoxState.canOpen)
            {
                TimerBoxProto.send_player_open_win_box(m_index, false);
            }
            else if (state == BoxState.empty)
            {
                TipsManager.Instance.showTipsOnlyText("Win a game in Matching, Rank Game or Casual Mode(except room mode) to get chest");
            }
            else
            {
                Vector3 worldPos = transform.position;
                PanelWinBox.instance.showTip(m_data, worldPos);
            }
        }

        /// <summary>
        /// Turns the pointer one degree clockwise each frame, so its speed follows the frame rate.
        /// </summary>
        private void Update()
        {
            if (pointer.activeSelf)
            {
                pointer.transform.Rotate(0, 0, -1f);
            }
        }
    }



    /// <summary>
    /// Anchored positions and sizes for the two layouts; clickArrow tweens between each pair over
    /// ExpandTime seconds.
    /// </summary>
    Vector2 arrow_pos_expand = new Vector2(-172.4f, -11.5f);
    Vector2 arrow_pos_not_expand = new Vector2(85.5f, -11.5f);

    Vector2 bg_size_expand = new Vector2(351f, 127f);
    Vector2 bg_size_not_expand = new Vector2(94f, 127f);

    Vector2 content_pos_expand = new Vector2(6.1f, 15.6f);
    Vector2 content_pos_not_expand = new Vector2(261f, 15.6f);

    float ExpandTime = 0.3f;

    /// <summary>
    /// Starts true, so the full grid shows first; it flips only when the content tween completes.
    /// </summary>
    bool isExpanded = true;

    /// <summary>
    /// 点击箭头 进行展开和回缩
    /// </summary>
    void clickArrow()
    {
        // Targets are chosen for the opposite of the current state: an expanded panel tweens to
        // the collapsed values with the arrow ending at 0 degrees, a collapsed one to the expanded
        // values at 180.
        Vector2 arrow_pos = arrow_pos_expand;
        Vector2 bg_size = bg_size_expand;
        Vector2 pos = arrow_pos_expand;
        float arrow_angle = 180;
        if (isExpanded)// 正在展开状态
        {

            arrow_pos = arrow_pos_not_expand;
            bg_size = bg_size_not_expand;
            pos = content_pos_not_expand;
            arrow_angle = 0;
        }
        else// 回缩状态
        {
            arrow_pos = arrow_pos_expand;
            bg_size = bg_size_expand;
            pos = content_pos_expand;
            arrow_angle = 180;
        }
        // The arrow stays disabled until its tween completes so a second tap cannot start
        // overlapping tweens; the full grid is visible during the slide either way.
        btn_arrow.enabled = false;
        m_contentGrid.gameObject.SetActive(true);
        m_singleDataGrid.gameObject.SetActive(false);

        DOTween.To(() =>
        {
            return btn_arrow_rectTran.anchoredPosition;
        }, v =>
        {
            btn_arrow_rectTran.anchoredPosition = v;
        }, arrow_pos, ExpandTime).OnComplete(() =>
        {
            btn_arrow_rectTran.localEulerAngles = new Vector3(0, 0, arrow_angle);
            btn_arrow.enabled = true;
        });

        DOTween.To(() =>
        {
            return m_bg1.sizeDelta;
        }, v =>
        {
            m_bg1.sizeDelta = v;
        }, bg_size, ExpandTime).OnComplete(() =>
        {

        });
        DOTween.To(() =>
        {
            return m_content.anchoredPosition;
        }, v =>
        {
            m_content.anchoredPosition = v;
        }, pos, ExpandTime).OnComplete(() =>
        {
            // The state flips here, after the content has moved, and the grids are swapped before
            // refreshWinBox fills the one now active.
            isExpanded = !isExpanded;
            m_contentGrid.gameObject.SetActive(isExpanded);
            m_singleDataGrid.gameObject.SetActive(!isExpanded);
            refreshWinBox();
        });
    }

}
