/*
 * Battle-record browser panel. The toggles, honor-title arrows and page arrows each change local
 * state and then send tos_record_history_list with the current game type, honor level and page.
 * FightVideoCache stores the reply and calls UpdateViewInfo only while this panel is open.
 * UpdateViewInfo copies the page, total, level and game type back from the reply and hands its
 * list to a DataGrid of FightVideoItem rows. Local values are therefore overwritten by whatever
 * the server returns.
 */
using UnityEngine;
using UnityEngine.UI;
using 졶;

/// <summary>
/// 战况回顾
/// </summary>
public class PanelFightVideo : BasePanel
{
    Toggle m_ToggleRank;  //段位赛 toggle
    Toggle m_ToggleCorpsMatch;  //军团赛 toggle
    RectTransform m_rect;
    RectTransform m_VBScrollBar;
    DataGrid m_dataGrid;

    GameObject m_honorTitleGo; //称号GO
    Text m_honorName;  //称号
    GameObject m_honorPrev;
    GameObject m_honorNext;
    /// <summary>
    /// Sent as the level field of each request; the honor arrows keep it within 1..SCORE_TITLE_LEN.
    /// </summary>
    int m_curHonorId = 0;

    GameObject m_pagePrev;  //上一页按钮
    GameObject m_pageNext; //下一页按钮
    Text m_page; // 当前页码
    int m_curPage = 1;
    /// <summary>
    /// UpdateViewInfo keeps this at 1 or more, so the page arrows always have a valid upper bound.
    /// </summary>
    int m_totalPage = 1;

    string m_fightType;

    /// <summary>
    /// Upper bound for m_curHonorId. At 6, another next click leaves it at 6 and still sends the
    /// request.
    /// </summary>
    readonly int SCORE_TITLE_LEN = 6;

    public PanelFightVideo()
    {
        SetPanelPrefabPath("UI/FightVideo/PanelFightVideo");
        AddPreLoadRes("UI/FightVideo/PanelFightVideo", EResType.UI);
        AddPreLoadRes("Atlas/FightVideo", EResType.Atlas);
    }

    public override void Init()
    {
        m_ToggleRank = m_tran.Find("ToggleGroup/ToggleRank").GetComponent<Toggle>();
        m_ToggleCorpsMatch = m_tran.Find("ToggleGroup/ToggleCorpsMatch").GetComponent<Toggle>();

        m_dataGrid = m_tran.Find("frame/RankItemList/ScrollView/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_dataGrid.transform.Find("VideoItem").gameObject, typeof(FightVideoItem));
        m_rect = m_dataGrid.transform.parent.GetComponent<RectTransform>();

        m_honorTitleGo = m_tran.Find("titlebg").gameObject;
        m_honorName = m_honorTitleGo.transform.Find("honorName").GetComponent<Text>();
        m_honorPrev = m_honorTitleGo.transform.Find("prev").gameObject;
        m_honorNext = m_honorTitleGo.transform.Find("next").gameObject;

        m_pagePrev = m_tran.Find("page/prev").gameObject;
        m_pageNext = m_tran.Find("page/next").gameObject;
        m_page = m_tran.Find("page/page").GetComponent<Text>();

        m_VBScrollBar = m_tran.Find("frame/RankItemList/VBScrollBar").GetComponent<RectTransform>();
    }

    public override void InitEvent()
    {
        젒.Get(m_ToggleRank.gameObject).졶(onToggleClick);
        젒.Get(m_ToggleCorpsMatch.gameObject).졶(onToggleClick);

        젒.Get(m_honorPrev).졶(honorChange);
        젒.Get(m_honorNext).졶(honorChange);

        젒.Get(m_pagePrev).졶(onPageChange);
        젒.Get(m_pageNext).졶(onPageChange);
    }

    /// <summary> 点击翻页回调</summary>
    private void onPageChange(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (target.name == m_honorPrev.name)
        {
            // The page stays within 1..m_totalPage. For example, on page 3 of 3 the next branch
            // leaves it at 3, yet the request is still sent.
            if (m_curPage > 1)
                --m_curPage;
        }
        else
        {
            if (m_curPage < m_totalPage)
                ++m_curPage;
        }
        NetClient.Send(new tos_record_history_list { game_type = m_fightType, level = m_curHonorId, page = m_curPage });
    }
    /// <summary> 点击查看称号变动回调 </summary>
    private void honorChange(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (target.name == m_honorPrev.name)
        {
            if (m_curHonorId > 1)
                --m_curHonorId;
        }
        else
        {
            if (m_curHonorId < SCORE_TITLE_LEN)
                ++m_curHonorId;
        }
        NetClient.Send(new tos_record_history_list { game_type = m_fightType, level = m_curHonorId, page = m_curPage });
    }

    /// <summary> 切换toggle的回调 </summary>
    private void onToggleClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Switching tabs always restarts at page 1 but keeps the current honor level.
        m_curPage = 1;
        if (target.name == m_ToggleRank.name)
        {
            m_honorTitleGo.TrySetActive(true);
            // With the honor title bar shown, the list and its scroll bar sit lower and are 45
            // units shorter (317 versus 362) than in the other tab.
            m_rect.anchoredPosition = new Vector3(136, -33, 0);
            m_rect.sizeDelta = new Vector2(932, 317);

            m_VBScrollBar.anchoredPosition = new Vector3(598, -35, 0);
            m_VBScrollBar.sizeDelta = new Vector2(6, 317);
        }
        else
        {
            m_honorTitleGo.TrySetActive(false);
            m_rect.anchoredPosition = new Vector3(136, -11, 0);
            m_rect.sizeDelta = new Vector2(932, 362);

            m_VBScrollBar.anchoredPosition = new Vector3(598, -12, 0);
            m_VBScrollBar.sizeDelta = new Vector2(6, 362);
        }
        NetClient.Send(new tos_record_history_list { game_type = m_fightType, level = m_curHonorId, page = m_curPage });
    }

    public override void OnShow()
    {
        m_page.text = "1/1";
        // This range-0 name stays until a reply carries a level above 0, because UpdateViewInfo
        // replaces it only in that case.
        m_honorName.text = ConfigManager.GetConfig<ConfigScoreTitle>().GetRangeName(0);
        // The starting level is derived from the player's honor value through
        // FightVideoCache.GetScoreTitle.
        m_curHonorId = FightVideoCache.GetScoreTitle().range;
        NetClient.Send(new tos_record_history_list { game_type = m_fightType, level = m_curHonorId, page = m_curPage });
    }

    public void UpdateViewInfo()
    {
        toc_record_history_list data = FightVideoCache.GetRecordData();
        m_fightType = data.game_type;
        m_curPage = data.page;
        // A reply with total_page 0 still shows a total of 1; page 1 with total 0 displays "1/1".
        m_totalPage = data.total_page > 0 ? data.total_page : 1;
        m_curHonorId = data.level;

        m_page.text = m_curPage + "/" + m_totalPage;
        if (m_curHonorId > 0)
            m_honorName.text = ConfigManager.GetConfig<ConfigScoreTitle>().GetRangeName(m_curHonorId);
        m_dataGrid.Data = data.list;
    }

    public override void OnHide()
    {
    }
    public override void OnBack()
    {
        // Leaving this panel clears the playing flag that FightVideoItem and the team-info panel
        // set.
        FightVideoCache.m_isPlaying = false;
    }
    public override void OnDestroy()
    {
    }
    public override void Update()
    {

    }
}
