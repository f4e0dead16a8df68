/*
 * Shows one activity theme as a time line, an advert picture and a DataGrid of that theme's event
 * entries. OnShow reads the theme id from m_params[0] and picks the time text. It then filters the
 * theme's event list by each entry's visibility rules and scrolls the grid to the first visible
 * entry with status 1. When the time text is a countdown to a timestamp, Update ticks it once a
 * second. The nested ActivityFrameItem draws one row from its ConfigEventListLine and the event's
 * server data, and it redraws on the ACTIVITYFRAME_UPDATE_EVENT event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class PanelActivityFrameList : BasePanel
{
    //处于中间的text
    private Text m_txtTime;
    //顶部广告pic
    protected Image m_advertPic;

    private GameObject m_gridContent;

    private GameObject m_gridItem;

    private DataGrid m_dataGrid;

    //剩余时间 秒
    private int m_restTime;
    //计时
    private float m_timeClick;

    private int m_itemHeight;

    private Scrollbar m_sBar;

    /// <summary>
    /// Lets OnShow call Init itself without building the grid twice.
    /// </summary>
    bool isInit = false;


    public PanelActivityFrameList()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameList");

        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameList", EResType.UI);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);

        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
    }

    public override void Init()
    {
        if (isInit)
            return;
        isInit = true;

        //text time
        m_txtTime = m_tran.Find("time_txt").GetComponent<Text>();
        //顶部广告pic
        m_advertPic = m_tran.Find("TopAdvert/AdvertPic").GetComponent<Image>();
       
        // 列表
        m_gridContent = m_tran.Find("ScrollDataGrid/content").gameObject;
        m_sBar = m_tran.Find("VBScrollBar").GetComponent<Scrollbar>();
        m_gridItem = m_gridContent.transform.FindChild("ActivityFrameItem").gameObject;
        // The grid clones m_gridItem for each row and fills it through ActivityFrameItem.
        m_dataGrid = m_gridContent.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_gridItem, typeof(ActivityFrameItem));
        //预渲染计算 item 高度, 加入spacing 会影响
        GridLayoutGroup glg = m_gridContent.GetComponent<GridLayoutGroup>();
        // Row pitch is cell height plus vertical spacing; for example, a 120-high cell with 10
        // spacing gives 130.
        m_itemHeight = (int)(glg.cellSize.y + glg.spacing.y);
    }

	public override void InitEvent()
	{
       
    }

    public override void OnShow()
    {
        if (!isInit)
            Init();

        // Seconds left on the countdown, with -1 meaning none. It is cleared on every show, so an
        // earlier countdown stops unless the timestamp branch below sets it again.
        m_restTime = -1;
        // Without a theme id the panel keeps whatever it showed before.
        if (m_params != null && m_params.Length != 0)
        {
            //此处的id对应 活动id
            ConfigEventThemeLine cfg = ConfigManager.GetConfig<ConfigEventTheme>().GetLine((int)m_params[0]);
            //newPlayerEvent
            string newTimeStr = ActivityFrameDataManager.GetNewPlayerTimeDes((int)m_params[0]);
            // Time text priority is the fixed EndTimeDec, then the new-player description, then a
            // live countdown to EndTime, and otherwise empty text with a log line.
            if (!string.IsNullOrEmpty(cfg.EndTimeDec))
            {
                m_txtTime.text = cfg.EndTimeDec;
            }
            else if (!string.IsNullOrEmpty(newTimeStr))
            {
                m_txtTime.text = newTimeStr;
            }
            else if (cfg.EndTime != "" && cfg.EndTime != null)
            {
                // EndTime is parsed as an unsigned timestamp, and the remaining span is truncated
                // to whole seconds; for example, 3725.9 s gives 3725.
                m_restTime = (int)(TimeUtil.GetRemainTime(uint.Parse(cfg.EndTime))).TotalSeconds;
                m_txtTime.text = "Event Countdown: " + TimeUtil.FormatTime(m_restTime,4, true) + "End";
            }
            else
            {
                m_txtTime.text = "";
                Logger.Log("未配置eventthem EndTimeDec和EndTime themid={0}", cfg.ThemeId);
            }

            ExtendFuncHelper.SetSprite(m_advertPic, ResourceManager.LoadSprite("ActivityFrame", cfg.AdvertPic));

            List<ConfigEventListLine> itemList = new List<ConfigEventListLine>();
            // Scroll target as an index into itemList; it stays -1 until a visible entry with
            // status 1 is found.
            int co = -1;
            int nowTime = TimeUtil.GetNowTimeStamp();
            if (cfg.EventList != null)
            {
                for (int i = 0, imax = cfg.EventList.Length; i < imax; ++i)
                {
                    ConfigEventListLine elcfg = ConfigManager.GetConfig<ConfigEventList>().GetLine(cfg.EventList[i]);
                    if (elcfg != null)
                    {
                        bool visible = false;
                        bool isTimeOpen = false;
                        bool isEventOpen = false;
                        // Entries whose Precondition names one of the three relative-time rules
                        // are judged per player by ActivityFrameDataManager; all others use the
                        // absolute VisibleStart..VisibleEnd window, inclusive at both ends.
                        if (elcfg.Precondition.IndexOf("player_create_time_within_sometime") != -1 || elcfg.Precondition.IndexOf("event_start_first_login_within_sometime") != -1 ||
                            elcfg.Precondition.IndexOf("event_start_after_sometime") != -1)
                        {
                            isTimeOpen = ActivityFrameDataManager.IsPlayerEventVisibleByPrecondition(elcfg.Id);
                        }
                        else if (nowTime >= uint.Parse(elcfg.VisibleStart) && nowTime <= uint.Parse(elcfg.VisibleEnd))
                        {
                            isTimeOpen = true;
                        }
                        isEventOpen = ActivityFrameDataManager.isEventOpen(elcfg.Id);
                        // VisibleType 1 needs only the time window, 2 only the open event, 3 both
                        // and 4 either one; any other value shows the entry whenever server data
                        // exists for it.
                        if (elcfg.VisibleType == 1)
                        {
                            visible = isTimeOpen;
                        }
                        else if (elcfg.VisibleType == 2)
                        {
                            visible = isEventOpen;
                        }
                        else if (elcfg.VisibleType == 3)
                        {
                            if (isTimeOpen == false)
                            {
                                visible = false;
                            }
                            else
                            {
                                visible = isEventOpen;
                            }
                        }
                        else if (elcfg.VisibleType == 4)
                        {
                            if (isTimeOpen == true)
                            {
                                visible = true;
                            }
                            else
                            {
                                visible = isEventOpen;
                            }
                        }
                        else
                        {
                            visible = ActivityFrameDataManager.getEventData(elcfg.Id) == null ? false : true;
                        }

                        if (visible)
                            itemList.Add(elcfg);
                        // co is an index into itemList, so only shown entries are counted.
                        if (visible && co == -1 && ActivityFrameDataManager.checkEventSatus(elcfg.Id) == 1)
                            co = itemList.Count - 1;
                    }
                }
                // The grid is refilled only when the theme has an EventList; otherwise it keeps
                // its previous rows.
                m_dataGrid.Data = itemList.ToArray();
                // With no status-1 entry, the list starts at its first row.
                if (co == -1)
                    co = 0;
                // Example: with visible entries A (status 0), B (status 1) and C (status 1), co is
                // 1, so B is scrolled to the top.
                m_dataGrid.ShowItemOnTop(co);
            }

            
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

    public override void Update()
    {
        if (m_restTime > 0)
        {
            // Frame time accumulates until a full second has passed.
            m_timeClick += Time.deltaTime;
            if (m_timeClick >= 1f)
            {
                // The accumulator resets to 0 instead of subtracting one second, so any time past
                // 1 s is dropped on each tick; for example, 65 then shows as 64.
                m_timeClick = 0f;
                m_restTime--;
                m_txtTime.text = "Event Countdown: " + TimeUtil.FormatTime(m_restTime, 4, true) + "End";
            }
        }
    }

    /// <summary>
    /// Row renderer for one ConfigEventListLine. OnSetData does all the drawing, and the tooltip
    /// callbacks read the cached item configs only when shown, so they follow the latest data.
    /// </summary>
    public class ActivityFrameItem : ItemRender
    {
        private Text m_txtCondition;
        private Text m_txtProcess;
        private GameObject m_goItem;
        private GameObject m_goEquip;
        private GameObject m_rewardIcon;
        private GameObject m_btnGet;
        private GameObject m_btnGo;
        private GameObject m_btnGetted;

        private ConfigEventListLine m_dataCfg;
        private p_player_event m_serverData;

        /// <summary>
        /// Local position of item1 when two items sit side by side, and below it the position when
        /// item1 is shown alone.
        /// </summary>
        private Vector3 twoPos = new Vector3(-75, 0, 0);
        private Vector3 onePos = new Vector3(-18, 0, 0);

        /// <summary>
        /// Configs for the first and second reward items, read by the tooltip callbacks.
        /// </summary>
        private ConfigItemLine m_itemCfg1 = null, m_itemCfg2 = null;

        public override void Awake()
        {
            m_txtCondition = transform.Find("condition").GetComponent<Text>();
            m_txtProcess = transform.Find("process").GetComponent<Text>();
            m_goItem = transform.Find("item_list").gameObject;
            m_goEquip = transform.Find("equip_list").gameObject;
            m_btnGet = transform.Find("btn_get").gameObject;
            m_btnGo = transform.Find("btn_go").gameObject;
            m_btnGetted = transform.Find("btn_getted").gameObject;
            m_rewardIcon = transform.Find("RewardIcon").gameObject;

            

            //event
            UGUIClickHandler.Get(m_btnGet).onClick = onClickBtnGetHandler;
            UGUIClickHandler.Get(m_btnGo).onClick = onClickBtnGoHandler;

            // Registered per row here and removed in OnDestroy, so every live row redraws on the
            // event.
            GameDispatcher.AddEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
            //装备tip回调
            MiniTipsManager.get(m_goEquip.gameObject).miniTipsDataFunc = (GameObject go) =>
            {
                // The equipment tooltip reads the first item config, because the equipment branch
                // stores its item there.
                if (m_itemCfg1 == null)
                    return null;
                return new MiniTipsData
                {
                    name = m_itemCfg1.DispName,
                    dec = m_itemCfg1.Desc,
                };
            };
            //道具1 tip回调
            MiniTipsManager.get(m_goItem.transform.FindChild("item1").gameObject).miniTipsDataFunc = (GameObject go) =>
            {
                if (m_itemCfg1 == null)
                    return null;
                return new MiniTipsData
                {
                    name = m_itemCfg1.DispName,
                    dec = m_itemCfg1.Desc,
                };
            };
            //道具2 tip回调
            MiniTipsManager.get(m_goItem.transform.FindChild("item2").gameObject).miniTipsDataFunc = (GameObject go) =>
            {
                if (m_itemCfg2 == null)
                    return null;
                return new MiniTipsData
                {
                    name = m_itemCfg2.DispName,
                    dec = m_itemCfg2.Desc,
                };
            };
        }

        /// <summary>
        /// Redraws from the stored config; before the first OnSetData that config is null, and
        /// OnSetData returns at once.
        /// </summary>
        private void UpdateEvent()
        {
            OnSetData(m_dataCfg);
        }
        //领取按钮监听函数 
        private void onClickBtnGetHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // This only sends the claim; the row is redrawn only by UpdateEvent or a new
            // OnSetData.
            ProtoHandler.SendProto(new tos_player_take_event_reward() { event_id = m_dataCfg.Id });
        }
        //  去完成按钮监听函数 
        private void onClickBtnGoHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Opens the page named in GoPage, then hides PanelEvent if one exists.
            if (m_dataCfg == null || m_dataCfg.GoPage == null || m_dataCfg.GoPage == "")
                return;
            UIManager.GotoPanel(m_dataCfg.GoPage);
            var panel = UIManager.GetPanel<PanelEvent>();
            if (panel != null)
            {
                panel.HidePanel();
            }
        }

        protected void OnDestroy()
        {
            GameDispatcher.RemoveEventListener("ACTIVITYFRAME_UPDATE_EVENT", UpdateEvent);
        }


        protected override void OnSetData(object data)
        {
            if (data == null)
                return;
            m_dataCfg = data as ConfigEventListLine;
            m_txtCondition.text = m_dataCfg.ConditionDec;
            int nowTime = TimeUtil.GetNowTimeStamp();
            p_player_event serverdata = ActivityFrameDataManager.getEventData(m_dataCfg.Id);
            // All three buttons start hidden so only the status switch can show one; a status
            // other than 0, 1 or -1 leaves none visible.
            ExtendFuncHelper.TrySetActive(m_btnGet, false);
            ExtendFuncHelper.TrySetActive(m_btnGo, false);
            ExtendFuncHelper.TrySetActive(m_btnGetted, false);
            // Default text, kept when no server data exists for the event.
            m_txtProcess.text = "The event hasn't started yet";
            if (serverdata != null)
            {
                //状态
                int co = ActivityFrameDataManager.getEventSatus(serverdata);
                //进度
                if (nowTime < uint.Parse(m_dataCfg.TimeStart))
                {
                    // Before TimeStart, parsed as an unsigned timestamp, the not-started text
                    // stays even with server data.
                    m_txtProcess.text = "The event hasn't started yet";
                }
                else
                {
                    if (m_dataCfg.ProcessDec.IndexOf('%') != -1)
                    {
                        // Exactly two '%' signs split into three parts, and progress and total
                        // fill the gaps; for example, "Won %/% matches" with 3 and 10 gives "Won
                        // 3/10 matches". Any other count keeps the not-started text.
                        string[] strArr = m_dataCfg.ProcessDec.Split('%');
                        if (strArr.Length == 3)
                        {                  
                            m_txtProcess.text = strArr[0] + serverdata.progress + strArr[1] + serverdata.total + strArr[2];
                        }
    
                    }
                    else
                    {
                        m_txtProcess.text = m_dataCfg.ProcessDec;
                    }
                }

                // Status 0 shows Go only when a target page is set, 1 shows Get, and -1 shows the
                // done button and replaces the progress text with Finished.
                switch (co)
                {
                    case 0:
                        if (m_dataCfg.GoPage != null && m_dataCfg.GoPage != "")
                        {
                            ExtendFuncHelper.TrySetActive(m_btnGo, true);
                        }
                        break;
                    case 1:
                        ExtendFuncHelper.TrySetActive(m_btnGet, true);
                        break;
                    case -1:
                        ExtendFuncHelper.TrySetActive(m_btnGetted, true);
                        m_txtProcess.text = "Finished";
                        break;
                }
            }
            else 
            {
                Logger.Log("未收到服务器数据 eventid={0}", m_dataCfg.Id);
            }
            ExtendFuncHelper.TrySetActive(m_rewardIcon, false);
            // A configured RewardIcon takes over the whole reward area and hides both the
            // equipment and item views.
            if (m_dataCfg.RewardIcon != null && m_dataCfg.RewardIcon != "")
            {
                ExtendFuncHelper.TrySetActive(m_rewardIcon, true);
                //设置icon名称
                m_rewardIcon.transform.Find("name").GetComponent<Text>().text = m_dataCfg.RewardName;
                //设置icon
                ExtendFuncHelper.SetSprite(m_rewardIcon.GetComponent<Image>(), ResourceManager.LoadSprite("Activity", m_dataCfg.RewardIcon));
                // Native size is applied after the sprite is set, so the icon takes the new
                // sprite's size.
                m_rewardIcon.GetComponent<Image>().SetNativeSize();
                ExtendFuncHelper.TrySetActive(m_goEquip, false);
                ExtendFuncHelper.TrySetActive(m_goItem, false);
            }
            else
            {
                // Without an icon, the reward is drawn from the reward config's ItemList.
                ConfigRewardLine rewardCfg = ConfigManager.GetConfig<ConfigReward>().GetLine(m_dataCfg.Reward);
                //预置 "名称" 节点
                m_goItem.transform.FindChild("name").GetComponent<Text>().text = "";
                if (rewardCfg != null&&rewardCfg.ItemList!=null&&rewardCfg.ItemList.Length!=0 )
                {
                    //道具1 配置
                    var cfg1 = ItemDataManager.GetItem(rewardCfg.ItemList[0].ID);
                    m_itemCfg1 = cfg1;
                    // Equipment is drawn in the equipment view with one icon; other types use
                    // the item view with up to two items.
                    if (cfg1.Type == "EQUIP")
                    {
                        //装备
                        ExtendFuncHelper.TrySetActive(m_goEquip, true);
                        ExtendFuncHelper.TrySetActive(m_goItem, false);

                        //装备icon
                        var equipIcon = m_goEquip.transform.FindChild("img_equip").GetComponent<Image>();
                        equipIcon.SetNativeSize();
                        ExtendFuncHelper.SetSprite(equipIcon, ResourceManager.LoadIcon(rewardCfg.ItemList[0].ID), cfg1.SubType);
                        // The equipment icon is then shrunk to 80 percent.
                        equipIcon.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
                        //装备名称
                        m_goEquip.transform.FindChild("name").GetComponent<Text>().text = m_dataCfg.RewardName;
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_goEquip, false);
                        ExtendFuncHelper.TrySetActive(m_goItem, true);

                        //道具节点名称
                        m_goItem.transform.FindChild("name").GetComponent<Text>().text = m_dataCfg.RewardName;

                        //一个或两个
                        int itemLength = rewardCfg.ItemList.Length;
                        // Only the first two rewards are shown; for example, a list of three draws
                        // item1 and item2 and drops the third.
                        if (itemLength > 2)
                            itemLength = 2;

                        for (int i = 0; i < itemLength; i++)
                        {
                            // Text node path for this cell; for example, i = 0 gives
                            // item1/discription.
                            string gName = string.Format("item{0}/discription", (i + 1).ToString());
                            var cfg = ItemDataManager.GetItem(rewardCfg.ItemList[i].ID);
                            if (i == 0)
                                m_itemCfg1 = cfg;
                            else
                                m_itemCfg2 = cfg;

                            //预渲染道具图标 赋值
                            var cellTran = m_goItem.transform.Find(string.Format("item{0}", (i + 1).ToString()));
                            var cell = cellTran.GetComponent<ItemBagCellActivity>();
                            // The cell component is added the first time and reused on later
                            // redraws of the row.
                            if (cell == null)
                                cell = cellTran.gameObject.AddComponent<ItemBagCellActivity>();
                            cell.SetItemVo(cfg);
                            cell.SetNum(rewardCfg.ItemList[i].cnt);
                            //预置描述
                            m_goItem.transform.FindChild(gName).GetComponent<Text>().text = cfg.Desc;
                        }

                        // Two items show the add sign and item2 and move item1 to twoPos; a single
                        // item hides both and places item1 at onePos.
                        if (itemLength >= 2)
                        {
                            ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("add").gameObject, true);
                            ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item2").gameObject, true);
                            ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item1").gameObject, true);
                            //设置位置

                            m_goItem.transform.FindChild("item1").gameObject.GetComponent<RectTransform>().localPosition = twoPos;

                        }
                        else
                        {
                            ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("add").gameObject, false);
                            ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item2").gameObject, false);
                            ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item1").gameObject, true);
                            //设置位置
                            m_goItem.transform.FindChild("item1").gameObject.GetComponent<RectTransform>().localPosition = onePos;
                        }

                    }
                }  //道具隐藏
                else
                {
                    // A missing reward config or an empty ItemList hides every reward view.
                    ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("add").gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item2").gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item1").gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_goEquip, false);
                }
            }

        }

    }

}
