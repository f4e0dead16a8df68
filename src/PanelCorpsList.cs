/*
 * Shows the list of corps in a paged data grid with four tabs (recommend, rank, score and
 * prepare), and lets the player look one up, join, respond to a prepare corps, create one or
 * search. Each tab handler swaps the grid's item prefab, shows or hides buttons and clears the
 * grid. The recommend tab then fills the grid from CorpsDataManager.recommendList; the other tabs
 * leave it to UpdateCorpsList, which reads cached pages from CorpsDataManager.m_dicCorps whenever
 * the "ui_change_corps" event runs UpdateView. Current page, page count, list type and cached
 * pages all live as statics on CorpsDataManager, and PanelCorps.search_key carries a pending
 * search into the next list refresh. Init must run before InitEvent, because InitEvent attaches
 * clicks to m_lookUpBtn and m_respondBtn, which Init assigns.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelCorpsList : BasePanel
{
    UnityEngine.GameObject m_goCorpsList;

    /// <summary>
    /// One grid is shared by all four tabs; its item renderer is replaced on every tab click and
    /// its Data is reassigned rather than appended.
    /// </summary>
    DataGrid m_corpsListDataGrid;

    UnityEngine.GameObject m_pageBtns;   //换页Button

    /// <summary>
    /// Read once in Init from the "create_corps_reqlv" config entry; OnClkCorpsMy compares the
    /// player's level against it before opening the create panel.
    /// </summary>
    int CREATE_CORPS_LVL;    //创建军团的等级限制

    /// <summary>
    /// Same node as m_searchBtn, so any tab that hides the search button also hides this input.
    /// </summary>
    private InputField _search_txt;

    /// <summary>
    /// Preloads the panel prefab, the three item prefabs the tabs switch between, and the atlas.
    /// </summary>
    public PanelCorpsList()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsList");

        AddPreLoadRes("UI/Corps/PanelCorpsList", EResType.UI);
        AddPreLoadRes("UI/Corps/ItemCorps", EResType.UI);
        AddPreLoadRes("UI/Corps/ItemCorpsPrepare", EResType.UI);
        AddPreLoadRes("UI/Corps/ItemCorpsScore", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    }
    public override void Init()
    {
        CREATE_CORPS_LVL = ConfigMisc.GetInt("create_corps_reqlv");

        m_goCorpsList = m_tran.Find("frame_corps_list").gameObject;
        m_pageBtns = m_tran.Find("frame_corps_list/operation/page").gameObject;
        _search_txt = m_tran.Find("frame_corps_list/operation/search").GetComponent<InputField>();

        m_toggleRecommend = m_tran.Find("frame_corps_list/title/ToggleRecommend").gameObject;
        m_toggleRank = m_tran.Find("frame_corps_list/title/ToggleRank").gameObject;
        m_togglePrepare = m_tran.Find("frame_corps_list/title/TogglePrepare").gameObject;
        m_toggleScore = m_tran.Find("frame_corps_list/title/ToggleScore").GetComponent<Toggle>();
        m_searchBtn = m_tran.Find("frame_corps_list/operation/search").gameObject;
        m_lookUpBtn = m_tran.Find("frame_corps_list/operation/look_up").gameObject;
        m_addInBtn = m_tran.Find("frame_corps_list/operation/add_in").gameObject;
        m_respondBtn = m_tran.Find("frame_corps_list/operation/respond").gameObject;

        UnityEngine.GameObject corpsList = m_tran.Find("frame_corps_list/ScrollDataGrid/content").gameObject;
        // The component is added and then fetched. ItemCorps is the default renderer, matching the
        // recommend and rank tabs; loop items let the grid reuse rows while scrolling.
        corpsList.AddComponent<DataGrid>();
        m_corpsListDataGrid = corpsList.GetComponent<DataGrid>();
        m_corpsListDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Corps/ItemCorps"), typeof(ItemCorpsInfo));
        m_corpsListDataGrid.useLoopItems = true;

        // The respond button belongs only to the prepare tab, which turns it back on.
        ExtendFuncHelper.TrySetActive(m_respondBtn, false);

        m_titleText = m_tran.Find("frame_corps_list/Title/TitleText").GetComponent<Text>();
        m_titleText_2 = m_tran.Find("frame_corps_list/Title/TitleText2").GetComponent<Text>();
        m_titleText_3 = m_tran.Find("frame_corps_list/Title/TitleText3").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        //点击toggle按钮
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/title/ToggleRecommend").gameObject).AddClick(OnToggleRecommendClick);
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/title/ToggleRank").gameObject).AddClick(OnToggleRankClick);
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/title/TogglePrepare").gameObject).AddClick(OnTogglePrepareClick);
        // The score toggle is wired to OnToggleActiveClick.
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/title/ToggleScore").gameObject).AddClick(OnToggleActiveClick);
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/operation/search/search_btn").gameObject).AddClick(OnSearchBtnClick);

        UGUIClickHandler.Get(m_lookUpBtn).AddClick(OnClkCorpsLookup);

        //点击操作按钮
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/operation/my_corps").gameObject).AddClick(OnClkCorpsMy);
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/operation/add_in").gameObject).AddClick(OnClkCorpsAdd);

        UGUIClickHandler.Get(m_respondBtn).AddClick(OnClkRespond);

        // Left steps back a page and right steps forward; both may send a page request when the
        // page is not cached.
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/operation/page/left").gameObject).AddClick(OnClkCorpsPagedown);
        UGUIClickHandler.Get(m_tran.Find("frame_corps_list/operation/page/right").gameObject).AddClick(OnClkCorpsPageup);

        //监听事件
        AddEventListener("ui_change_corps", UpdateView);

        // The back button goes through GoBack, which depends on panel params, not through OnBack.
        UGUIClickHandler.Get(m_tran.Find("btnback").gameObject, "WeakChoose").AddClick((go, eventData) => { GoBack(); });
    }

    /// <summary>
    /// 双击列表选中军团
    /// </summary>
    private void OnDoubleClickCorpsList(BaseCorpsData corps)
    {
        // A corps_id of 0 means the player is in no corps; a join request is sent only in that
        // case.
        if(CorpsDataManager.m_corpsData.corps_id != 0)
        {
            UIManager.ShowTipPanel("Please quit the Corps first");
            return;
        }
        tos_corps_apply_enter tos = new tos_corps_apply_enter();
        tos.corps_id = corps.corps_id;
        NetLayer.Send(tos);
    }

    /// <summary>
    /// Recommend tab: no paging or search. It leaves m_iCurCorpsListType unchanged, so later
    /// searches use whichever type was set last.
    /// </summary>
    private void OnToggleRecommendClick(UnityEngine.GameObject go, PointerEventData eventData)
    {
        m_corpsListDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Corps/ItemCorps"), typeof(ItemCorpsInfo));
        ExtendFuncHelper.TrySetActive(m_pageBtns, false);
        ExtendFuncHelper.TrySetActive(m_searchBtn, false);
        ExtendFuncHelper.TrySetActive(m_lookUpBtn, true);

        ExtendFuncHelper.TrySetActive(m_respondBtn, false);

        // Cleared first, so if UpdateCorspRecommendList skips the refill (player already in a
        // corps), the grid stays empty instead of keeping rows from the previous tab.
        m_corpsListDataGrid.Data = new object[0];

        UpdateCorspRecommendList();
        m_titleText.text = "Season Activity";
        m_titleText_2.text = "Leader ";
        // The third column header depends on membership, with a null corps record treated as not
        // in a corps.
        if(CorpsDataManager.m_corpsData==null||CorpsDataManager.m_corpsData.corps_id==0)
            m_titleText_3.text = "Rank Requirement";
        else
            m_titleText_3.text = "Star Level Record";
    }

    /// <summary>
    /// Rank tab, list type 1. The grid stays empty here; rows appear only when UpdateCorpsList
    /// finds the current page in m_dicCorps.
    /// </summary>
    private void OnToggleRankClick(UnityEngine.GameObject go, PointerEventData eventData)
    {
        m_corpsListDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Corps/ItemCorps"), typeof(ItemCorpsInfo));
        ExtendFuncHelper.TrySetActive(m_pageBtns, true);
        ExtendFuncHelper.TrySetActive(m_searchBtn, true);
        ExtendFuncHelper.TrySetActive(m_lookUpBtn, true);

        ExtendFuncHelper.TrySetActive(m_respondBtn, false);

        m_corpsListDataGrid.Data = new object[0];
        // This type goes out with every later page request and search, so it must be set before
        // ReLoadCorpsList.
        CorpsDataManager.m_iCurCorpsListType = 1;
        CorpsDataManager.ReLoadCorpsList();
        m_titleText.text = "Season Activity";
        m_titleText_2.text = "Leader ";
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            m_titleText_3.text = "Rank Requirement";
        else
            m_titleText_3.text = "Star Level Record";
    }

    /// <summary>
    /// Score tab, list type 2. It uses the ItemCorpsScore prefab but the same ItemCorpsInfo item
    /// type as the other tabs.
    /// </summary>
    private void OnToggleActiveClick(UnityEngine.GameObject target, PointerEventData eventData)
    {
        m_corpsListDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Corps/ItemCorpsScore"), typeof(ItemCorpsInfo));
        ExtendFuncHelper.TrySetActive(m_pageBtns, true);
        ExtendFuncHelper.TrySetActive(m_searchBtn, true);
        ExtendFuncHelper.TrySetActive(m_lookUpBtn, true);

        ExtendFuncHelper.TrySetActive(m_respondBtn, false);

        m_corpsListDataGrid.Data = new object[0];
        CorpsDataManager.m_iCurCorpsListType = 2;
        CorpsDataManager.ReLoadCorpsList();
        m_titleText.text = "Corps Score";
        m_titleText_2.text = "Leader ";
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            m_titleText_3.text = "Rank Requirement";
        else
            m_titleText_3.text = "Star Level Record";
    }

    /// <summary>
    /// Prepare tab: respond is shown and look-up and search are hidden. The list type is not
    /// changed; while this toggle is on, the page buttons send tos_corps_get_prepare_list instead
    /// of tos_corps_get_list.
    /// </summary>
    private void OnTogglePrepareClick(UnityEngine.GameObject target, PointerEventData eventData)
    {
        m_corpsListDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Corps/ItemCorpsPrepare"), typeof(ItemCorpsInfo));
        ExtendFuncHelper.TrySetActive(m_pageBtns, true);
        ExtendFuncHelper.TrySetActive(m_searchBtn, false);
        ExtendFuncHelper.TrySetActive(m_lookUpBtn, false);

        ExtendFuncHelper.TrySetActive(m_respondBtn, true);

        m_corpsListDataGrid.Data = new object[0];

        CorpsDataManager.ReLoadCorpsPrepareList();
        m_titleText.text = "Creator";
        m_titleText_2.text = "Responder";
        m_titleText_3.text = "Remaining Time";
    }

    /// <summary>
    /// Kept as GameObjects; their Toggle state is fetched with GetComponent each time it is read.
    /// </summary>
    private UnityEngine.GameObject m_toggleRecommend;
    private UnityEngine.GameObject m_toggleRank;
    private UnityEngine.GameObject m_togglePrepare;
    public Toggle m_toggleScore;

    private UnityEngine.GameObject m_searchBtn;
    private UnityEngine.GameObject m_lookUpBtn;
    private UnityEngine.GameObject m_addInBtn;
    private UnityEngine.GameObject m_respondBtn;

    /// <summary>
    /// Static, so it can be read without a panel instance; OnClkCorpsLookup sets it to the selected
    /// corps' queue value just before requesting its details.
    /// </summary>
    public static int m_selectQueue = 0;

    Text m_titleText;
    Text m_titleText_2;
    Text m_titleText_3;

    //面板打开
    public override void OnShow()
    {
        // Set while the panel is open and cleared in OnHide.
        CorpsDataManager.m_bGetCorpsList = true;
        
        //没加入军团
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            // The recommendation request is sent only for players without a corps.
            tos_corps_recmd_list tos = new tos_corps_recmd_list();
            NetLayer.Send(tos);

            ExtendFuncHelper.TrySetActive(m_toggleRecommend, true);
            ExtendFuncHelper.TrySetActive(m_toggleRank, true);

            // The tab handlers are attached as click callbacks, so setting isOn alone does not
            // fill the tab; the handler is also called directly, and its null arguments are never
            // used.
            m_toggleRecommend.GetComponent<Toggle>().isOn = true;

            OnToggleRecommendClick(null, null);

            ExtendFuncHelper.TrySetActive(m_togglePrepare, true);           //预备团
            ExtendFuncHelper.TrySetActive(m_pageBtns, false);

            ExtendFuncHelper.TrySetActive(m_searchBtn, false);

            ExtendFuncHelper.TrySetActive(m_addInBtn, true);
        }
        //已加入军团
        else
        {
            // Members lose the recommend tab and open on the rank tab instead.
            ExtendFuncHelper.TrySetActive(m_toggleRecommend, false);
            ExtendFuncHelper.TrySetActive(m_toggleRank, true);
            m_toggleRank.GetComponent<Toggle>().isOn = true;

            OnToggleRankClick(null, null);
            //军团Tab
            ExtendFuncHelper.TrySetActive(m_togglePrepare, false);      //预备团
            ExtendFuncHelper.TrySetActive(m_pageBtns, true);
            ExtendFuncHelper.TrySetActive(m_searchBtn, true);

            ExtendFuncHelper.TrySetActive(m_addInBtn, false);
        }
    }

    /// <summary>
    /// Runs on "ui_change_corps". It refreshes the grid only while a paged tab is on; on the
    /// recommend tab the grid is left as it is.
    /// </summary>
    public void UpdateView()
    {
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
            ExtendFuncHelper.TrySetActive(m_toggleRecommend, true);
        else
            ExtendFuncHelper.TrySetActive(m_toggleRecommend, false);

        if (m_toggleRank.GetComponent<Toggle>().isOn || m_togglePrepare.GetComponent<Toggle>().isOn ||
      m_toggleScore.GetComponent<Toggle>().isOn)
        {
            UpdateCorpsList();
        }
        
    }

    //更新军团推荐页
    public void UpdateCorspRecommendList()
    {
        // Fills the grid only for players without a corps; otherwise it returns without touching
        // the grid.
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            m_goCorpsList.transform.FindChild("operation/my_corps/Text").GetComponent<Text>().text = "Create";
            m_corpsListDataGrid.Data = CorpsDataManager.recommendList.ToArray();
            return;
        }

    }

    /// <summary>
    /// Needs a selected row. The details arrive as a toc_corps_view_info message, which
    /// Toc_corps_view_info shows in PanelCorpsView.
    /// </summary>
    protected void OnClkCorpsLookup( UnityEngine.GameObject target, PointerEventData eventData)
        {
            BaseCorpsData corpInfo = m_corpsListDataGrid.SelectedData<BaseCorpsData>();
            if(corpInfo == null)
            {
                UIManager.ShowTipPanel("Please select a Corps");
                return;
            }

            m_selectQueue = corpInfo.m_iQueue;

            tos_corps_view_info tos = new tos_corps_view_info();
            tos.corps_id = corpInfo.corps_id;

            NetLayer.Send(tos);
        }

    public void UpdateCorpsList()
    {
        // Sets the shared operation button's label to match what OnClkCorpsMy will do: create or
        // show own corps.
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            m_goCorpsList.transform.FindChild("operation/my_corps/Text").GetComponent<Text>().text = "Create";
        }
        else
        {
            m_goCorpsList.transform.FindChild("operation/my_corps/Text").GetComponent<Text>().text = "My Corps";
        }

        // If the current page is not cached yet, nothing changes, including the page label.
        if (CorpsDataManager.m_dicCorps.ContainsKey(CorpsDataManager.m_iCurCorpsPage))
        {
            //更新页数
            ResetCorpsListPage();

            List<BaseCorpsData> corps = CorpsDataManager.m_dicCorps[CorpsDataManager.m_iCurCorpsPage];
            //放到滚动条
            m_corpsListDataGrid.Data = corps.ToArray();

            // The search key is used once: it is cleared before matching, so the next refresh does
            // not jump again.
            if (!string.IsNullOrEmpty(PanelCorps.search_key))
            {
                string temp = PanelCorps.search_key;
                PanelCorps.search_key = null;
                int equalCorpsIndex = -1;
                int includeNameIndex = -1;
                // An ID match wins and stops the loop; a name must match exactly, and the last
                // matching name is kept. Example: key "1024" with names equal to it at rows 2 and
                // 5 and no ID match gives row 5; if row 7 has ID 1024, the loop stops there and
                // row 7 wins.
                for (int i = 0; i < corps.Count; i++)
                {
                    if (corps[i].corps_id.ToString() == temp)
                    {
                        equalCorpsIndex = i;
                        break;
                    }
                    else if (corps[i].corps_name ==temp)
                    {
                        includeNameIndex = i;
                    }
                }
                // When nothing matches (-1), the grid keeps its current scroll.
                var index = equalCorpsIndex != -1 ? equalCorpsIndex : includeNameIndex;
                if (index != -1)
                {
                    m_corpsListDataGrid.ShowItemOnTop(index);
                }
            }
        }
    }

    protected void ResetCorpsListPage()
    {
        // Pages are 1-based; for example, page 2 of 5 reads "2/5".
        m_tran.Find("frame_corps_list/operation/page/page").GetComponent<Text>().text = CorpsDataManager.m_iCurCorpsPage + "/" + CorpsDataManager.m_iPageNum;
    }

    /// <summary>
    /// Stops at m_iPageNum. The page number is advanced before checking the cache. A cached page is
    /// redrawn at once; otherwise the request below is sent and the label and grid wait for
    /// UpdateCorpsList.
    /// </summary>
    protected void OnClkCorpsPageup( UnityEngine.GameObject target, PointerEventData eventData)
    {
        if (CorpsDataManager.m_iCurCorpsPage >= CorpsDataManager.m_iPageNum)
        {
            TipsManager.Instance.ShowTips("Last page already");
            return;
        }
        CorpsDataManager.m_iCurCorpsPage++;
        if (CorpsDataManager.m_dicCorps.ContainsKey(CorpsDataManager.m_iCurCorpsPage))
        {
            UpdateCorpsList();
            return;
        }

        //发送没有数据的页列表请求
        if (m_togglePrepare.GetComponent<Toggle>().isOn == true)
        {
            tos_corps_get_prepare_list tos = new tos_corps_get_prepare_list();
            tos.page = CorpsDataManager.m_iCurCorpsPage;
            NetLayer.Send(tos);
        }
        else
        {
            tos_corps_get_list tos = new tos_corps_get_list();
            tos.page = CorpsDataManager.m_iCurCorpsPage;
            tos.type = CorpsDataManager.m_iCurCorpsListType;
            NetLayer.Send(tos);
        }
    }

    /// <summary>
    /// Mirror of OnClkCorpsPageup, stopping at page 1.
    /// </summary>
    protected void OnClkCorpsPagedown(UnityEngine.GameObject target, PointerEventData eventData)
    {
        if (CorpsDataManager.m_iCurCorpsPage <= 1)
        {
            TipsManager.Instance.ShowTips("First page already");
            return;
        }
        CorpsDataManager.m_iCurCorpsPage--;
        if (CorpsDataManager.m_dicCorps.ContainsKey(CorpsDataManager.m_iCurCorpsPage))
        {
            UpdateCorpsList();
            return;
        }

        //发送没有数据的页列表请求
        if (m_togglePrepare.GetComponent<Toggle>().isOn == true)
        {
            tos_corps_get_prepare_list tos = new tos_corps_get_prepare_list();
            tos.page = CorpsDataManager.m_iCurCorpsPage;
            NetLayer.Send(tos);
        }
        else
        {
            tos_corps_get_list tos = new tos_corps_get_list();
            tos.page = CorpsDataManager.m_iCurCorpsPage;
            tos.type = CorpsDataManager.m_iCurCorpsListType;
            NetLayer.Send(tos);
        }
    }

    private void OnSearchBtnClick(UnityEngine.GameObject target, PointerEventData eventData)
    {
        // The emptiness check is on the raw text, while the key that is stored and sent is
        // trimmed.
        if(string.IsNullOrEmpty(_search_txt.text) == false)
        {
            // Stored so UpdateCorpsList can scroll to the matching row when the result page is
            // shown.
            PanelCorps.search_key = _search_txt.text.Trim();

            tos_corps_search_name tos = new tos_corps_search_name();
            tos.corps_name = PanelCorps.search_key;
            tos.type = CorpsDataManager.m_iCurCorpsListType;
            NetLayer.Send(tos);
        }
        else
        {
            TipsManager.Instance.ShowTips("Please type in the current Corps name or ID");
        }
    }

    /// <summary>
    /// Without a corps it opens the create panel once the player reaches CREATE_CORPS_LVL. With a
    /// corps it searches for its own ID, so UpdateCorpsList scrolls to it through the ID match.
    /// </summary>
    protected void OnClkCorpsMy(UnityEngine.GameObject target, PointerEventData eventData)
    {
        if (CorpsDataManager.m_corpsData.corps_id == 0)
        {
            if (PlayerSystem.roleData.level < CREATE_CORPS_LVL)
            {
                TipsManager.Instance.ShowTips(string.Format("Reach level {0} first to create a Corps", CREATE_CORPS_LVL));
                return;
            }
            UIManager.PopPanel<PanelCorpsCreate>(null, true, this);
        }
        else
        {
            PanelCorps.search_key = CorpsDataManager.m_corpsData.corps_id.ToString();

            tos_corps_search_name tos = new tos_corps_search_name();
            tos.corps_name = PanelCorps.search_key;
            tos.type = CorpsDataManager.m_iCurCorpsListType;
            NetLayer.Send(tos);
        }
    }

    private void Toc_corps_view_info(toc_corps_view_info proto)
    {
        // Passes the whole message as the only parameter to PanelCorpsView.
        UIManager.PopPanel<PanelCorpsView>(new object[] { proto}, true, this);
    }

    //响应
    protected void OnClkRespond(UnityEngine.GameObject target, PointerEventData eventData)
    {
        // A selected row is required. The apply request is sent only when the warning dialog is
        // confirmed, using the row captured at click time.
        BaseCorpsData corpInfo = m_corpsListDataGrid.SelectedData<BaseCorpsData>();
        if(corpInfo == null)
        {
            UIManager.ShowTipPanel("Please select a Corps");
            return;
        }

        string text = "Can't join another corps during preparation after you respond. \nConfirm to respond?";
        UIManager.ShowTipPanel(text, () =>
        {
            tos_corps_apply_enter tos = new tos_corps_apply_enter();
            tos.corps_id = corpInfo.corps_id;

            NetLayer.Send(tos);

        }, null, true);
    }

    protected void OnClkCorpsAdd(UnityEngine.GameObject target, PointerEventData eventData)
    {
        // Same request as OnDoubleClickCorpsList, but it is refused when the player already has a
        // corps.
        if (CorpsDataManager.m_corpsData.corps_id != 0)
        {
            UIManager.ShowTipPanel("Please quit the Corps first");
            return;
        }

        BaseCorpsData corpInfo = m_corpsListDataGrid.SelectedData<BaseCorpsData>();
        if (corpInfo == null)
        {
            UIManager.ShowTipPanel("Please select a Corps");
            return;
        }

        tos_corps_apply_enter tos = new tos_corps_apply_enter();
        tos.corps_id = corpInfo.corps_id;

        NetLayer.Send(tos);
    }

    public override void OnHide()
    {
        // Clears the flag set in OnShow.
        CorpsDataManager.m_bGetCorpsList = false;
    }

    public override void OnBack()
    {
        // Both branches show PanelMain2.
        if (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            UIManager.ShowPanel<PanelMain2>();
        }
        else
        {
            UIManager.ShowPanel<PanelMain2>();
        }
    }

    public void GoBack()
    {
        // With a "corps" parameter it returns to PanelCorps; with any other first parameter
        // nothing is shown; with no parameters it shows PanelMain2.
        if (HasParams(1))
        {
            string strBackWhichPanel = m_params[0] as string;
            if (strBackWhichPanel == "corps")
            {
                UIManager.ShowPanel<PanelCorps>();
            }
        }
        else
        {
            UIManager.ShowPanel<PanelMain2>();
        }
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {

    }
}
