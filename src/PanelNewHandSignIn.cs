/*
 * Shows the new-player fourteen-day sign-in panel: a left grid of highlighted rewards, a right
 * grid of every daily reward, a claim button and the event's date range. OnShow calls refresh and
 * setTime, which read the shared SignInDataMgr.Instance record and the sign-in config. The claim
 * button sends a tos_player_sign_in with SIGN_IN_TYPE. SignInDataMgr's reply handler then stores
 * the new record, calls refresh on this panel, shows the reward and hides the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelNewHandSignIn : BasePanel
{
    public const int SIGN_IN_TYPE = 6;  // 签到的服务器类型ID
    /// <summary>
    /// Left grid of highlighted rewards, filled in refresh from getShowRewards and drawn by
    /// ItemNotice.
    /// </summary>
    DataGrid m_noticeGrid;
    /// <summary>
    /// Right grid of every day's reward in ID order, drawn by ItemSignReward.
    /// </summary>
    DataGrid m_rewardeGrid;
    Button btn_close;
    Button btn_get;
    Text txt_time;

    public PanelNewHandSignIn()
    {
        SetPanelPrefabPath("UI/NewHandSignIn/PanelNewHandSignIn");
        AddPreLoadRes("UI/NewHandSignIn/PanelNewHandSignIn", EResType.UI);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    public override void Init()
    {
        // The paths must match the prefab set in the constructor, or Find returns null and the
        // GetComponent call on it throws.
        txt_time = m_tran.Find("root/right/txt_time").GetComponent<Text>();
        btn_get = m_tran.Find("root/right/btn_get").GetComponent<Button>();

        m_noticeGrid = m_tran.Find("root/left/grid/content").gameObject.AddComponent<DataGrid>();
        m_noticeGrid.SetItemRender(m_tran.Find("root/left/grid/content/item").gameObject, typeof(ItemNotice));

        m_rewardeGrid = m_tran.Find("root/right/grid/content").gameObject.AddComponent<DataGrid>();
        m_rewardeGrid.SetItemRender(m_tran.Find("root/right/grid/content/item").gameObject, typeof(ItemSignReward));
        m_rewardeGrid.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("root/btn_close")).onPointerClick += delegate (GameObject target, PointerEventData eventData)
        {
            closeCallback();
        };

        UGUIClickHandler.Get(btn_get.gameObject).onPointerClick += delegate (GameObject target, PointerEventData eventData)
        {
            clickBtnGet();
        };
    }

    public override void Update()
    {
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    /// <summary>
    /// Rebuilds both grids and the button state on every show, since the sign-in record may have
    /// changed while the panel was hidden.
    /// </summary>
    public override void OnShow()
    {
        refresh();
        setTime();
    }

    void closeCallback()
    {
        HidePanel();
    }

    void clickBtnGet()
    {
        // This is the same test refresh uses to grey the button, so an already claimed day ends
        // the handler before any time check or send.
        if (SignInDataMgr.Instance.isGetToday())
            return;

        // Both times are cut to midnight by getDayTime, so claiming opens at the start of the
        // configured day: with a configured start in the afternoon, a click that morning is
        // already allowed.
        var now = TimeUtil.GetNowTime();
        // The same key is read by setTime and SignInDataMgr.checkOpenUI, and its value is turned
        // into a time by TimeUtil.GetTime.
        var timeStart = ConfigMisc.GetInt("newer_fourteen_signin_start_time");
        var today = SignInDataMgr.getDayTime(now);
        var todayStart = SignInDataMgr.getDayTime(TimeUtil.GetTime(timeStart));
        if (today < todayStart)
        {
            TipsManager.Instance.showTips("Event not start yet");
            return;
        }

        // A second claim today is stopped by the isGetToday check above; the button is also
        // disabled by refresh, and the reply handler updates the data.
        NetLayer.Send(new tos_player_sign_in() { type = SIGN_IN_TYPE });
    }


    /// <summary>
    /// Public because SignInDataMgr calls it after a claim reply; it reloads both grids from config
    /// and sets the button from isGetToday.
    /// </summary>
    public void refresh()
    {
        ConfigNewerFourteenDaysSignInLine[] lines = ConfigManager.GetConfig<ConfigNewerFourteenDaysSignIn>().m_dataArr;
        // Copying into a List keeps the config's m_dataArr in its own order when the sort below
        // runs.
        List<ConfigNewerFourteenDaysSignInLine> list = new List<ConfigNewerFourteenDaysSignInLine>(lines);
        list.Sort(delegate (ConfigNewerFourteenDaysSignInLine a, ConfigNewerFourteenDaysSignInLine b)
        {
            return a.ID - b.ID;
        });
        m_rewardeGrid.Data = list.ToArray();

        var showLines = ConfigNewerFourteenDaysSignIn.getShowRewards();
        // The highlighted list is sorted in place by SortId, so the left grid's order can differ
        // from the day order on the right.
        showLines.Sort(delegate (ConfigNewerFourteenDaysSignInLine a, ConfigNewerFourteenDaysSignInLine b)
        {
            return a.SortId - b.SortId;
        });
        m_noticeGrid.Data = showLines.ToArray();

        // When today is claimed, the button is greyed and its Button component is turned off;
        // otherwise both are restored, so the next refresh on a new day reopens it.
        if (SignInDataMgr.Instance.isGetToday())
        {
            // Disabling the Button component does not stop the raw click handler registered in
            // InitEvent; clickBtnGet checks isGetToday itself.
            Util.SetGoGrayShader(btn_get.gameObject);
            btn_get.enabled = false;
        }
        else
        {
            Util.SetGoGrayShader(btn_get.gameObject, false);
            btn_get.enabled = true;
        }
    }

    /// <summary>
    /// The window starts at role creation for roles made on or after the configured start,
    /// otherwise at the configured start, and ends 19 days later; checkOpenUI uses the same rule.
    /// </summary>
    void setTime()
    {
        DateTime start;
        DateTime end;
        var timeStart = ConfigMisc.GetInt("newer_fourteen_signin_start_time");
        if (PlayerSystem.roleData.create_time >= timeStart)
        {
            start = TimeUtil.GetTime(PlayerSystem.roleData.create_time);
            end = start.AddDays(19);
        }
        else
        {
            start = TimeUtil.GetTime(timeStart);
            end = start.AddDays(19);
        }

        txt_time.text = string.Format("{0}~{1}",
            getTimeStr(start),
            getTimeStr(end));
    }

    string getTimeStr(DateTime time)
    {
        // Fields are not zero-padded, so month 3, day 5 prints as year.3.5.
        return string.Format("{0}.{1}.{2}", time.Year, time.Month, time.Day);
    }

    /// <summary>
    /// Left-grid render showing a tick for claimed days, the day label, the first item of the day's
    /// reward, and a long-press tip.
    /// </summary>
    public class ItemNotice : ItemRender
    {
        Image icon;
        Text txt_name;
        Text txt_day;
        Image pic_gou;
        ConfigItemLine itemData;
        public override void Awake()
        {
            icon = transform.Find("icon").GetComponent<Image>();
            pic_gou = transform.Find("pic_gou").GetComponent<Image>();
            txt_name = transform.Find("txt_name").GetComponent<Text>();
            txt_day = transform.Find("txt_day").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            ConfigNewerFourteenDaysSignInLine line = (ConfigNewerFourteenDaysSignInLine)data;
            var signData = SignInDataMgr.Instance.newer_fourteen_signin;

            // With no sign-in data yet, no day is ticked.
            if (signData != null && line.ID <= signData.signined_times)
            {
                pic_gou.gameObject.SetActive(true);
            }
            else
            {
                pic_gou.gameObject.SetActive(false);
            }

            txt_day.text = PanelNewHandDefine.getNoticeDayStr(line.ID);
            var rewardLine = ConfigManager.GetConfig<ConfigReward>().GetLine(line.Reward);
            // If the reward is missing or has no items, an error is logged and the method stops
            // before the icon, name and long-press handler are set.
            if (rewardLine == null || rewardLine.ItemList.Length == 0)
            {
                Logger.Error("ConfigReward 找不到ID=" + line.Reward);
                return;
            }

            // Only the reward's first item is shown; itemData is kept for the long-press tip.
            itemData = ItemDataManager.GetItem(rewardLine.ItemList[0].ID);
            ItemDataManager.SetItemIcon(icon, itemData);

            // 体验卡缩小
            Transform tmp = icon.transform.Find("experienceCard");
            if (tmp != null)
            {
                RectTransform rect = tmp.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.localScale = new Vector3(0.6f, 0.6f, 1);
                    rect.anchoredPosition = new Vector3(3.6f, -4.5f, 0);
                }
            }

            txt_name.text = line.Name;

            UGUIClickHandler.Get(icon.transform).onLongPress(null);
            UGUIClickHandler.Get(icon.transform).onLongPress(LongPressed);
        }

        /// <summary>
        /// On press, the touch point is converted from screen space through the UI camera and the
        /// item's name and description are shown there; on release, ShowMiniTipPanel gets null
        /// data.
        /// </summary>
        void LongPressed(GameObject target, PointerEventData data, bool isPress)
        {
            if (itemData == null)
                return;

            if (isPress)
            {
                Vector3 pos = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(data.position.x, data.position.y, 0f));
                MiniTipsData miniData = new MiniTipsData() { name = itemData.DispName, dec = itemData.Desc };
                UIManager.ShowMiniTipPanel(miniData, pos);
            }
            else
            {
                UIManager.ShowMiniTipPanel(null, Vector2.zero);
            }
        }
    }

    /// <summary>
    /// Right-grid render; it works like ItemNotice but also highlights the next claimable day and
    /// shows the item count.
    /// </summary>
    public class ItemSignReward : ItemRender
    {
        Image icon;
        Text txt_name;
        Text txt_day;
        Image pic_gou;
        Transform pic_light;
        Text txt_num;
        ConfigItemLine itemData;
        public override void Awake()
        {
            icon = transform.Find("icon").GetComponent<Image>();
            txt_name = transform.Find("txt_name").GetComponent<Text>();
            txt_day = transform.Find("txt_day").GetComponent<Text>();
            pic_gou = transform.Find("pic_gou").GetComponent<Image>();
            txt_num = transform.Find("txt_num").GetComponent<Text>();
            pic_light = transform.Find("pic_light");
        }

        protected override void OnSetData(object data)
        {
            ConfigNewerFourteenDaysSignInLine line = (ConfigNewerFourteenDaysSignInLine)data;
            p_signin_data_toc signData = SignInDataMgr.Instance.newer_fourteen_signin;
            bool today = SignInDataMgr.Instance.isGetToday();

            if (signData != null && line.ID <= signData.signined_times)
            {
                pic_gou.gameObject.SetActive(true);
            }
            else
            {
                pic_gou.gameObject.SetActive(false);
            }

            // The highlight marks the next day to claim: with signined_times of 3 and nothing
            // claimed today, ID 4 is lit; while isGetToday is true, no day is lit.
            if (signData != null && !today && line.ID == signData.signined_times + 1)
            {
                pic_light.gameObject.SetActive(true);
            }
            else
            {
                pic_light.gameObject.SetActive(false);
            }

            txt_day.text = PanelNewHandDefine.getDayStr(line.ID);

            var rewardLine = ConfigManager.GetConfig<ConfigReward>().GetLine(line.Reward);
            if (rewardLine == null || rewardLine.ItemList.Length == 0)
            {
                Logger.Error("ConfigReward 找不到ID=" + line.Reward);
                return;
            }
            itemData = ItemDataManager.GetItem(rewardLine.ItemList[0].ID);
            ItemDataManager.SetItemIcon(icon, itemData);

            // 体验卡缩小
            Transform tmp = icon.transform.Find("experienceCard");
            if (tmp != null)
            {
                RectTransform rect = tmp.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.localScale = new Vector3(0.6f, 0.6f, 1);
                    rect.anchoredPosition = new Vector3(3.6f, -4.5f, 0);
                }
            }

            txt_name.text = line.Name;
            // The count is shown only above one: a count of 5 shows "x5", and a count of 1 leaves
            // the text empty.
            if (rewardLine.ItemList[0].cnt > 1)
            {
                txt_num.text = "x" + rewardLine.ItemList[0].cnt.ToString();
            }
            else
            {
                txt_num.text = "";
            }

            UGUIClickHandler.Get(icon.transform).onLongPress(null);
            UGUIClickHandler.Get(icon.transform).onLongPress(LongPressed);
        }

        void LongPressed(GameObject target, PointerEventData data, bool isPress)
        {
            if (itemData == null)
                return;

            if (isPress)
            {
                Vector3 pos = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(data.position.x, data.position.y, 0f));
                MiniTipsData miniData = new MiniTipsData() { name = itemData.DispName, dec = itemData.Desc };
                UIManager.ShowMiniTipPanel(miniData, pos);
            }
            else
            {
                UIManager.ShowMiniTipPanel(null, Vector2.zero);
            }
        }
    }
}
