/*
 * Shows the player's mentor and apprentice relations and routes to the related master panels. Init
 * looks up the child objects and attaches a Tabbar with two tabs and a DataGrid list; InitEvent,
 * which uses those fields, wires the buttons and registers for the update events. OnShow reads
 * MasterManager state to set the red dots, the find-apprentice button, the welcome-or-content view
 * and which tabs are visible. A tab change copies the matching MasterManager list into
 * ItemMasterInfo rows, puts online players before offline ones and hands the rows to the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// @brief 师徒面板
/// </summary>
public class PanelMaster : BasePanel
{
    private GameObject m_welcome;
    private GameObject m_content;
    private GameObject m_btn_privilege;
    private GameObject m_btn_task;
    private GameObject m_btn_applyList;
    private GameObject m_btn_findMaster;
    private GameObject m_btn_findApprentice;
    /// <summary>
    /// Red-dot markers placed under the apply-list and task buttons; their visibility is set only
    /// from MasterManager flags, by UpdateBubble and UpdateTaskBubble.
    /// </summary>
    private GameObject m_bubble;
    private GameObject m_task_bubble;

    private Tabbar m_tabbar;
    private Transform m_tranListContent;
    private GameObject m_tranList;
    private DataGrid m_datagrid;
    private List<ItemMasterInfo> m_itemMasterInfo;

    public PanelMaster()
    {
        SetPanelPrefabPath("master");

        AddPreLoadRes("Atlas/Master", EResType.Atlas);
    }

    public override void Init()
    {
        m_welcome = m_tran.Find("welcome").gameObject;
        m_content = m_tran.Find("content").gameObject;
        m_btn_privilege = m_tran.Find("btns/topmaster_btn").gameObject;
        m_btn_task = m_tran.Find("btns/mastertask_btn").gameObject;
        m_btn_applyList = m_tran.Find("btns/apply_list").gameObject;
        m_btn_findMaster = m_tran.Find("btns/find_master").gameObject;
        m_btn_findApprentice = m_tran.Find("btns/find_apprentice").gameObject;

        m_bubble = m_tran.Find("btns/apply_list/apply_list_bubble").gameObject;
        m_task_bubble = m_tran.Find("btns/mastertask_btn/mastertask_bubble").gameObject;

        // The tab names added here are the keys that OnShow and OnTabChange compare against, so
        // renaming one means changing all three places.
        m_tabbar = m_tran.Find("content/master_tabs").gameObject.AddComponent<Tabbar>();
        m_tabbar.AddTab("mymasterlist");
        m_tabbar.AddTab("myapprentice");

        m_tranListContent = m_tran.Find("content/ScrollRect/content");
        m_tranList = m_tran.Find("content/ScrollRect").gameObject;

        m_datagrid = m_tranListContent.gameObject.AddComponent<DataGrid>();
        m_datagrid.SetItemRender(m_tran.Find("content/ScrollRect/line").gameObject, typeof(ItemMaster));
        m_datagrid.autoSelectFirst = true;
        m_datagrid.useLoopItems = true;

    }

    public override void InitEvent()
    {

        UIEventListener.Get(m_btn_privilege).onClick = BtnPrivilege;
        UIEventListener.Get(m_btn_task).onClick = BtnTask;
        UIEventListener.Get(m_btn_applyList).onClick = BtnApplyList;
        UIEventListener.Get(m_btn_findMaster).onClick = BtnFindMaster;
        UIEventListener.Get(m_btn_findApprentice).onClick = BtnFindApprentice;
        UIEventListener.Get(m_tran.Find("tips").gameObject).onClick = delegate (GameObject param0, PointerEventData param1)
            {
                // Shows the Master entry of the rule-intro config as a multi-line tip; nothing
                // appears when that entry is missing.
                ConfigRuleIntro configRuleIntro = ConfigManager.GetConfig<ConfigRuleIntro>();
                ConfigRuleIntroLine lineIntro = configRuleIntro.GetLine("Master");
                if (lineIntro != null)
                {
                    // Turns each literal backslash-n pair in the config text into a real newline
                    // before display.
                    UIManager.ShowTipMulTextPanel(lineIntro.Content.Replace("\\n", "\n"), lineIntro.Title, 610f, 440f);
                }
            };

        // These events let a full refresh, an apply red-dot refresh or a task red-dot refresh be
        // triggered by name; UpdateView simply reruns OnShow.
        AddEventListener("ui_panelmaster_updateView", new EventCallback(UpdateView));
        AddEventListener("ui_panelmaster_applylist_bubble", new EventCallback(UpdateBubble));
        AddEventListener("proxy_daily_mission_data_updated", new EventCallback(UpdateTaskBubble));

        // List content is rebuilt only from OnTabChange, so the grid stays as it was until a tab
        // change arrives.
        m_tabbar.onTabChange += OnTabChange;
    }

    private void UpdateView()
    {
        OnShow();
    }

    public void UpdateBubble()
    {
        // Unity's object check is false for a null or destroyed object, so a call before Init or
        // after teardown does nothing.
        if (m_bubble)
        {
            m_bubble.TrySetActive(MasterManager.show_apply_list_bubble);
        }
    }

    public void UpdateTaskBubble()
    {
        if (m_task_bubble)
        {
            bool showTaskTip = MasterManager.showTaskRewardBubble();
            m_task_bubble.TrySetActive(showTaskTip);
        }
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
        UpdateBubble();
        UpdateTaskBubble();
        if (MasterManager.can_be_master)
        {
            m_btn_findApprentice.TrySetActive(true);
        }
        else
        {
            m_btn_findApprentice.TrySetActive(false);
        }

        // The welcome page and the relation content are mutually exclusive: exactly one of the two
        // is active.
        m_welcome.TrySetActive(MasterManager.needToShowWelcome());
        m_content.TrySetActive(!MasterManager.needToShowWelcome());

        // A tab is visible only when its list has entries; with both lists empty neither tab is
        // shown and no ShowTab call is made.
        m_tabbar.VisibleTab("mymasterlist", MasterManager.flushList_master_mate.Count > 0);
        m_tabbar.VisibleTab("myapprentice", MasterManager.flushList_apprentice.Count > 0);
        if (MasterManager.flushList_apprentice.Count > 0)
        {
            m_tabbar.ShowTab("myapprentice");
        }
        // This ShowTab call comes after the apprentice one, so when both lists have entries the
        // master tab is the one requested last.
        if (MasterManager.flushList_master_mate.Count > 0)
        {
            m_tabbar.ShowTab("mymasterlist");
        }
    }

    public override void Update()
    {

    }

    private void FlushMasterMateList()
    {
        FlushList(new List<Master_Friend_Data>(MasterManager.flushList_master_mate));
    }

    private void FlushApprenticeList()
    {
        FlushList(new List<Master_Friend_Data>(MasterManager.flushList_apprentice));
    }

    /// <summary>
    /// Wraps each Master_Friend_Data in an ItemMasterInfo that carries both the raw record and its
    /// friend data with the styled flag set, orders the rows, then replaces the grid data; an empty
    /// input yields an empty grid and no selection, otherwise row 0 is selected.
    /// </summary>
    private void FlushList(List<Master_Friend_Data> dataList)
    {
        List<ItemMasterInfo> list = new List<ItemMasterInfo>();
        for (int i = 0; i < dataList.Count; i++)
        {
            ItemMasterInfo info = new ItemMasterInfo();
            info.m_friend_info.m_data = dataList[i]._data;
            info.m_friend_info.m_isStyle = true;
            info.m_master_friend_data = dataList[i];
            list.Add(info);
        }
        SortList(list);
        if (list.Count > 0)
        {
            m_datagrid.Data = list.ToArray();
            m_itemMasterInfo = list;
        }
        else
        {
            m_datagrid.Data = new object[0];
        }

        if (m_datagrid.Data.Length > 0)
        {
            m_datagrid.Select(0);
        }
    }

    /// <summary>
    /// Reorders the list in place as a stable partition: every entry whose friend state is not
    /// OFFLINE goes first, keeping relative order within each group. Example: [A offline, B online,
    /// C offline, D online] becomes [B, D, A, C].
    /// </summary>
    public void SortList(List<ItemMasterInfo> list)
    {
        List<ItemMasterInfo> online = new List<ItemMasterInfo>();
        List<ItemMasterInfo> offline = new List<ItemMasterInfo>();
        for (int i = 0; i < list.Count; ++i)
        {
            if (FriendModel.GetState(list[i].m_friend_info.m_data) == FRIEND_STATE.OFFLINE)
            {
                offline.Add(list[i]);
            }
            else
            {
                online.Add(list[i]);
            }
        }

        list.Clear();

        for (int i = 0; i < online.Count; ++i)
        {
            list.Add(online[i]);
        }

        for (int i = 0; i < offline.Count; ++i)
        {
            list.Add(offline[i]);
        }
    }

    private void OnTabChange(string tabName)
    {
        if (tabName == "mymasterlist")
        {
            // 师徒关系
            FlushMasterMateList();
        }
        else if (tabName == "myapprentice")
        {
            FlushApprenticeList();
        }
    }

    private void BtnPrivilege(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelMasterPrivilege>();
    }

    private void BtnTask(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelMasterTask>();
    }

    private void BtnApplyList(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelMasterApply>();
    }

    private void BtnFindMaster(GameObject target, PointerEventData eventData)
    {
        // Opens the recommendation panel with true; BtnFindApprentice opens the same panel with
        // false.
        UIManager.PopPanel<PanelMasterRecommend>(new object[] { true });
    }

    private void BtnFindApprentice(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelMasterRecommend>(new object[] { false });
    }

}
