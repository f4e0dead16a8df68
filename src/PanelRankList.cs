/*
 * Shows paged ranking boards with the player's own position on each. Each board is identified by
 * its index in m_lstRankName, and all page and cache tables are keyed by that index. Pages are
 * cached in static tables with a 60-second lifetime that Update counts down. RequestData either
 * shows a fresh cached page or asks the server for it. Toc_player_rank_list stores the reply, sets
 * the page count and current page, and calls ShowRankList, which redraws through UpdateView only
 * when the panel is open. Personal ranks are fetched when none are held, and they are cleared on
 * hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PanelRankList : BasePanel
{
    #region 属性
    /// <summary>
    /// Rows per page; used to work out the page count and each row's overall position.
    /// </summary>
    const int NUM_OF_PAGE = 30;
    /// <summary>
    /// Seconds a received page counts as fresh.
    /// </summary>
    const float UPDATE_TIME = 60f;

    /// <summary>
    /// Bit flags tested against a config entry's Special field to pick the boards for low-level and
    /// other players.
    /// </summary>
    const int NEW_RANKLIST = 1;
    const int NORMAL_RANKLIST = 1 << 1;

    /// <summary>
    /// <type, page, data >
    /// </summary>
    private static Dictionary<int, Dictionary<int, ItemList>> m_dicRankData =
        new Dictionary<int, Dictionary<int, ItemList>>();

    /// <summary>
    /// 当前的排行榜
    /// </summary>
    public static int m_curRankType = 0;

    /// <summary>
    /// One cached page: its rows and the seconds left before it counts as stale.
    /// </summary>
    class ItemList
    {
        public List<ItemRankData> m_lstItem;
        public float m_fTime;
    }

   
    /// <summary>
    /// 排行榜类型
    /// </summary>
    List<ConfigRanklistLine> m_lstRankListLine;

    /// <summary>
    /// 右边的排行榜行 数据
    /// </summary>
    List<ItemRankData> m_lstViewData;

    /// <summary>
    /// Board names, built only while the list is empty, so the level filter is applied at the first
    /// Init.
    /// </summary>
    static List<string> m_lstRankName = new List<string>();

    DataGrid m_dataGrid;
    Text m_txtPage;
    Text m_txtMyScore;
    Text m_txtMyQueue;
    Text m_txtValueName;
    /// <summary>
    /// Current page per board, starting at 1; its partner holds the page count, which stays 0 until
    /// a reply arrives.
    /// </summary>
    static int[] m_curPageArr;
    static int[] m_maxPageArr;
    /// <summary>
    /// Collects frame time so the page timers drop in whole seconds.
    /// </summary>
    float m_timeSpace;

    /// <summary>
    /// The player's own entry per board index, filled by Toc_player_my_ranks.
    /// </summary>
    static Dictionary<int, ItemRankData> m_dicMyRankData = new Dictionary<int, ItemRankData>();
    
    #endregion

    #region 系统函数

    public PanelRankList()
    {
        SetPanelPrefabPath("UI/Main/PanelRankList");

        AddPreLoadRes("UI/Main/PanelRankList", EResType.UI);
    }

    /// <summary>
    /// The index is a board index; the list is rebuilt in OnShow.
    /// </summary>
    public ConfigRanklistLine GetRanklistLine(int eType)
    {
        return m_lstRankListLine[eType];
    }

    public override void Init()
    {
        m_lstViewData = new List<ItemRankData>();
        m_lstRankListLine = new List<ConfigRanklistLine>();

        // Each grid row is drawn by ItemRenderRank from the "item" template.
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item"), typeof(ItemRenderRank));

        m_txtPage = m_tran.Find("page").GetComponent<Text>();
        m_txtMyScore = m_tran.Find("txtMyScore").GetComponent<Text>();
        m_txtMyQueue = m_tran.Find("txtMyRank").GetComponent<Text>();
        m_txtValueName = m_tran.Find("Title/value").GetComponent<Text>();

        m_tabbar = m_tran.Find("tabbar").gameObject.AddComponent<Tabbar>();
        RoleData role = PlayerSystem.roleData;
        // Level 10 or below selects the NEW_RANKLIST flag, otherwise NORMAL_RANKLIST.
        int eType = role.level <= 10 ? NEW_RANKLIST : NORMAL_RANKLIST;

        //排行榜类型
        if (m_lstRankName.Count == 0)
        {
            ConfigRanklist f = ConfigManager.GetConfig<ConfigRanklist>();
            for (int i = 0; i < f.m_dataArr.Length; i++)
            {
                // Keeps entries whose Special has the chosen bit set and skips the current-team
                // board.
                if ((f.m_dataArr[i].Special & eType) != 0
                    && f.m_dataArr[i].Special != (int)RankSpecial.RankSpecial_CurTeam)
                {
                    m_lstRankName.Add(f.m_dataArr[i].Name);
                }
            }

           
            
            m_maxPageArr = new int[m_lstRankName.Count];
            m_curPageArr = new int[m_lstRankName.Count];
            for (int i = 0; i < m_curPageArr.Length; i++)
            {
                m_curPageArr[i] = 1;
            }
        }
    }

    Tabbar m_tabbar;
    PopMenu m_popTabs;
    public override void Update()
    {
        m_timeSpace += Time.deltaTime;
        if (m_timeSpace > 1)
        {
            // Subtracting 1 keeps the rest of the time; 1.02 seconds leaves 0.02.
            m_timeSpace--;
            // update the map
            foreach (var kv in m_dicRankData)
            {
                Dictionary<int, ItemList> dicData = kv.Value;

                foreach (var kv2 in dicData)
                {
                    ItemList itemList = kv2.Value;
                    // Timers can go below zero; HasRankData then treats the page as missing.
                    itemList.m_fTime -= 1;
                }
            }
        }
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnMore")).SetClick((target, data)=>
            {
                m_popTabs.Show(new Vector2(286f, 277f));
            });

        UGUIClickHandler.Get(m_tran.Find("btnBack")).SetClick((target, data) =>
        {
            UIManager.ShowPanel<PanelMain2>();
        });

        UGUIClickHandler.Get(m_tran.Find("page/btnPrev").gameObject).SetClick(OnPrevPageClick);
        UGUIClickHandler.Get(m_tran.Find("page/btnNext").gameObject).SetClick(OnNextPageClick);

        m_tabbar.onTabChange += OnTabbarChange;
    }

    private void OnTabbarChange(string s)
    {
        // Tab names that match no board are ignored.
        for (int i = 0; i < m_lstRankName.Count; ++i)
        {
            if (s == m_lstRankName[i])
            {
                m_curRankType = i;

                RequestData(i, 1);
                break;
            }
        }
    }

    public override void OnShow()
    {
        // Showing the panel always opens board 0 at page 1.
        RequestData(0, 1);
        m_curRankType = 0;

        RoleData role = PlayerSystem.roleData;
        int eType = role.level <= 10 ? NEW_RANKLIST : NORMAL_RANKLIST;

        m_lstRankListLine.Clear();
        List<PopMenuItem> items = new List<PopMenuItem>();

        //排行榜类型
        ConfigRanklist cfgRank = ConfigManager.GetConfig<ConfigRanklist>();
        for (int i = 0; i < cfgRank.m_dataArr.Length; i++)
        {
            // Walks the config in the same order and with the same names as m_lstRankName, so with
            // distinct names line i describes board i.
            if (m_lstRankName.Contains(cfgRank.m_dataArr[i].Name))
            {
                m_lstRankListLine.Add(cfgRank.m_dataArr[i]);

                int index = m_lstRankListLine.Count;
                string name = cfgRank.m_dataArr[i].Name;
                string label = cfgRank.m_dataArr[i].DispName;

                // The first three boards use the fixed toggles tab1 to tab3 when they exist; the
                // rest go into the pop-up menu.
                if (index <= 3 && m_tran.Find("tabbar/tab" + index) != null)
                {
                    m_tabbar.AddTab(name, m_tran.Find("tabbar/tab" + index).GetComponent<Toggle>(), label);
                }
                else
                {
                    items.Add(new PopMenuItem() { Name = name, Label = label });
                }               
            }
        }

        // The pop-up menu and its tabs are created only once per panel, so items built on later
        // shows are not used.
        if (m_popTabs == null)
        {
            m_popTabs = PopMenu.CreateTabs(m_tran.Find("tabbar").GetComponent<ToggleGroup>(), items);
            m_popTabs.SetBgOpposite();


            for (int i = 0; i < m_popTabs.Toggles.Count; i++)
            {
                Toggle toggle = m_popTabs.Toggles[i];
                m_tabbar.AddTab(toggle.name, toggle, this);
            }
        }
        m_tabbar.ShowTab(0);

        UpdateView();
    }

    public override void OnHide()
    {

        // Clearing this makes the next RequestData ask for personal ranks again.
        m_dicMyRankData.Clear();
    }

    public override void OnBack()
    {
    }
    public override void OnDestroy()
    {
        // Drops every cached page of every board.
        m_dicRankData.Clear();
    }
    #endregion

    #region  数据
    /// <summary>
    /// 更新显示
    /// </summary>
    private void UpdateView()
    {
       //玩家申请获取的当前页数据及个人数据
        int iPage = m_curPageArr[m_curRankType];
        // A missing or expired page shows an empty grid.
        if (HasRankData(m_curRankType, iPage) == false)
        {
            m_lstViewData = new List<ItemRankData>();
        }
        else
        {
            if (!m_dicRankData.ContainsKey(m_curRankType))
            {
                return;
            }
            Dictionary<int, ItemList> dicData = m_dicRankData[m_curRankType];
            List<ItemRankData> lstRankData = dicData[iPage].m_lstItem;
            m_lstViewData = lstRankData;
        }

        //名次类型
        ConfigRanklistLine cfg = GetRanklistLine(m_curRankType);
        m_txtValueName.text = cfg.DataName;

        //个人数据
        ItemRankData data;
        if (m_dicMyRankData.ContainsKey(m_curRankType))
        {
            data = m_dicMyRankData[m_curRankType];
        }
        else
        {
            data = new ItemRankData();
        }

        // A queue of 0 is the default for a board with no personal entry.
        if (data.queue == 0)
        {
            m_txtMyQueue.text = "None";
        }
        else
        {
            m_txtMyQueue.text = "No." + data.queue + "Rank";
        }
        // The "ace" board shows the ext field after the value.
        if (cfg.Name == "ace")
        {
            m_txtMyScore.text = "My " + m_txtValueName.text + ": " + data.val + "/" + data.ext;
        }
        else
        {
            m_txtMyScore.text = "My " + m_txtValueName.text + ": " + data.val;
        }

        //页码显示
        string sPage = GetCurPage(m_curRankType) + "/" + GetPageMax(m_curRankType);
        m_dataGrid.Data = m_lstViewData.ToArray();
        m_txtPage.text = sPage;
    }
    #endregion

    #region 控制函数
    private void OnPrevPageClick(GameObject target, PointerEventData eventData)
    {
        int curPage = GetCurPage(m_curRankType);
        // Page 1 is the lower limit.
        if (curPage <= 1)
        {
            return ;
        }
        curPage--;

        RequestData(m_curRankType, curPage);
    }

    private void OnNextPageClick(GameObject target, PointerEventData eventData)
    {
        int curPage = GetCurPage(m_curRankType);
        int nPageMax = GetPageMax(m_curRankType);

        // Until a reply has set the page count it is 0, so this blocks moving forward.
        if (curPage >= nPageMax)
        {
            return;
        }

        curPage++;

        RequestData(m_curRankType, curPage);
    }

    private void RequestData(int eType, int iPage)
    {
        //如果没有个人数据
        if (m_dicMyRankData.Count == 0)
        {
            //请求个人数据
            tos_player_my_ranks proto = new tos_player_my_ranks();
            NetLayer.Send(proto);
        }

        //如果有数据， 直接显示
        if (HasRankData(eType, iPage))
        {
            // The current page moves right away only for cached pages; otherwise it moves when the
            // reply arrives.
            SetCurPage(eType, iPage);
            ShowRankList();
        }
        else
        {
            //发消息请求数据
            SendMsgToGetData(eType, iPage);
        }
    }

    /// <summary>
    /// These accessors index the static page arrays by board index.
    /// </summary>
    private static void SetCurPage(int eType, int iPage)
    {
        m_curPageArr[eType] = iPage;
    }

    private static int GetCurPage(int eType)
    {
        return m_curPageArr[eType];
    }

    private static int GetPageMax(int eType)
    {
        return m_maxPageArr[eType];
    }

    /// <summary>
    /// 发送消息去获取数据
    /// </summary>
    static void SendMsgToGetData(int eType, int iPage)
    {
        // The request names the board by its config name, not by its index.
        tos_player_rank_list proto = new tos_player_rank_list()
        {
            name = m_lstRankName[eType],
            page = iPage
        };

        NetLayer.Send(proto);
    }
    #endregion

    #region 判断函数
    /// <summary>
    /// 是否有rankdata
    /// </summary>
    static bool HasRankData(int eType, int iPage)
    {
        if (!m_dicRankData.ContainsKey(eType))
        {
            return false;
        }
        Dictionary<int, ItemList> dicData = m_dicRankData[eType];
        if (!dicData.ContainsKey(iPage))
        {
            return false;
        }
        //有页数据
        ItemList itemList = dicData[iPage];

        if (itemList.m_fTime <= 0)
        {
            return false;
        }

        return true;
    }
    #endregion

    #region 网络消息

    static void Toc_player_rank_list(toc_player_rank_list proto)
    {
        // Replies for boards not in the list are dropped.
        int iRankType = m_lstRankName.IndexOf(proto.name);

        if (iRankType <= -1) 
        {
            return ;
        }
     
        //最大页数
        int nPageMax = proto.size / NUM_OF_PAGE;
        if (proto.size % NUM_OF_PAGE > 0)
        {
            nPageMax++;
        }

        m_maxPageArr[iRankType] = Mathf.Max(1, nPageMax);

        //当前页
        int iCurPage = proto.page;

        //排行榜类型
        int eType = iRankType;

        //新建数据
        Dictionary<int, ItemList> dicData;
        List<ItemRankData> lstRankData;
        // A page already cached keeps its list object and only gets a fresh timer.
        if (m_dicRankData.ContainsKey(eType))
        {
            dicData = m_dicRankData[eType];

            if (dicData.ContainsKey(iCurPage))
            {
                lstRankData = dicData[iCurPage].m_lstItem;
            }
            else
            {
                lstRankData = new List<ItemRankData>();
                dicData[iCurPage] = new ItemList();
                dicData[iCurPage].m_lstItem = lstRankData;
            }

            dicData[iCurPage].m_fTime = UPDATE_TIME;
        }
        else
        {
            dicData = new Dictionary<int, ItemList>();
            m_dicRankData[eType] = dicData;

            dicData[iCurPage] = new ItemList();
            lstRankData = new List<ItemRankData>();
            dicData[iCurPage].m_lstItem = lstRankData;
            dicData[iCurPage].m_fTime = UPDATE_TIME;
        }

        // Clearing makes the reply replace the old rows, not add to them.
        lstRankData.Clear();
        //第几个开始
        int nStartRank = (iCurPage - 1) * NUM_OF_PAGE;

        for (int i = 0; i < proto.list.Length; i++)
        {
            var stData = proto.list[i];

            ItemRankData data = new ItemRankData();
            data.id = stData.id;
            data.name = stData.name;
            data.corps_name = stData.corps_name;
            data.val = stData.val;
            data.ext = stData.ext;
            data.queue = nStartRank + i + 1;

            lstRankData.Add(data);
        }

        if (lstRankData.Count > 0)
        {
            // An empty reply leaves the current page unchanged. The page is applied to the board
            // in the reply.
            SetCurPage(eType, iCurPage);
        }
        // Redraws even for an empty reply.
        ShowRankList();
    }

    /// <summary>
    /// 接受个人排行榜协议
    /// </summary>
    private void Toc_player_my_ranks(toc_player_my_ranks proto)
    {
        for (int i = 0; i < proto.ranks.Length; i++)
        {
            // Entries for boards not in the list are skipped.
            int iType = m_lstRankName.IndexOf(proto.ranks[i].name);
            if (iType > -1)
            {
                ItemRankData data = new ItemRankData();
                data.queue = proto.ranks[i].rank;
                data.val = proto.ranks[i].val;
                data.ext = proto.ranks[i].ext;

                m_dicMyRankData[iType] = data;
            }
        }

        // Redraws at once so the personal line shows the new values.
        UpdateView();
    }

    /// <summary>
    /// 显示排行榜
    /// </summary>
    private static void ShowRankList()
    {
        // Replies that arrive while the panel is closed stay cached without a redraw.
        if (UIManager.IsOpen<PanelRankList>())
        {
            UIManager.GetPanel<PanelRankList>().UpdateView();
        }
    }
    #endregion
}
