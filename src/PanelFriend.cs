/*
 * Shows the player's social lists (friends, friend applications, recommendations, blacklist and
 * recent players) in one shared DataGrid, and runs actions on the selected row. Init finds the tab
 * toggles, action buttons and labels under the panel transform, then attaches a looping DataGrid
 * and a Tabbar. InitEvent, which uses fields Init sets such as m_datagrid and dropTarget, wires
 * tab clicks and model change events to refresh methods. Each list refresh goes through
 * FlushStyle1List: it wraps a copy of a FriendModel list into FriendInfo rows, puts online entries
 * first, fills the grid and records the first row as m_curSelected. The action handlers and
 * DoOption all act on m_curSelected, and several return early when m_isListEmpty is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelFriend : BasePanel
{
    /// <summary>
    /// Open master level
    /// </summary>
    public const int LEVEL_OPEN_MASTAR = 5;
    /// <summary>
    /// Per-tab item lists, created empty in Init and passed to the refresh for their tab;
    /// CheckApply tests m_listRely only for being empty.
    /// </summary>
    private List<ItemFriend> m_listFriend;
    private List<ItemFriend> m_listRecommand;
    private List<ItemFriend> m_listRely;
    private List<ItemFriend> m_listBlack;
    private List<ItemFriend> m_listRecent;
    /// <summary>
    /// The isOn state of these toggles decides which lists the change listeners rebuild, since only
    /// the tab that is showing is refreshed.
    /// </summary>
    private Toggle m_toggleFriend;
    private Toggle m_toggleFBFriend;
    private Toggle m_toggleReply;
    private Toggle m_toggleRecommand;
    private Toggle m_toggleBlack;
    private Toggle m_toggleMaster;
    private Toggle m_toggleMasterNew;
    private Toggle m_toggleFamily;
    private Toggle m_toggleRecent;
    private Transform m_tranParentView;
    private Transform m_transBtnParent;

    private GameObject m_goFindFriend;
    private GameObject m_goLookOver;
    private GameObject m_goFollow;
    private GameObject m_goToBlack;
    private GameObject m_goChat;
    private GameObject m_goIgnore;
    private GameObject m_goAgree;
    private GameObject m_goAllAdd;
    private GameObject m_goAdd;
    private GameObject m_goRemove;
    private GameObject m_goDelete;

    private GameObject m_friend;
    private GameObject m_goView;
    private Image m_friTri;
    private GameObject m_list;
    private Text m_textOnlineRate;
    private Text m_masterOnlineRate;
    /// <summary>
    /// Row the action handlers act on; set by SetCurItem on grid selection, by FlushStyle1List to
    /// the first row after a refill, and by DoOption before it dispatches.
    /// </summary>
    private p_friend_data m_curSelected;
    /// <summary>
    /// Starting local position of the scroll list, stored once in Init.
    /// </summary>
    private Vector3 m_loc;
    /// <summary>
    /// Open state of the friend list, set true in Init and flipped by friendshow, which uses it to
    /// pick the arrow's rotation direction.
    /// </summary>
    private bool m_friendopen = false;
    private bool m_studentopen = false;
    private Text m_friendnum;
    private Text m_friendtext;
    private Text m_applytext;
    private Text m_recotext;
    private Text m_blacktext;
    private Text m_familytext;
    private GameObject m_bubble;
    private GameObject m_master_bubble;
    private bool m_hasapply = false;
    private bool m_hasselect = false;
    /// <summary>
    /// True only while the blacklist is the list in the grid; Toc_player_del_black uses it to
    /// decide whether to rebuild.
    /// </summary>
    private bool m_isblack = false;
    /// <summary>
    /// Set by FlushStyle1List from the source list's count, so after an empty refill m_curSelected
    /// may still hold a row from an earlier list; handlers check this flag first.
    /// </summary>
    private bool m_isListEmpty = false;
    /// <summary>
    /// Copied into each FriendInfo's tags when rows are built, so it has to be set before a refresh
    /// for the rows to carry the right tab type.
    /// </summary>
    private FriendTagsType m_currentTagsType;
    private DataGrid m_datagrid;
    public GameObject dropTarget;
    private Tabbar m_tabbar;
    private GameObject m_btnCloseFriend;
    private GameObject m_closeFriendBubble;
    /// <summary>
    /// Last non-empty row list put into the grid; an empty refill leaves it unchanged.
    /// SetSelectedItem looks up indexes in it.
    /// </summary>
    private List<FriendInfo> m_friendList;

    public PanelFriend()
    {
        // Registers the prefab and preloads its atlases, plus the two panels that Init later
        // embeds as tab views.
        SetPanelPrefabPath("UI/Friend/PanelFriend");
        AddPreLoadRes("UI/Friend/PanelFriend", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        this.AddPreLoadPanel<PanelMaster>();
        this.AddPreLoadPanel<PanelFriendFb>();
    }

    public override void Init()
    {
        m_isblack = false;
        m_hasselect = false;
        m_listFriend = new List<ItemFriend>();
        m_listRecommand = new List<ItemFriend>();
        m_listBlack = new List<ItemFriend>();
        m_listRecent = new List<ItemFriend>();
        m_listRely = new List<ItemFriend>();
        m_friendopen = true;
        m_studentopen = false;
        m_hasapply = false;
        m_bubble = m_tran.Find("frame/left/tabs/friendreply/friendreply_bubble").gameObject;
        m_master_bubble = m_tran.Find("frame/left/tabs/ToggleMaster/ToggleMaster_bubble").gameObject;
        m_toggleFriend = m_tran.Find("frame/left/tabs/friendlist").GetComponent<Toggle>();
        m_toggleFBFriend = m_tran.Find("frame/left/tabs/ToggleFB").GetComponent<Toggle>();
        m_toggleReply = m_tran.Find("frame/left/tabs/friendreply").GetComponent<Toggle>();
        m_toggleRecommand = m_tran.Find("frame/left/tabs/friendrecommand").GetComponent<Toggle>();
        m_toggleRecent = m_tran.Find("frame/left/tabs/Recentlist").GetComponent<Toggle>();
        m_toggleBlack = m_tran.Find("frame/left/tabs/blacklist").GetComponent<Toggle>();
        m_toggleMaster = m_tran.Find("frame/left/tabs/masterlist").GetComponent<Toggle>();
        // The older master tab is hidden here, yet its label is still fetched below as
        // m_masterOnlineRate.
        m_toggleMaster.gameObject.TrySetActive(false);
        m_toggleMasterNew = m_tran.Find("frame/left/tabs/ToggleMaster").GetComponent<Toggle>();


        m_toggleFamily = m_tran.Find("frame/left/tabs/familylist").GetComponent<Toggle>();

        m_friendtext = m_tran.Find("frame/left/tabs/friendlist/Label").GetComponent<Text>();
        m_applytext = m_tran.Find("frame/left/tabs/friendreply/Label").GetComponent<Text>();
        m_recotext = m_tran.Find("frame/left/tabs/friendrecommand/Label").GetComponent<Text>();
        m_blacktext = m_tran.Find("frame/left/tabs/blacklist/Label").GetComponent<Text>();
        m_masterOnlineRate = m_tran.Find("frame/left/tabs/masterlist/Label").GetComponent<Text>();
        m_tranParentView = m_tran.Find("frame/left/ScrollRect/content");
        m_list = m_tran.Find("frame/left/ScrollRect").gameObject;
        m_transBtnParent = m_tran.Find("frame/right/buttonlist");
        m_goFindFriend = m_tran.Find("frame/right/findfriend").gameObject;
        m_goLookOver = m_tran.Find("frame/right/lookover").gameObject;
        m_goFollow = m_tran.Find("frame/right/follow").gameObject;
        m_goToBlack = m_tran.Find("frame/right/toblack").gameObject;
        m_goChat = m_tran.Find("frame/right/chat").gameObject;
        m_goIgnore = m_tran.Find("frame/right/ignore").gameObject;
        m_goAgree = m_tran.Find("frame/right/agree").gameObject;
        m_goAllAdd = m_tran.Find("frame/right/alladd").gameObject;
        m_goAdd = m_tran.Find("frame/right/add").gameObject;
        m_goRemove = m_tran.Find("frame/right/remove").gameObject;
        m_goDelete = m_tran.Find("frame/right/delete").gameObject;
        // Points at the same Label as m_friendtext, so the "Friends x/y" text written by
        // FlushOnlienFriendNum replaces the friend tab's caption.
        m_textOnlineRate = m_tran.Find("frame/left/tabs/friendlist/Label").GetComponent<Text>();
        m_familytext = m_tran.Find("frame/left/tabs/familylist/Label").GetComponent<Text>();
        // The grid is added at runtime on the scroll content; each row is cloned from the "line"
        // template and driven by ItemFriend, with loop items reused while scrolling and the first
        // item auto-selected.
        m_datagrid = m_tranParentView.gameObject.AddComponent<DataGrid>();
        m_datagrid.SetItemRender(m_tran.Find("frame/left/ScrollRect/line").gameObject, typeof(ItemFriend));
        m_datagrid.autoSelectFirst = true;
        m_datagrid.useLoopItems = true;
        m_loc = m_list.transform.localPosition;
        // Starts on the friend tab; m_currentTagsType is set to match so the rows built next are
        // tagged Friend.
        m_toggleFriend.isOn = true;
        m_currentTagsType = FriendTagsType.Friend;
        dropTarget = m_tran.Find("dropTarget").gameObject;

        m_btnCloseFriend = m_tran.Find("frame/left/closefriend").gameObject;
        m_closeFriendBubble = m_tran.Find("frame/left/closefriend/bubble").gameObject;
        // Fills the grid before the Tabbar exists; like every refresh, this does nothing if a drop
        // list is open.
        FlushFriendList();
        FriendInit();
        // Tabs with a null view share the single DataGrid, while the last two embed PanelMaster
        // and PanelFriendFb. Tab index 0 is friendlist, which OnShow opens by index.
        m_tabbar = m_tran.Find("frame/left/tabs").gameObject.AddComponent<Tabbar>();
        m_tabbar.AddTab("friendlist", (GameObject)null);
        m_tabbar.AddTab("friendreply", (GameObject)null);
        m_tabbar.AddTab("friendrecommand", (GameObject)null);
        m_tabbar.AddTab("blacklist", (GameObject)null);
        m_tabbar.AddTab("Recentlist", (GameObject)null);
        m_tabbar.AddTab("ToggleMaster", AddView<PanelMaster>());
        m_tabbar.AddTab("ToggleFB", AddView<PanelFriendFb>());
        // The Facebook tab shows only when the server config flag fb_relation_open is set.
        m_toggleFBFriend.gameObject.TrySetActive(GlobalConfig.serverValue.fb_relation_open);
    }

    private void friendshow(GameObject target, PointerEventData eventData)
    {
        // Flips the open flag, turns the arrow 90 degrees in the direction that flag gives, then
        // toggles the list's active state independently of the flag.
        m_friendopen = !m_friendopen;
        RotateTri(m_friTri, m_friendopen);

        m_list.TrySetActive(!m_list.activeSelf);
    }

    private void studentshow(GameObject target, PointerEventData eventData)
    {
        m_studentopen = !m_studentopen;
    }

    public override void InitEvent()
    {
        // Each tab click hides any drop list and rebuilds the grid for that tab; the FB and new
        // master tabs instead empty the grid, because their views are embedded panels.
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/friendlist")).AddPointerClick(OnClickShowFriendList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/friendreply")).AddPointerClick(OnClickShowReplyList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/friendrecommand")).AddPointerClick(OnClickShowRecommandList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/blacklist")).AddPointerClick(OnClickShowBlackList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/masterlist")).AddPointerClick(OnClickShowMasterList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/familylist")).AddPointerClick(OnClickShowFamilyList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/Recentlist")).AddPointerClick(OnClickShowRecentList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/ToggleMaster")).AddPointerClick(OnClickShowNewMasterList);
        UGUIClickHandler.Get(m_tran.Find("frame/left/tabs/ToggleFB")).AddPointerClick(OnClickShowFbFriendList);
        UGUIClickHandler.Get(m_tran.Find("findBtn")).AddPointerClick(OnClickFindFriend);
        UGUIClickHandler.Get(m_tran.Find("btnback")).AddPointerClick((param0, param1) =>
        {
            UIManager.ShowPanel<PanelMain2>();
        });


        // The drop target is a full-area catcher: clicking it closes the drop list and hides the
        // catcher.
        UGUIClickHandler.Get(dropTarget).AddPointerClick(OnDropClick);
        UGUIClickHandler.Get(m_btnCloseFriend).AddPointerClick((param0, param1) =>
        {
            UIManager.PopPanel<PanelCloseFriendInfo>(null, true);
        });

        // Grid selection routes into SetCurItem, which keeps m_curSelected and the delete and
        // blacklist buttons in step with the chosen row.
        m_datagrid.onItemSelected += SetCurItem;
        AddEventListener("ui_relation_data_change", new EventCallback(OnFriendDataUpdate));
        // Two handlers listen to the same bubble event, one for the apply bubbles and one for the
        // master bubble.
        AddEventListener("ui_bubble_change", new EventCallback(UpdateBubble));
        AddEventListener("ui_bubble_change", new EventCallback(UpdateMasterBubble));
        AddEventListener("ui_relation_rcmnd_change", new EventCallback(UpdateRcnmdList));
        AddEventListener("ui_relation_apply_change", new EventCallback(UpdateApplyList));
        AddEventListener("ui_relation_black_change", new EventCallback(UpdateBlackList));
        AddEventListener("ui_relation_friend_change", new EventCallback(UpdateFriendList));
    }

    /// <summary>
    /// Counts are refreshed on every change, but the list is rebuilt only when its tab is showing,
    /// so a hidden tab picks up new data when it is clicked.
    /// </summary>
    void UpdateRcnmdList()
    {
        FlushOnlienFriendNum();
        if (m_toggleRecommand.isOn) FlushRecommandList();
    }

    void UpdateBlackList()
    {
        FlushOnlienFriendNum();
        if (m_toggleBlack.isOn) FlushBlackList();
    }

    /// <summary>
    /// A friend change can affect both the friend list and the recent list, so either is rebuilt if
    /// its tab is showing.
    /// </summary>
    void UpdateFriendList()
    {
        FlushOnlienFriendNum();
        if (m_toggleFriend.isOn) FlushFriendList();
        if (m_toggleRecent.isOn) FlushRecentList();
    }

    void UpdateApplyList()
    {
        FlushOnlienFriendNum();
        if (m_toggleReply.isOn) FlushReplyList();
    }


    private void OnDropClick(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        dropTarget.TrySetActive(false);
    }

    /// <summary>
    /// The Unity object test skips m_bubble if it is missing or destroyed; m_closeFriendBubble is
    /// set without that test.
    /// </summary>
    public void UpdateBubble()
    {
        if (m_bubble)
        {
            m_bubble.TrySetActive(GameCore.BubbleManager.HasBubble("FriendApply"));
        }
        m_closeFriendBubble.TrySetActive(GameCore.BubbleManager.HasBubble("CloseFriendApply"));
    }

    public void UpdateMasterBubble()
    {
        if (m_master_bubble)
        {
            // The master bubble lights up when there is a pending master application or a pending
            // master task.
            m_master_bubble.TrySetActive(GameCore.BubbleManager.HasBubble("MasterApply") || GameCore.BubbleManager.HasBubble("MasterTask"));
        }
    }

    /// <summary>
    /// A null selection is ignored and leaves m_curSelected as it was. The object is cast with as
    /// to FriendInfo, so grid data of another type would fail on the next line.
    /// </summary>
    public void SetCurItem(object renderdata)
    {
        if (renderdata != null)
        {
            var item = renderdata as FriendInfo;
            m_curSelected = item.m_data;

            // Delete and blacklist buttons are shown only for rows whose IsMaster is 0.
            if (item.IsMaster != 0)
            {
                m_goDelete.gameObject.TrySetActive(false);
                m_goToBlack.gameObject.TrySetActive(false);
            }
            else
            {
                m_goDelete.gameObject.TrySetActive(true);
                m_goToBlack.gameObject.TrySetActive(true);
            }
        }
    }

    public override void OnShow()
    {
        // The new master tab needs role level 5 or more: level 4 hides it, level 5 shows it.
        m_toggleMasterNew.gameObject.TrySetActive(RoleManager.Get().level >= LEVEL_OPEN_MASTAR);
        UpdateBubble();
        // Overrides the apply bubble UpdateBubble just set, using whether the fan list has any
        // entries.
        m_bubble.TrySetActive(FriendModel.m_fanList.Count > 0);
        UpdateMasterBubble();
        m_toggleFriend.isOn = true;
        // Every show resets to the friend tab and rebuilds it from cached model data, then sends
        // the master and friend list requests; the replies reach the panel through the listeners
        // added in InitEvent.
        m_tabbar.ShowTab(0, null, false);
        m_currentTagsType = FriendTagsType.Friend;
        FlushFriendList();
        UIManager.HideDropList();
        dropTarget.TrySetActive(false);
        m_btnCloseFriend.TrySetActive(true);
        MasterManager.Send_tos_master_list();
        MasterManager.Send_tos_master_info();
        FriendModel.RequestFriendList(true);
    }

    public override void OnHide()
    {
        // Restores the hall's add-teammate button when the panel hides.
        PanelHall.m_addTeammate.TrySetActive(true);
    }

    public override void OnBack()
    {
        UIManager.ShowPanel<PanelSocity>();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Rotate is relative, so each call turns the arrow a further 90 degrees about z; calls that
    /// alternate true and false keep it switching between two orientations.
    /// </summary>
    public void RotateTri(Image tri, bool bo)
    {
        if (bo)
            tri.transform.Rotate(0, 0, -90);
        else
            tri.transform.Rotate(0, 0, 90);
    }

    /// <summary>
    /// Does not set m_currentTagsType, so rows take whatever tab type the caller left; the label
    /// counts are refreshed first.
    /// </summary>
    private void FlushFriendList()
    {
        m_isblack = false;
        FlushOnlienFriendNum();
        FlushStyle1List(new List<p_friend_data>(FriendModel.m_friendList), m_listFriend);
    }

    private void FlushMasterList()
    {
        m_isblack = false;
        FlushMasterList(new List<p_friend_data>(FriendModel.m_friendList), m_listFriend);
    }

    /// <summary>
    /// The family list is built from the same friend data as the friend list, with
    /// m_currentTagsType set to Family by its click handler.
    /// </summary>
    private void FlushFamilyList()
    {
        m_isblack = false;
        FlushOnlienFriendNum();
        FlushStyle1List(new List<p_friend_data>(FriendModel.m_friendList), m_listFriend);
    }

    private void FlushRecommandList()
    {
        m_isblack = false;
        m_currentTagsType = FriendTagsType.Recommend;
        FlushStyle1List(new List<p_friend_data>(FriendModel.m_rcmndList), m_listRecommand);
    }

    private void FlushReplyList()
    {
        m_currentTagsType = FriendTagsType.Apply;
        m_isblack = false;
        // Type 1 marks rows as applications; any nonzero type turns off m_isStyle in
        // FlushStyle1List.
        FlushStyle1List(new List<p_friend_data>(FriendModel.m_fanList), m_listRely, 1);
    }

    private void FlushBlackList()
    {
        m_isblack = true;
        m_currentTagsType = FriendTagsType.BlackList;
        // Type 2 marks blacklist rows, and m_isblack lets the unblock reply know this list is
        // showing.
        FlushStyle1List(new List<p_friend_data>(FriendModel.m_blackList), m_listBlack, 2);
    }

    private void FlushRecentList()
    {
        m_isblack = false;
        m_currentTagsType = FriendTagsType.Recent;
        FlushStyle1List(new List<p_friend_data>(FriendModel.m_recentPlayer), m_listRecent);
    }

    private void FlushMasterList(List<p_friend_data> dataList, List<ItemFriend> itemList, int type = 0)
    {

    }

    /// <summary>
    /// Shared builder for every list tab. When a drop list is visible it returns at once, so the
    /// grid, the selection and m_isListEmpty all keep their old values.
    /// </summary>
    private void FlushStyle1List(List<p_friend_data> dataList, List<ItemFriend> itemList, int type = 0)
    {
        if (UIManager.DropListVisible == true)
            return;

        // Type 0 rows get m_isStyle true and nonzero types false; type is also stored in m_des.
        // For example, a blacklist refresh (type 2) gives m_isStyle false and m_des 2.
        bool isStyle = true;
        if (type != 0) isStyle = false;
        List<FriendInfo> showList = new List<FriendInfo>();
        for (int i = 0; i < dataList.Count; i++)
        {
            FriendInfo info = new FriendInfo();
            info.m_data = dataList[i];
            info.m_isStyle = isStyle;
            info.m_des = type;
            info.tags = m_currentTagsType;
            showList.Add(info);
        }

        // Online rows are moved ahead of offline ones before display, with order kept inside each
        // group.
        SortList(showList);

        if (showList.Count != 0)
        {
            m_datagrid.Data = showList.ToArray();
            m_friendList = showList;
        }
        else
        {
            // An empty list clears the grid but leaves m_friendList pointing at the previous rows.
            m_datagrid.Data = new object[] { };
        }
        m_hasselect = false;
        // After a refill the first row becomes the selection; if the grid is empty, m_curSelected
        // is not cleared.
        if (m_datagrid.Data.Length > 0)
        {
            m_datagrid.Select(0);
            FriendInfo info = m_datagrid.Data[0] as FriendInfo;
            m_curSelected = info.m_data;
        }

        // dataList and the row list have the same count, so this flag mirrors whether the grid was
        // just filled with anything.
        if (dataList.Count == 0) m_isListEmpty = true;
        else m_isListEmpty = false;
    }

    private void FriendInit()
    {
    }

    private void UnFriendInit()
    {
    }

    private void OnClickShowFriendList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        m_currentTagsType = FriendTagsType.Friend;
        FriendInit();
        FlushFriendList();
        // The close-friend button is shown only while the friend tab is active; every other tab
        // handler hides it.
        m_btnCloseFriend.TrySetActive(true);
    }

    private void OnClickShowReplyList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        m_currentTagsType = FriendTagsType.Apply;
        UnFriendInit();
        FlushReplyList();
        m_btnCloseFriend.TrySetActive(false);
    }

    private void OnClickShowRecommandList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        UnFriendInit();
        // The tab type is set before the refresh so the rows are tagged Recommend;
        // RequestRcmndList is passed false.
        m_currentTagsType = FriendTagsType.Recommend;
        if (!FriendModel.RequestRcmndList(false))
        {
            FlushRecommandList();
        }
        FlushRecommandList();
        m_btnCloseFriend.TrySetActive(false);
    }

    private void OnClickShowRecentList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        UnFriendInit();
        m_currentTagsType = FriendTagsType.Recent;
        FlushRecentList();
        m_btnCloseFriend.TrySetActive(false);
    }

    private void OnClickShowNewMasterList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        // The embedded master view replaces the grid's content, so the shared grid is emptied to
        // keep stale rows from showing underneath.
        if (m_datagrid) m_datagrid.Data = new object[] { };
        m_btnCloseFriend.TrySetActive(false);
    }

    private void OnClickShowFbFriendList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        if (m_datagrid) m_datagrid.Data = new object[] { };
    }

    private void OnClickShowMasterList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        m_currentTagsType = FriendTagsType.Master;
        FlushMasterList();
        m_btnCloseFriend.TrySetActive(false);
    }

    private void OnClickShowFamilyList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        m_currentTagsType = FriendTagsType.Family;
        FlushFamilyList();
        m_btnCloseFriend.TrySetActive(false);
    }

    /// <summary>
    /// Leaves the tag to FlushBlackList, which sets BlackList itself.
    /// </summary>
    private void OnClickShowBlackList(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        UnFriendInit();
        FlushBlackList();
        m_btnCloseFriend.TrySetActive(false);
    }

    private void OnClickView(GameObject target, PointerEventData eventData)
    {
        if (m_isListEmpty) return;
    }

    private void OnClickFindFriend(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        UIManager.PopPanel<PanelFindFriend>(null, true, this);
    }

    private void OnClickLookOver(GameObject target, PointerEventData eventData)
    {
        // Asks the model to fetch the selected player's profile by id.
        if (m_isListEmpty) return;
        FriendModel.GetViewPlayerById(m_curSelected.player_id);
    }

    private void Toc_player_view_player(toc_player_view_player data)
    {
    }

    private void OnClickDelete(GameObject target, PointerEventData eventData)
    {
        if (m_isListEmpty) return;
        // The row's name is put into a rich-text color tag in the confirm text. SureDelete reads
        // m_curSelected only when confirmed, so it deletes whatever row is selected at that
        // moment.
        UIManager.ShowTipPanel(
          "It will clear Intimacy and cancel your relationship. Are you sure to delete <Color='#996600'>"
          + m_curSelected.name + " </Color> friend?",
          SureDelete,
          CancelDelete);
    }

    private void SureDelete()
    {
        FriendModel.DelFriend(m_curSelected.player_id);
    }

    private void CancelDelete()
    {
    }

    private void OnClickFollow(GameObject target, PointerEventData eventData)
    {
        if (m_isListEmpty) return;
    }

    private void OnClickToBlack(GameObject target, PointerEventData eventData)
    {
        if (m_isListEmpty) return;
        // Same confirm pattern as delete, reusing CancelDelete as the cancel callback; SureBlack
        // sends the blacklist request for the row selected at confirm time.
        UIManager.ShowTipPanel("Are you sure you want to add <Color='#996600'> " + m_curSelected.name + " </Color>to Blacklist?",
          SureBlack, CancelDelete);
    }
    private void SureBlack()
    {
        FriendModel.AddBlackList(m_curSelected.player_id);
    }

    /// <summary>
    /// A row that has just been blacklisted is removed from the friend data, so the friend list is
    /// rebuilt.
    /// </summary>
    private void Toc_player_add_black(toc_player_add_black data)
    {
        FlushFriendList();
    }

    private void OnClickChat(GameObject target, PointerEventData eventData)
    {
        if (m_isListEmpty) return;
        // Builds a private-chat record from the selected row and opens the small chat panel with
        // it; the online flag is always set to true here, and the friend flag comes from the
        // model.
        bool isFriend = FriendModel.IsFriend(m_curSelected.player_id);
        졶.젘 friend_info = new 졶.젘();
        friend_info.m_iPlayerId = m_curSelected.player_id;
        friend_info.m_strName = m_curSelected.name;
        friend_info.m_iSex = m_curSelected.sex;
        friend_info.m_iLevel = m_curSelected.level;
        friend_info.m_bOnline = true;
        friend_info.m_isFriend = isFriend;
        friend_info.m_iHead = m_curSelected.icon;
        ChatMsgTips tip = new ChatMsgTips();
        tip.m_rcd = friend_info;
        tip.m_eChannel = CHAT_CHANNEL.CC_PRIVATE;
        object[] data = new object[] { tip };
        UIManager.PopChatPanel<PanelChatSmall>(data, false, this);
    }
    /// <summary>
    /// Unlike the other row actions, ignore and agree send their requests directly and do not check
    /// m_isListEmpty.
    /// </summary>
    private void OnClickIgnore(GameObject target, PointerEventData eventData)
    {
        tos_player_refuse_fan refFan = new tos_player_refuse_fan();
        refFan.fan_id = m_curSelected.player_id;
        NetLayer.Send(refFan);
    }

    private void OnClickAgree(GameObject target, PointerEventData eventData)
    {
        tos_player_agree_fan agree = new tos_player_agree_fan();
        agree.fan_id = m_curSelected.player_id;
        NetLayer.Send(agree);
    }

    private void OnClickAllAdd(GameObject target, PointerEventData eventData)
    {
        // Loops over a snapshot of the recommendation list, so the loop stays fixed even if the
        // model list is replaced while adding, as Toc_player_add_friend does.
        var list = new List<p_friend_data>(FriendModel.m_rcmndList);
        for (int i = 0; i < list.Count; i++)
        {
            p_friend_data info = list[i];
            FriendModel.AddFriend(info.player_id);
        }
    }

    private void OnClickAdd(GameObject target, PointerEventData eventData)
    {
        FriendModel.AddFriend(m_curSelected.player_id);
    }

    private void Toc_player_add_friend(toc_player_add_friend data)
    {
        // Replaces the model's recommendation list with a new one that leaves out the added id,
        // then rebuilds it only if that tab is showing.
        long friendid = data.friend_id;
        List<p_friend_data> list = new List<p_friend_data>(FriendModel.m_rcmndList);
        list.RemoveAll(x => x.player_id == friendid);
        FriendModel.m_rcmndList = list;
        if (m_toggleRecommand.isOn)
            FlushRecommandList();
    }

    private void OnClickInvite(GameObject target, PointerEventData eventData)
    {
        // A team counts as full at more than 4 players: with 5 a tip is shown and nothing is sent,
        // with 4 the invite goes out.
        if (TeamModel.GetCurrentTeam() != null && TeamModel.GetCurrentTeam().players.Length > 4)
        {
            TipsManager.Instance.ShowTips("Team is full");
            return;
        }
        List<long> players = new List<long>();
        players.Add(m_curSelected.player_id);
        if (players.Count > 0)
        {
            // The invite type comes from the "invite" key and is cast to int for the request.
            TeamModel.InvitePlayers(players.ToArray(), (int)TeamModel.GetInviteType("invite"));
        }
        else
        {
            TipsManager.Instance.ShowTips("You haven't selected anyone");
        }
    }

    private void OnClickToGetMaster(GameObject target, PointerEventData eventData) //拜师
    {
        if (m_isListEmpty) return;
        // Opens the verify panel with true and the selected id, meaning a request to take that
        // player as tutor; the apprentice handler below passes false.
        UIManager.PopPanel<PanelMasterVerify>(new object[] { true, m_curSelected.player_id }, true);
    }

    private void OnClickToGetApprentice(GameObject target, PointerEventData eventData) //收徒
    {
        if (m_isListEmpty) return;
        UIManager.PopPanel<PanelMasterVerify>(new object[] { false, m_curSelected.player_id }, true);
    }

    private void OnClickRemove(GameObject target, PointerEventData eventData)
    {
        // Sends the unblock request; the reply handler rebuilds the blacklist only if it is still
        // the list shown.
        FriendModel.RemoveBlackList(m_curSelected.player_id);
    }

    private void Toc_player_del_black(toc_player_del_black data)
    {
        if (m_isblack)
            FlushBlackList();
    }

    public void SetCurSelectedItem(ItemFriend seledItem)
    {
        // Only records that an item has been picked; the item itself is not stored.
        m_hasselect = true;
    }

    /// <summary>
    /// Full refresh on any relation data change: counts, apply state and bubbles first, then each
    /// list whose tab is on.
    /// </summary>
    void OnFriendDataUpdate()
    {
        FlushOnlienFriendNum();
        CheckApply();
        UpdateBubble();
        if (m_toggleFriend.isOn) FlushFriendList();
        if (m_toggleReply.isOn) FlushReplyList();
        if (m_toggleRecommand.isOn) FlushRecommandList();
        if (m_toggleBlack.isOn) FlushBlackList();
        if (m_toggleFamily.isOn) FlushFamilyList();
    }

    /// <summary>
    /// Masters and apprentices are left out of both numbers shown. For example, 10 friends of whom
    /// 2 are masters or apprentices and 3 others are online gives "Friends 3/8".
    /// </summary>
    void FlushOnlienFriendNum()
    {
        int onlineNum = 0;
        int onlineMaster = 0;
        var list = new List<p_friend_data>(FriendModel.m_friendList);
        int totalRoleCount = list.Count;
        for (int i = 0; i < list.Count; i++)
        {
            var friend = list[i];
            var isMaster = FriendModel.GetMasterOrApprentice(friend.player_id) != 0;
            if (isMaster)
            {
                totalRoleCount -= 1;
            }
            if (FriendModel.GetState(friend) != 0)
            {
                if (isMaster)
                {
                    onlineMaster += 1;
                }
                else
                {
                    onlineNum += 1;
                }
            }
        }
        m_textOnlineRate.text = string.Format("Friends {0}/{1}", onlineNum, Mathf.Max(0, totalRoleCount));
    }

    /// <summary>
    /// 有无申请按钮的刷新
    /// </summary>
    public void CheckApply()
    {
        for (int i = 0; i < FriendModel.m_fanList.Count; i++)
        {
        }
        // Turns the apply bubble off when m_listRely has no items; this method never turns it on.
        if (m_listRely.Count == 0)
        {
            m_bubble.TrySetActive(false);
        }
    }

    /// <summary>
    /// Stable in-place partition by online state: [A off, B on, C off, D on] becomes [B, D, A, C].
    /// The caller's list is cleared and refilled, so its reference stays the same.
    /// </summary>
    public void SortList(List<FriendInfo> list)
    {
        List<FriendInfo> online = new List<FriendInfo>();
        List<FriendInfo> outline = new List<FriendInfo>();
        for (int i = 0; i < list.Count; i++)
        {
            if (FriendModel.GetState(list[i].m_data) == 0)
            {
                outline.Add(list[i]);
            }
            else
            {
                online.Add(list[i]);
            }
        }
        list.Clear();
        for (int i = 0; i < online.Count; i++)
        {
            list.Add(online[i]);
        }
        for (int i = 0; i < outline.Count; i++)
        {
            list.Add(outline[i]);
        }
    }

    public void SetSelectedItem(FriendInfo info)
    {
        // Selects by index in the last shown row list when the row is found there, then selects by
        // the object itself as well.
        int index = m_friendList.IndexOf(info);
        if (index != -1)
        {
            m_datagrid.Select(index);
        }
        m_datagrid.Select((object)info);
    }

    public void DoOption(string subType, FriendInfo info)
    {
        // The selection is replaced before dispatch, so every handler below acts on the row the
        // option came from and not on the grid's current row.
        p_friend_data p = info.m_data;
        m_curSelected = p;
        // Labels are compared exactly and case-sensitively; "Follow" and "Corps" both lead to a
        // team invite, and an unknown label only changes the selection.
        if (subType == "Add")
        {
            OnClickAdd(null, null);
        }
        else if (subType == "Accept")
        {
            OnClickAgree(null, null);
        }
        else if (subType == "PM")
        {
            OnClickChat(null, null);
        }
        else if (subType == "Block")
        {
            OnClickToBlack(null, null);
        }
        else if (subType == "Delete")
        {
            OnClickDelete(null, null);
        }
        else if (subType == "Follow")
        {
            OnClickInvite(null, null);
        }
        else if (subType == "Ignore")
        {
            OnClickIgnore(null, null);
        }
        else if (subType == "View")
        {
            OnClickLookOver(null, null);
        }
        else if (subType == "Remove")
        {
            OnClickRemove(null, null);
        }
        else if (subType == "Corps")
        {
            OnClickInvite(null, null);
        }
        else if (subType == "Take as a tutor")
        {
            OnClickToGetMaster(null, null);
        }
        else if (subType == "Take as an apprentice")
        {
            OnClickToGetApprentice(null, null);
        }
        else if (subType == "Observe")
        {
            // Observing sends the follow-fight request straight away, using the row's player id.
            NetLayer.Send(new tos_player_follow_player_fight() { player_id = info.m_data.player_id });
        }
    }


    /// <summary>
    /// Handles a friend deletion reply by rebuilding the grid from FriendModel.m_friendList through
    /// FlushFriendList.
    /// </summary>
    private void Toc_player_del_friend(toc_player_del_friend data)
    {
        long friendId = data.friend_id;
        List<p_friend_data> list = new List<p_friend_data>(FriendModel.m_friendList);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].player_id == friendId)
            {
                list.RemoveAt(i);
                break;
            }
        }
        FlushFriendList();
    }
}
