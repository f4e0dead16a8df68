/*
 * Leaderboard panel with a list of rank categories, two tabs (match and hero) that swap which
 * categories are listed, and up to two drop-down filters (mode and hero). Choosing a category or
 * filter value stores it in fliter1, fliter2 or fliter3. UpdateByRankFliter turns the visible
 * filters into a rank name through ConfigRanklist and resets the page, and SendRankListTos
 * requests that list's page and the player's own ranks. Toc_player_rank_list and
 * Toc_player_my_ranks take the matching toc_ messages and fill the rows, page counter and personal
 * rank texts. NextPage and prePage step from the page number the last reply reported.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class PanelRankList2 : BasePanel
{
    //左侧制表
    GameObject m_heroListToggle, m_modeListToggle;
    GameObject m_heroSelLine, m_modeSelLine;
    //筛选按钮
    GameObject m_rankModeBtn, m_rankHeroBtn;
    Text m_heroTxt, m_modeTxt;
    /// <summary>
    /// fliter1 holds the selected category's FliterName, fliter2 the mode filter and fliter3 the
    /// hero filter. Init seeds each one from the first config entry of its mode.
    /// </summary>
    string fliter1 = "", fliter2 = "", fliter3 = "";
    //当前状态
    bool is_matchRank = true;
    //Items
    DataGrid m_RankLists;
    DataGrid m_RankItems;
    //左侧列表
    ConfigRankListFliter m_config;
    ConfigRankListFliterLine[] m_herolist, m_modelist, m_ranklist;
    ItemDropInfo[] m_Heroarray, m_Modearray;
    /// <summary>
    /// Row count per page, used to turn the total size in a reply into a page count.
    /// </summary>
    static int NUMOFPAGE = 30;
    /// <summary>
    /// Zero until a list reply arrives, then the page number that reply reported. Requests are
    /// built relative to it. It is static, so every instance shares it.
    /// </summary>
    public static int cur_page = 0;
    Text m_page_text;
    GameObject m_btnback;

    //玩家紅榜資料
    toc_player_my_ranks myrankdata;
    /// <summary>
    /// Page count from the last list reply; NextPage never asks beyond it.
    /// </summary>
    int max_page = 0;
    Text m_myScore;
    Text m_myRank;
    Text m_pageTxt;
    GameObject m_nextPage, m_prePage;

    Text m_score;
    /// <summary>
    /// Key sent to the server. It stays empty when no ConfigRanklist entry matches the filters, and
    /// then no request is sent. SendRankListTos may give it a newer_ prefix.
    /// </summary>
    string rankName = "";
    /// <summary>
    /// Name of the last clicked ranker, which ItemDropCallBack uses as the target of friend
    /// actions.
    /// </summary>
    string selectId = "";
    /// <summary>
    /// Config line of the current list, read by both reply handlers for labels.
    /// </summary>
    ConfigRanklistLine m_configNow;

    public PanelRankList2()
    {
        SetPanelPrefabPath("UI/Main/PanelRankList2");
        AddPreLoadRes("UI/Main/PanelRankList2", EResType.UI);
    }

    public override void Init()
    {
        is_matchRank = true;
        selectId = "";
        // The subtype strings "add" and "lookfor" are the two values ItemDropCallBack branches on.
        dropinfo = new ItemDropInfo[2] {
            new ItemDropInfo { subtype="add",type="add", label = "Add as friend" },
            new ItemDropInfo { subtype="lookfor", type="lookfor", label = "View Info" },
        };

        m_heroListToggle = m_tran.Find("TabGroup/HeroRank").gameObject;
        m_modeListToggle = m_tran.Find("TabGroup/MatchRank").gameObject;
        m_heroSelLine = m_tran.Find("TabGroup/HeroRank/Image").gameObject;
        m_modeSelLine = m_tran.Find("TabGroup/MatchRank/Image").gameObject;

        //reg DataGrids
        m_RankLists = m_tran.Find("RankLists/content").gameObject.AddComponent<DataGrid>();
        m_RankLists.SetItemRender(m_tran.Find("RankLists/content/ItemRankList").gameObject, typeof(ItemRankList));

        m_rankModeBtn = m_tran.Find("FliterGroup/fliterMode").gameObject;
        m_rankHeroBtn = m_tran.Find("FliterGroup/fliterHero").gameObject;

        m_RankLists.autoSelectFirst = true;
        m_config = ConfigManager.GetConfig<ConfigRankListFliter>();
        // Mode 1 with show value 1 is the match tab's category set, the same one UpdateUI picks
        // when is_matchRank is true. OnShow applies the selected entry itself through
        // SelectRankItem.
        m_RankLists.Data = m_config.GetConfigByModeByShow(1, 1);
        // The filter config is split by mode: 1 holds categories, 2 holds mode filter values and 3
        // holds hero filter values.
        m_herolist = m_config.GetConfigByMode(3);
        m_modelist = m_config.GetConfigByMode(2);
        m_ranklist = m_config.GetConfigByMode(1);
        m_modeTxt = m_tran.Find("FliterGroup/fliterMode/Text").GetComponent<Text>();
        m_heroTxt = m_tran.Find("FliterGroup/fliterHero/Text").GetComponent<Text>();

        // Each list needs at least one entry, because element 0 supplies the default label and
        // filter value.
        m_modeTxt.text = m_modelist[0].FliterDisplayName;
        m_heroTxt.text = m_herolist[0].FliterDisplayName;

        //塞數值
        fliter1 = m_ranklist[0].FliterName;
        fliter2 = m_modelist[0].FliterName;
        fliter3 = m_herolist[0].FliterName;

        // For each drop-down entry, type carries the FliterName that becomes fliter2 or fliter3
        // when chosen, and label is the text shown.
        m_Modearray = new ItemDropInfo[m_modelist.Length];
        for (int i = 0; i < m_modelist.Length; i++)
        {
            m_Modearray[i] = new ItemDropInfo { type = m_modelist[i].FliterName, subtype = m_modelist[i].FliterMode.ToString(), label = m_modelist[i].FliterDisplayName };

        }
        m_Heroarray = new ItemDropInfo[m_herolist.Length];
        for (int i = 0; i < m_herolist.Length; i++)
        {
            m_Heroarray[i] = new ItemDropInfo { type = m_herolist[i].FliterName, subtype = m_herolist[i].FliterMode.ToString(), label = m_herolist[i].FliterDisplayName };
        }

        //RankDataLines
        m_RankItems = m_tran.Find("RankItems/content").gameObject.AddComponent<DataGrid>();
        m_RankItems.SetItemRender(m_tran.Find("RankItems/content/ItemRankLine").gameObject, typeof(ItemRank));
        // Rank rows are not auto-selected, so filling them never opens the player pop-up menu on
        // its own.
        m_RankItems.autoSelectFirst = false;

        m_nextPage = m_tran.Find("page/btnNext").gameObject;
        m_prePage = m_tran.Find("page/btnPrev").gameObject;
        m_myRank = m_tran.Find("txtMyRank").GetComponent<Text>();
        m_myScore = m_tran.Find("txtMyScore").GetComponent<Text>();
        m_btnback = m_tran.Find("btnBack").gameObject;

        m_pageTxt = m_tran.Find("page").GetComponent<Text>();
        // Placeholder shown until the first list reply writes "page/total".
        m_pageTxt.text = "0/0";

        m_score = m_tran.Find("Title/Text1").GetComponent<Text>();

        m_shottxt = m_tran.Find("rankshort").GetComponent<Text>();
    }

    Text m_shottxt;

    public override void InitEvent()
    {
        // A tab click only flips is_matchRank. UpdateUI then swaps the category list, and the new
        // selection re-runs the query.
        m_heroListToggle.Get().onClick += (GameObject target, PointerEventData eventData) =>
        {
            is_matchRank = false;
            UpdateUI();
        };

        m_modeListToggle.Get().onClick += (GameObject target, PointerEventData eventData) =>
        {
            is_matchRank = true;
            UpdateUI();
        };

        m_rankHeroBtn.Get().onClick += ClickHeroFliter;
        m_rankModeBtn.Get().onClick += ClickModeFliter;

        m_RankLists.onItemSelected += SelectRankItem;
        m_RankItems.onItemSelected += SelectRanker;

        m_nextPage.Get().onClick += (GameObject target, PointerEventData eventData) =>
        {
            NextPage();
        };
        m_prePage.Get().onClick += (GameObject target, PointerEventData eventData) =>
        {
            prePage();
        };

        //----------------返回--------------
        m_btnback.Get("WeakChoose").onClick += (GameObject target, PointerEventData eventData) =>
        {
            UIManager.ShowPanel<PanelMain2>();
        };

    }


    /// <summary>
    /// Handles a click on a rank row. It remembers the player's name, then finds the render whose
    /// data is this same object (a reference comparison) and opens the career and add-friend pop-up
    /// at that row's position. If no render holds the object, no menu appears.
    /// </summary>
    void SelectRanker(object renderData)
    {
        ItemRankData _data = renderData as ItemRankData;
        if (_data == null)
        {
            return;
        }
        selectId = _data.name;
       
        for (int i = 0; i < m_RankItems.ItemRenders.Count; i++)
        {
            if (m_RankItems.ItemRenders[i].m_renderData == renderData)
            {
                PopMenu.ShowPopMenu(_data.id, _data.name, m_RankItems.ItemRenders[i].transform.position, PopMenuItem.LookCareer, PopMenuItem.AddFriend);
            }
        }
    }

    ItemDropInfo[] dropinfo = new ItemDropInfo[2];

    /// <summary>
    /// Applies a drop-down action to selectId. Subtypes other than add and lookfor do nothing.
    /// </summary>
    void ItemDropCallBack(ItemDropInfo obj)
    {
        if (obj.subtype == "add")
        {
            FriendModel.AddFriend(selectId);
        }
        if (obj.subtype == "lookfor")
        {
            FriendModel.GetViewPlayerByName(selectId);
        }
    }

    /// <summary>
    /// Applies a chosen category. The mode button follows NeedFliter1, and the hero button needs
    /// both NeedFliter2 and the hero tab. This visibility matters because UpdateByRankFliter drops
    /// the value of any hidden filter.
    /// </summary>
    void SelectRankItem(object renderData)
    {
        ConfigRankListFliterLine _data = renderData as ConfigRankListFliterLine;

        fliter1 = _data.FliterName;
        //設置 Fliter2和Fliter3是否需要顯示
        m_rankModeBtn.TrySetActive(_data.NeedFliter1);
        m_rankHeroBtn.TrySetActive(_data.NeedFliter2 && !is_matchRank);
        UpdateByRankFliter();
    }

    private void UpdateUI()
    {
        // Shows the active tab's underline and hides the other; the category set then switches
        // between show value 1 (match) and 2 (hero).
        if (is_matchRank)
        {
            m_modeSelLine.TrySetActive(true);
            m_heroSelLine.TrySetActive(false);
        }
        else
        {
            m_modeSelLine.TrySetActive(false);
            m_heroSelLine.TrySetActive(true);

        }
        // Only the hero button is toggled here. Setting Data on m_RankLists below reselects the
        // first category, and that call fixes up both buttons for it.
        m_rankHeroBtn.TrySetActive( !is_matchRank);
        if (is_matchRank)
        {
            m_RankLists.Data = m_config.GetConfigByModeByShow(1, 1);

        }
        else
        {
            m_RankLists.Data = m_config.GetConfigByModeByShow(1, 2);
        }
    }

    private void ClickHeroFliter(GameObject target, PointerEventData evetData)
    {
        // The hero list is anchored at the hero button, and a choice goes to
        // OnDropListItemSelectedHero.
        UIManager.ShowDropList(m_Heroarray, OnDropListItemSelectedHero, m_rankHeroBtn.transform, target);
    }

    private void ClickModeFliter(GameObject target, PointerEventData evetData)
    {
        // Any drop list already open is closed before the mode list opens.
        UIManager.HideDropList();
        UIManager.ShowDropList(m_Modearray, OnDropListItemSelectedMode, m_rankModeBtn.transform, target);
    }

    void OnDropListItemSelectedHero(ItemDropInfo data)
    {
        // Stores the chosen hero filter value and label, then re-queries from the first page.
        fliter3 = data.type;
        m_heroTxt.text = data.label;
        UpdateByRankFliter();
    }

    void OnDropListItemSelectedMode(ItemDropInfo data)
    {
        // Stores the chosen mode filter value and label, then re-queries from the first page.
        fliter2 = data.type;
        m_modeTxt.text = data.label;
        UpdateByRankFliter();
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

    public override void OnShow()
    {
        // Restores the hero button for the current tab and re-applies the selected category, which
        // sends fresh requests. It also closes any drop list left open.
        m_rankHeroBtn.TrySetActive(!is_matchRank);
        SelectRankItem(m_RankLists.SelectedData<object>());
        UIManager.HideDropList();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Builds the rank name from fliter1 and the filters whose buttons are active. For example, on
    /// the match tab the hero button is hidden, so f3 is "" whatever fliter3 holds. Setting
    /// cur_page to 0 makes the next request ask for page 1.
    /// </summary>
    private void UpdateByRankFliter()
    {
        string f2 = fliter2;
        string f3 = fliter3;

        if (!m_rankHeroBtn.activeSelf)
        {
            f3 = "";
        }
        if (!m_rankModeBtn.activeSelf)
        {
            f2 = "";
        }

        Logger.Log("{0}:{1}:{2}", fliter1, f2, f3);
        rankName = ConfigManager.GetConfig<ConfigRanklist>().GetRankNameByFliter(fliter1, f2, f3, is_matchRank);
        cur_page = 0;
        SendRankListTos();
        Logger.Log(rankName);
    }

    //------------服務器協議--------
    private void SendRankListTos()
    {
        // Nothing is sent while no list matched. Otherwise the config line is loaded first, under
        // the unprefixed name, to set the score label.
        if (rankName != "")
        {
            if (!string.IsNullOrEmpty(rankName))
            {
                m_configNow = ConfigManager.GetConfig<ConfigRanklist>().GetLine(rankName);
                m_score.text = m_configNow.DataName;

                // For lists whose ChangeRankList is not 1, players below level 10 get the newer_
                // variant. The prefixed name stays in rankName, so page requests and
                // Toc_player_my_ranks use it too.
                if (m_configNow.ChangeRankList != 1)
                {
                    if (Global._TDPlayerInfo.level < 10)
                    {
                        rankName = "newer_" + rankName;
                    }
                }

            }
            else
            {
                m_configNow = null;
            }
            tos_player_rank_list match = new tos_player_rank_list();
            match.name = rankName;
            match.page = cur_page + 1;
            NetClient.Send(match);

            // Also asks for the player's own ranks; the reply is matched against rankName.
            tos_player_my_ranks mine = new tos_player_my_ranks();
            mine.name = rankName;
            NetClient.Send(mine);
        }
    }
    void Toc_player_rank_list(toc_player_rank_list data)
    {
        //正常状态下，将服务器返回的数据呈现上去
        //page：第几页用于显示当前和总页数
        //corps：军队信息

        UIManager.HideDropList();

        // Stores the page the server reported, so NextPage and prePage step from it.
        cur_page = data.page;
        ItemRankData[] myPlayerdata = new ItemRankData[data.list.Length];
             
        for (int i = 0; i < data.list.Length; i++)
        {
            myPlayerdata[i] = new ItemRankData();
            myPlayerdata[i].id = data.list[i].id;
            myPlayerdata[i].name = data.list[i].name;
            myPlayerdata[i].corps_name = data.list[i].corps_name;
            myPlayerdata[i].val = data.list[i].val;
            // Display position is the reply's start plus the index. For example, start 31 with
            // three entries gives positions 31, 32 and 33.
            myPlayerdata[i].queue = data.start + i;
            myPlayerdata[i].icon = data.list[i].icon;
            myPlayerdata[i].rankName = data.name;
        }
        m_RankItems.Data = myPlayerdata;

        // Page count is the ceiling of size over 30. For example, size 61 gives 3, shown as "1/3"
        // on page 1, and size 0 gives 0.
        max_page = (int)Math.Ceiling((double)data.size / NUMOFPAGE);
        m_pageTxt.text = data.page.ToString() + "/" + ((int)Math.Ceiling((double)data.size / NUMOFPAGE));
    }

    void Toc_player_my_ranks(toc_player_my_ranks data)
    {
        myrankdata = data;
        toc_player_my_ranks.rank_info myrank = new toc_player_my_ranks.rank_info();
        // Keeps the entry whose name equals rankName; if several match, the last one wins. If none
        // matches, the freshly built rank_info is shown.
        for (int i = 0; i < data.ranks.Length; i++)
        {
            if (data.ranks[i].name == rankName)
            {
                myrank = data.ranks[i];
            }
        }
         
        //玩家个人信息
        if (m_configNow != null)
        {
            m_myScore.text = "My " + m_configNow.DataName + ":" + myrank.val.ToString();
        }
      
        m_myRank.text = myrank.rank.ToString();

        // A rank of 0 is shown as "None" instead of a number.
        if (myrank.rank == 0)
        {
            m_myRank.text = "None";
        }       
        m_shottxt.text = m_configNow.ShortInfo;
    }

    void NextPage()
    {
        // Asks for the next page while below the page count. The counter only changes when the
        // reply arrives.
        if (cur_page < max_page)
        {
            tos_player_rank_list rank = new tos_player_rank_list();
            rank.name = rankName;
            rank.page = cur_page + 1;
            NetClient.Send(rank);
        }
    }

    void prePage()
    {
        // Only asks from page 2 upward, since pages sent start at 1.
        if (cur_page > 1)
        {
            tos_player_rank_list rank = new tos_player_rank_list();
            rank.name = rankName;
            rank.page = cur_page - 1;
            NetClient.Send(rank);
        }
    }

    //-----------------RenderClass---------
    class ItemRankList : ItemRender
    {
        Text m_listName;
        public override void Awake()
        {
            m_listName = m_tran.Find("Text").GetComponent<Text>();
        }
        protected override void OnSetData(object data)
        {
            // Category cell that shows the filter line's FliterDisplayName.
            ConfigRankListFliterLine _data = data as ConfigRankListFliterLine;
            m_listName.text = _data.FliterDisplayName;
        }
    }


    class ItemRank : ItemRender
    {
        Text m_name, m_point;
        Image m_num1, m_num2;
        Text m_num3;
        Image m_head;

        public override void Awake()
        {
            m_name = m_tran.Find("Text").GetComponent<Text>();
            m_point = m_tran.Find("acPoint").GetComponent<Text>();
            m_num1 = m_tran.Find("NumList/Num1").GetComponent<Image>();
            m_num2 = m_tran.Find("NumList/Num2").GetComponent<Image>();
            m_num3 = m_tran.Find("num3").GetComponent<Text>();
            m_head = m_tran.Find("head").GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            // One leaderboard row with name, score and head icon. The position is shown as sprite
            // digits below 100 and as text from 100 up.
            ItemRankData _data = data as ItemRankData;

            m_name.text = _data.name;

            // On the qualifying_score list the value is followed by the score title it falls in,
            // as "value-title name".
            if (_data.rankName != "qualifying_score")
            {
                m_point.text = _data.val.ToString();
            }
            else
            {
                m_point.text = string.Format("{0}-{1}",_data.val, ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(_data.val).Name);
            }

          ExtendFuncHelper.SetSprite(m_head, ResourceManager.LoadRoleIcon(_data.icon));

            // All three position widgets are hidden first, so none stays visible from earlier
            // data; then only the one for this position is shown.
            m_num1.gameObject.TrySetActive(false);
            m_num2.gameObject.TrySetActive(false);
            m_num3.gameObject.TrySetActive(false);

            if (_data.queue < 100)
            {
                m_num1.gameObject.TrySetActive(true);
                // A single digit uses one sprite, the rankG set for 1–3 and the rank set for 4–9.
                if (_data.queue < 10)
                {
                    //如果小于等于3则设置高亮
                    if (_data.queue <= 3)
                    {
                        m_num1.SetSprite(ResourceManager.LoadSprite("Common2","rankG" + _data.queue.ToString()));
                    }
                    else
                    {
                        m_num1.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + _data.queue.ToString()));
                    }
                    m_num1.SetNativeSize();

                }
                else
                {
                    // For two digits, 47 for example, m_num1 shows rank4 (47 / 10) and m_num2
                    // shows rank7 (47 % 10).
                    m_num2.gameObject.TrySetActive(true);
                    m_num1.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + (_data.queue / 10).ToString()));
                    m_num1.SetNativeSize();
                    m_num2.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + (_data.queue % 10).ToString()));
                    m_num2.SetNativeSize();
                }
            }
            else
            {
                // From 100 up the position is plain text; 135 shows as "135".
                m_num3.gameObject.TrySetActive(true);
                m_num3.text = _data.queue.ToString();
            }

        }
    }

    /// <summary>
    /// Row model built from each list reply entry. queue is the display position, and rankName is
    /// the list name that ItemRank checks for qualifying_score.
    /// </summary>
    public class ItemRankData
    {
        public long id;
        public string name;
        public string corps_name;
        public int val;
        public int ext;
        public int queue;
        public int icon;
        public string rankName;
    }
}
