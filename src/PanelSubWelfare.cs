/*
 * Shows one tab of welfare rewards, either level rewards or online-time rewards, as a scrolling
 * list whose rows are rendered by the nested ItemWelfareRender. OnShow sets the tab from the panel
 * parameters and asks the server for welfare data. The static reply handlers recompute the voucher
 * counters in WelfareDataManger, pass the data to whichever of this panel and PanelOnlineReward is
 * open, and refresh the red-dot bubbles. On the online tab, UpdateView stores the seconds left
 * until the next reward, and Update counts them down on a digit clock. When the countdown reaches
 * zero, Update requests the data again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSubWelfare: BasePanel
{
    /// <summary>
    /// Pairs one config line with the state the server reports for it. UpdateView builds one of
    /// these per row and hands the array to the DataGrid.
    /// </summary>
    public class ItemWelfareInfo
    {
        public ConfigWelfareRewardLine m_config;
        public WelfareState            m_state;
    }

    /// <summary>
    /// The DataGrid clones this renderer from the template row and reuses it while scrolling. Awake
    /// caches the child objects once, and OnSetData refills them for each row it is given.
    /// </summary>
    public class ItemWelfareRender: ItemRender
    {
        private ItemWelfareInfo     m_data;
        private Text                m_txtRewardName;
        private GameObject          m_goUnComplete;
        private GameObject          m_goUnGained;
        private GameObject          m_goGained;
        private GameObject          m_goItem1;
        private Image               m_imgItem1;
        private Text                m_txtItem1Count;
        private GameObject          m_goItem2;
        private Image               m_imgItem2;
        private Text                m_txtItem2Count;
        private Image               m_qualityBg1;
        private Image               m_qualityBg2;
        /// <summary>
        /// The tip callbacks below read these configs when a tip is requested, not when it is
        /// built, so a tip always reflects the most recent OnSetData.
        /// </summary>
        private ConfigItemLine      m_itemCfg1;
        private ConfigItemLine      m_itemCfg2;
        private GridLayoutGroup     m_rewardGrid;

        public override void Awake()
        {
            Transform tran = transform;
            m_txtRewardName = tran.Find("Image/rewardname").GetComponent<Text>();
            m_goUnComplete = tran.Find("uncomplete").gameObject;
            m_goUnGained = tran.Find("ungained").gameObject;
            m_goGained = tran.Find("gained").gameObject;
            m_goItem1 = tran.Find("rewardlist/item1").gameObject;
            m_qualityBg1 = m_goItem1.GetComponent<Image>();
            m_imgItem1 = tran.Find("rewardlist/item1/icon").GetComponent<Image>();
            m_txtItem1Count = tran.Find("rewardlist/item1/Text").GetComponent<Text>();
            m_goItem2 = tran.Find("rewardlist/item2").gameObject;
            m_imgItem2 = tran.Find("rewardlist/item2/icon").GetComponent<Image>();
            m_qualityBg2 = m_goItem2.GetComponent<Image>();
            m_txtItem2Count = tran.Find("rewardlist/item2/Text").GetComponent<Text>();
            m_rewardGrid = tran.Find("rewardlist").GetComponent<GridLayoutGroup>();

            // Only the ungained marker is clickable. OnSetData shows it just for the Complete
            // state, so only claimable rows can send a claim.
            UGUIClickHandler bh = UGUIClickHandler.Get(m_goUnGained);
            bh.onClick = OnClickGain;

            // Returns null when no item config was resolved for this slot, so no tip data is
            // produced.
            MiniTipsManager.get(m_goItem1).miniTipsDataFunc = (GameObject go) =>
            {
                if (m_itemCfg1 == null)
                {
                    return null;
                }
                MiniTipsData data = new MiniTipsData();
                data.name = m_itemCfg1.DispName;
                data.dec = m_itemCfg1.Desc;
                return data;
            };
            MiniTipsManager.get(m_goItem2).miniTipsDataFunc = (GameObject go) =>
            {
                if (m_itemCfg2 == null)
                {
                    return null;
                }
                MiniTipsData data = new MiniTipsData();
                data.name = m_itemCfg2.DispName;
                data.dec = m_itemCfg2.Desc;
                return data;
            };
        }

        protected override void OnSetData(object data)
        {
            m_data = data as ItemWelfareInfo;
            if (m_data == null)
                return;

            ConfigWelfareRewardLine m_config = m_data.m_config;

            m_txtRewardName.text = m_config.CondDesc;
            // Looks up the reward through the line's Reward key. Only the first two entries of
            // ItemList are displayed; any further entries are ignored.
            ConfigReward config = ConfigManager.GetConfig<ConfigReward>();
            ConfigRewardLine reward = config.GetLine(m_config.Reward);
            ItemInfo[] itemArr = reward.ItemList;
            if (itemArr.Length > 0)
            {
                ExtendFuncHelper.TrySetActive(m_goItem1, true);
                ConfigItemLine itemLine = ItemDataManager.GetItem(itemArr[0].ID);
                m_itemCfg1 = itemLine;
                // The item's SubType is passed to SetSprite, or an empty string when the item
                // config is missing.
                ExtendFuncHelper.SetSprite(m_imgItem1, ResourceManager.LoadIcon(itemArr[0].ID), itemLine != null ? itemLine.SubType : "");
                m_imgItem1.SetNativeSize();
                m_txtItem1Count.text = "x" + itemArr[0].cnt;
                int rare = itemLine != null ? itemLine.RareType : 0;
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_goItem1, false);
            }
            if (itemArr.Length > 1)
            {
                ExtendFuncHelper.TrySetActive(m_goItem2, true);
                ConfigItemLine itemLine = ItemDataManager.GetItem(itemArr[1].ID);
                m_itemCfg2 = itemLine;
                ExtendFuncHelper.SetSprite(m_imgItem2, ResourceManager.LoadIcon(itemArr[1].ID), itemLine != null ? itemLine.SubType : "");
                m_imgItem2.SetNativeSize();
                m_txtItem2Count.text = "x" + itemArr[1].cnt;
                int rare = itemLine != null ? itemLine.RareType : 0;
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_goItem2, false);
            }
            // A single item gets a wide 170x80 cell and a 0.7 icon scale. Otherwise the cell is
            // 80x80 and the scale is reset. The reset is needed because renderers are reused, so a
            // row that earlier showed one item would keep the smaller icon.
            if (itemArr.Length == 1)
            {
                m_rewardGrid.cellSize = new Vector2(170, 80);
                m_imgItem1.rectTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            else
            {
                m_rewardGrid.cellSize = new Vector2(80, 80);
                m_imgItem1.rectTransform.localScale = Vector3.one;
            }

            // Exactly one of the three markers is shown: Complete shows the claim button, Gained
            // shows the gained marker, and any other value shows the uncomplete marker.
            if (m_data.m_state == WelfareState.Complete)
            {
                ExtendFuncHelper.TrySetActive(m_goGained, false);
                ExtendFuncHelper.TrySetActive(m_goUnGained, true);
                ExtendFuncHelper.TrySetActive(m_goUnComplete, false);
            }
            else if (m_data.m_state == WelfareState.Gained)
            {
                ExtendFuncHelper.TrySetActive(m_goGained, true);
                ExtendFuncHelper.TrySetActive(m_goUnGained, false);
                ExtendFuncHelper.TrySetActive(m_goUnComplete, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_goGained, false);
                ExtendFuncHelper.TrySetActive(m_goUnGained, false);
                ExtendFuncHelper.TrySetActive(m_goUnComplete, true);
            }
        }

        private void OnClickGain(GameObject target, PointerEventData eventData)
        {
            // Claims by the config line ID. The reply is handled by Toc_player_get_welfare_reward.
            NetClient.Send(new tos_player_get_welfare_reward() { id = m_data.m_config.ID });
        }
    }

    /// <summary>
    /// The values 0, 1 and 2 are cast directly from the integers in welfare_list.
    /// </summary>
    public enum WelfareState
    {
        Uncomplete,
        Complete,
        Gained
    }

    /// <summary>
    /// These values are the integers passed as the first panel parameter and are compared against
    /// ConfigWelfareRewardLine.Tag.
    /// </summary>
    public enum WelfareTag
    {
        Level = 1,
        Online = 2,
        Stage = 3,
        Athletics = 4,
    }

    #region
    /// <summary>
    /// Set in Init. The static network handlers use it to reach the panel, and they forward data
    /// only while the panel is open.
    /// </summary>
    private static PanelSubWelfare m_instance;
    /// <summary>
    /// One-shot gate for the zero-countdown refresh request, managed in Update.
    /// </summary>
    private bool m_send;
    private WelfareTag m_mode;
    /// <summary>
    /// Online seconds needed for the next reward. It is -1 while no qualifying line has been found.
    /// </summary>
    private int m_needtime;
    private GameObject m_army;
    private GameObject m_clock;
    private GameObject m_online;
    private Image m_minute1;
    private Image m_minute2;
    private Image m_second1;
    private Image m_second2;
    private Image m_hour1;
    private Image m_point;

    private int m_minute;
    private int m_second;
    private int m_hour;
    /// <summary>
    /// realtimeSinceStartup at the moment the last data arrived. It stays -1 until the first
    /// UpdateView, which keeps Update idle.
    /// </summary>
    private float m_starttime;
    /// <summary>
    /// Remaining seconds as of m_starttime. Update subtracts the elapsed time from it every frame.
    /// </summary>
    private int m_resttime;
    private Image m_midepoint;
    private bool m_isHour;

    public PanelSubWelfare()
    {
        SetPanelPrefabPath("UI/Activity/PanelSubWelfare");

        AddPreLoadRes("UI/Activity/PanelSubWelfare", EResType.UI);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
    }

    private DataGrid m_dataGrid;

    /// <summary>
    /// Resets the countdown fields. It also configures the grid with looping, reused renderers and
    /// with no click or auto-selection handling.
    /// </summary>
    public override void Init()
    {
        m_instance = this;
        m_isHour = false;
        m_starttime = -1;
        m_resttime = -1;

        m_minute = 0;
        m_second = 0;
        m_hour = 0;
        m_needtime = 0;

        m_army = m_tran.Find("frame/army").gameObject;
        m_online = m_tran.Find("frame/onlineImg").gameObject;
        m_clock = m_tran.transform.Find("frame/clock").gameObject;

        m_minute1 = m_tran.Find("frame/clock/minute1").GetComponent<Image>();
        m_minute2 = m_tran.Find("frame/clock/minute2").GetComponent<Image>();
        m_second1 = m_tran.Find("frame/clock/second1").GetComponent<Image>();
        m_second2 = m_tran.Find("frame/clock/second2").GetComponent<Image>();
        m_hour1 = m_tran.Find("frame/clock/hour").GetComponent<Image>();
        m_point = m_tran.Find("frame/clock/point2").GetComponent<Image>();
        m_midepoint = m_tran.Find("frame/clock/point").GetComponent<Image>();
        m_send = true;
        m_dataGrid = m_tran.Find("frame/itemlist/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("frame/itemlist/content/item").gameObject, typeof(ItemWelfareRender));
        m_dataGrid.autoSelectFirst = false;
        m_dataGrid.useClickEvent = false;
        m_dataGrid.useLoopItems = true;
    }

    /// <summary>
    /// Showing the hour digit and its separator shifts the minute digits right. For example,
    /// minute1 sits at x -27 with hours and at x -61 without.
    /// </summary>
    private void SetTimeUI()
    {
        if (m_isHour)
        {
            ExtendFuncHelper.TrySetActive(m_hour1.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_point.gameObject, true);
            m_minute1.transform.localPosition = new Vector3(-27.0f, -28.0f, 0);
            m_minute2.transform.localPosition = new Vector3(7.0f, -28.0f, 0);
            m_midepoint.transform.localPosition = new Vector3(24.0f, -28.0f, 0);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_hour1.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_point.gameObject, false);
            m_minute1.transform.localPosition = new Vector3(-61.0f, -28.0f, 0);
            m_minute2.transform.localPosition = new Vector3(-27.0f, -28.0f, 0);
            m_midepoint.transform.localPosition = new Vector3(7.0f, -28.0f, 0);
        }
    }

    /// <summary>
    /// Each digit image loads an Activity sprite named by that digit's value. The hour uses a
    /// single image named by the whole hour value. For example, 1h 02m 05s loads the sprites "1",
    /// "0", "2", "0" and "5".
    /// </summary>
    private void SetTime()
    {
        if (m_hour > 0)
        {
            m_isHour = true;
        }
        else
        { 
            m_isHour = false;
        }
        SetTimeUI();
        ExtendFuncHelper.SetSprite(m_hour1, ResourceManager.LoadSprite("Activity", m_hour.ToString()), "");
        ExtendFuncHelper.SetSprite(m_minute1, ResourceManager.LoadSprite("Activity", (m_minute / 10).ToString()), "");
        ExtendFuncHelper.SetSprite(m_minute2, ResourceManager.LoadSprite("Activity", (m_minute % 10).ToString()), "");
        ExtendFuncHelper.SetSprite(m_second1, ResourceManager.LoadSprite("Activity", (m_second / 10).ToString()), "");
        ExtendFuncHelper.SetSprite(m_second2, ResourceManager.LoadSprite("Activity", (m_second % 10).ToString()), "");
    }

    public override void InitEvent()
    {
    }

    /// <summary>
    /// FlushByTag runs before the request is sent, so m_mode is already set when the reply reaches
    /// UpdateView and filters the rows by tag. The first parameter is the tag integer and the
    /// second is the description string.
    /// </summary>
    public override void OnShow()
    {
        if (HasParams(1))
        {
            FlushByTag((int)m_params[0]);
            SetDesc((string)m_params[1]);
        }

        NetClient.Send(new tos_player_welfare_data());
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

    #region calculate war time
    public override void Update()
    {
        if (m_starttime < 0)
        {
            return;
        }

        // Convert.ToInt32 rounds the elapsed float to the nearest integer. For example, m_resttime
        // 90 with 30.4 s elapsed gives rest_time 60, which displays as 0h 1m 0s.
        int now_time = Convert.ToInt32(Time.realtimeSinceStartup - m_starttime);
        int rest_time = m_resttime - now_time;

        // The refresh request fires only on the frame where the rounded countdown is exactly zero,
        // and m_send keeps it to once per countdown; it is set back to true while time remains.
        if (rest_time > 0)
        {
            m_send = true;
        }
        if (rest_time == 0 && m_send)
        {
            m_send = false;
            // The request is sent one second later. Its reply reaches UpdateView, which resets
            // m_starttime and m_resttime and so restarts the countdown.
            TimerManager.SetTimeOut(1.0f, () =>
            {
                NetClient.Send(new tos_player_welfare_data());
            }, false);
        }

        // After zero is passed, the clock keeps showing its last drawn value until new data
        // arrives.
        if (rest_time < 0 )
        {
            return;
        }
        // Example: 3725 s gives hour 1, then 3725/60 = 62 minus 60 gives minute 2, and 3725 % 60
        // gives second 5.
        m_hour = rest_time / 3600;
        m_minute = rest_time / 60 - m_hour * 60;
        m_second = rest_time % 60;
        SetTime();
    }
    #endregion
    #endregion

    /// <summary>
    /// The Level tag shows the army image and hides the clock. Every other tag shows the clock and
    /// the online image.
    /// </summary>
    public void FlushByTag(int tag)
    {
        m_mode = (WelfareTag)tag;
        if (m_mode == WelfareTag.Level)
        {
            ExtendFuncHelper.TrySetActive(m_army, true);
            ExtendFuncHelper.TrySetActive(m_online, false);
            ExtendFuncHelper.TrySetActive(m_clock, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_army, false);
            ExtendFuncHelper.TrySetActive(m_clock, true);
            ExtendFuncHelper.TrySetActive(m_online, true);
        }
    }

    public void SetDesc(string strDesc)
    {
    }

    /// <summary>
    /// Builds the rows for the current m_mode and scrolls to the first Complete or Uncomplete row.
    /// On the online tab it also sets up the countdown.
    /// </summary>
    private void UpdateView(p_welfare_data_toc data)
    {
        m_starttime = Time.realtimeSinceStartup;

        int index = -1;
        int[] stateArray = data.welfare_list;

        List<ItemWelfareInfo> views = new List<ItemWelfareInfo>();
        ConfigWelfareReward config = ConfigManager.GetConfig<ConfigWelfareReward>();
        for (int i = 0; i < config.m_dataArr.Length; i++)
        {
            ConfigWelfareRewardLine line = config.m_dataArr[i];
            if (line.Tag != m_mode)
            {
                continue;
            }

            ItemWelfareInfo itemData = new ItemWelfareInfo();
            itemData.m_config = line;
            // The state is read at the config array position i, not at the row index. This
            // requires welfare_list to follow the order of config.m_dataArr.
            itemData.m_state = (WelfareState)stateArray[i];
            views.Add(itemData);
            if (index == -1 && (itemData.m_state == WelfareState.Complete || itemData.m_state == WelfareState.Uncomplete))
            {
                index = views.Count - 1;
            }
        }

        // When every row is Gained, the list scrolls to the last row. For example, four Gained
        // rows give index 3. Rows in the states Gained, Gained, Complete give index 2 from the
        // loop above. With no rows, the index stays -1.
        if (index == -1)
        {
            index = views.Count - 1;
        }
        m_dataGrid.Data = views.ToArray();

        m_dataGrid.ShowItemOnTop(index);

        // Position j of welfare_list is matched to config line ID j+1, and only lines with
        // RewardCond "online" are considered. Any Complete line sets m_needtime to 0, whatever its
        // position. Otherwise m_needtime becomes the CondParam of the first Uncomplete line. With
        // neither, it stays -1 and the clamp below yields 0.
        if (m_mode == WelfareTag.Online)
        {
            ConfigWelfareReward configWalfareReward = ConfigManager.GetConfig<ConfigWelfareReward>();
            m_needtime = -1;
            for (int j = 0; j < stateArray.Length; j++)
            {
                ConfigWelfareRewardLine line = configWalfareReward.GetLine(j + 1);
                if (line == null)
                {
                    continue;
                }
                if (line.RewardCond != "online")
                {
                    continue;
                }
                switch ((WelfareState)stateArray[j])
                {
                    case WelfareState.Uncomplete:
                        if (m_needtime >= 0)
                        {
                            continue;
                        }
                        m_needtime = line.CondParam;
                        break;
                    case WelfareState.Complete:
                        m_needtime = 0;
                        break;
                    default:
                        break;
                }
            }

            // Example: m_needtime 1800, total 5000 and last 4000 give onlineTime 1000 and restTime
            // 800, which displays as 0h 13m 20s. A negative result is clamped to 0.
            int onlineTime = data.total_online_time - data.last_online_time;
            int restTime = m_needtime - onlineTime;
            if (restTime <= 0)
            {
                restTime = 0;
            }
            m_resttime = restTime;
            m_hour = restTime / 3600;
            m_minute = restTime / 60 - m_hour * 60;
            m_second = restTime % 60;
            SetTime();
        }     
    }

    /// <summary>
    /// Runs whether or not the panel is open. Each bubble is turned on when any line of its tag is
    /// Complete. Config array position i is matched to welfare_list position i.
    /// </summary>
    private static void UpdateBubble(p_welfare_data_toc data)
    {
        int[] stateArray = data.welfare_list;
        bool isLevelComplete = false;
        bool isOnLineComplete = false;

        ConfigWelfareReward configWalfareReward = ConfigManager.GetConfig<ConfigWelfareReward>();
        for (int i = 0; i < configWalfareReward.m_dataArr.Length; i++)
        {
            ConfigWelfareRewardLine line = configWalfareReward.m_dataArr[i];

            if (stateArray[i] == (int)WelfareState.Complete)
            {
                if (line.Tag == WelfareTag.Level)
                {
                    isLevelComplete = true;
                }
                else if (line.Tag == WelfareTag.Online)
                {
                    isOnLineComplete = true;
                }
            }  
        }

        GameCore.BubbleManager.SetBubble("WelfareLevelReward", isLevelComplete);
        GameCore.BubbleManager.SetBubble("WelfareOnlineReward", isOnLineComplete);
    }

    /// <summary>
    /// The voucher counters and open views are updated before the bubbles are set.
    /// </summary>
    private static void Toc_player_welfare_data(toc_player_welfare_data proto)
    {
        OnUpdateWelfareData(proto.data);
        UpdateBubble(proto.data);
    }

    #region static
    /// <summary>
    /// Refreshes the data first. The reward popup for proto.id is shown only while this panel or
    /// PanelOnlineReward is open. If the welfare line or the reward line is missing, the method
    /// returns early and skips UpdateBubble.
    /// </summary>
    private static void Toc_player_get_welfare_reward(toc_player_get_welfare_reward proto)
    {
        PanelOnlineReward onlineFull = UIManager.GetPanel<PanelOnlineReward>();
        OnUpdateWelfareData(proto.data);
        if ((m_instance != null && m_instance.IsOpen()) || (onlineFull != null && onlineFull.IsOpen()))
        {
            ConfigWelfareRewardLine line = ConfigManager.GetConfig<ConfigWelfareReward>().GetLine(proto.id);
            if (line == null)
            {
                return;
            }

            ConfigRewardLine rewardLine = ConfigManager.GetConfig<ConfigReward>().GetLine(line.Reward);
            if (rewardLine == null)
            {
                return;
            }

            ItemInfo[] itemArr = rewardLine.ItemList;
            PanelRewardItemTipsWithEffect.DoShow(itemArr, true, LayerType.POP);           
        }

        UpdateBubble(proto.data);
    }

    /// <summary>
    /// Resets both static counters, then sums the counts of item ID 5052 across the online reward
    /// lines. onlineVoucher counts every such line, and onlineVoucherGet counts only Gained ones.
    /// For example, two lines each giving 10, with one Gained, produce 20 and 10.
    /// </summary>
    private static void OnUpdateWelfareData(p_welfare_data_toc data)
    {
        ConfigWelfareReward configWalfareReward = ConfigManager.GetConfig<ConfigWelfareReward>();
        WelfareDataManger.onlineVoucher = 0;
        WelfareDataManger.onlineVoucherGet = 0;
        // Position i is matched to config line ID i+1. UpdateView's row loop instead uses the
        // config array position.
        for (int i = 0; i < data.welfare_list.Length; i++)
        {
            ConfigWelfareRewardLine line = configWalfareReward.GetLine(i + 1);
            if (line == null)
            {
                continue;
            }
            if (line.RewardCond != "online")
            {
                continue;
            }
            ConfigRewardLine rewardline = ConfigManager.GetConfig<ConfigReward>().GetLine(line.Reward);
            if (rewardline != null)
            {
                for (int j = 0; j < rewardline.ItemList.Length; j++)
                {
                    if (rewardline.ItemList[j].ID == 5052)
                    {
                        WelfareDataManger.onlineVoucher += rewardline.ItemList[j].cnt;
                        switch ((WelfareState)data.welfare_list[i])
                        {
                            case WelfareState.Uncomplete:
                                break;
                            case WelfareState.Complete:
                                break;
                            case WelfareState.Gained:
                                WelfareDataManger.onlineVoucherGet += rewardline.ItemList[j].cnt;
                                break;
                        }
                    }
                }
                    
            }
        }
        // The fresh data is passed only to the panels that are currently open.
        PanelOnlineReward onlinePanel = UIManager.GetPanel<PanelOnlineReward>();
        if (onlinePanel != null && onlinePanel.IsOpen())
        {
            onlinePanel.UpdateView(data);
        }
        if (m_instance != null && m_instance.IsOpen())
        {
            m_instance.UpdateView(data);
        }
    }
    #endregion
}
