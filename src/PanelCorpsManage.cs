/*
 * Runs the corps member management screen. Init caches nodes, turns the member row prefab into a
 * looping DataGrid, greys every sort arrow and builds three tiers of drop-down options. OnShow
 * chooses which operation buttons a player's rank allows, resizes the operation bar to fit them
 * and loads CorpsDataManager's member list into the grid. Sort header clicks encode a column and a
 * direction into CorpsDataManager.SortFlag, re-sort the shared list and redraw. A string subtype
 * given to DoOption picks the kick, view, assign or transfer handler, and each handler acts on the
 * grid's selected row after checking the player's rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

internal class PanelCorpsManage : BasePanel
{
    /// <summary>
    /// Sizes used in OnShow to work out how wide the operation bar must be for the buttons that
    /// stay visible.
    /// </summary>
    private static int BTN_WIDTH = 132;
    private static int BTN_SPACE = 8;

    /// <summary>
    /// Marks a sort arrow as inactive; the arrow of the active direction is drawn in WHITE_COLOR
    /// with the normal shader instead.
    /// </summary>
    private static Color GREY_COLOR = new Color(129.0f / 255.0f, 129.0f / 255.0f, 129.0f / 255.0f);
    private static Color WHITE_COLOR = new Color(1.0f, 1.0f, 1.0f);

    // 军团管理面板的参数设置
    #region
    public class MemberManageOption
    {
        // 弹窗选项的子类型
        public const string LOOK_UP = "1";
        public const string KICK_OUT = "2";
        public const string AUTHORIZE = "3";
        public const string CHANGE_LEADER = "4";
    }

    private GameObject m_goApply;
    private GameObject m_goCorpsMembers;
    private GameObject m_goQuit;
    private GameObject m_goSetting;
    private Text m_memberCount;
    private DataGrid m_memberListDataGrid;
    /// <summary>
    /// Keyed by the number at the end of each header node name ("order_5" has key 5), which is also
    /// SortFlag / 2 for that column.
    /// </summary>
    private Dictionary<int, Button> m_sortBtns;

    public GameObject dropTarget;   // 隐藏罩
    private GameObject m_applyBubble;
    private Text m_applyNum;
    /// <summary>
    /// Drop-down entries by the viewer's rank: a member may only view, a vice leader may also kick,
    /// and a leader may also assign and transfer.
    /// </summary>
    private ItemDropInfo[] _clickMemberOptions;
    private ItemDropInfo[] _clickViceLeaderOptions;
    private ItemDropInfo[] _clickLeaderOptions;
    public ItemDropInfo[] ClickMemberOptions {
        get {
            return _clickMemberOptions;
        }
    }
    public ItemDropInfo[] ClickViceLeaderOptions {
        get {
            return _clickViceLeaderOptions;
        }
    }
    public ItemDropInfo[] ClickLeaderOptions {
        get {
            return _clickLeaderOptions;
        }
    }
    #endregion

    public PanelCorpsManage()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsManage");
        AddPreLoadRes("UI/Corps/PanelCorpsManage", EResType.UI);
        AddPreLoadRes("UI/Corps/ItemCorpsManageMember", EResType.UI);
    }

    public override void Init()
    {
        m_goCorpsMembers = m_tran.Find("frame_corps_members").gameObject;
        m_goApply = m_tran.Find("frame_corps_members/operation/apply").gameObject;
        m_goQuit = m_tran.Find("frame_corps_members/operation/quit").gameObject;
        m_goSetting = m_tran.Find("frame_corps_members/operation/setting").gameObject;

        m_memberCount = m_tran.Find("member/count").GetComponent<Text>();
        dropTarget = m_tran.Find("dropTarget").gameObject;

        // 军团申请红点
        m_applyBubble = m_tran.Find("frame_corps_members/operation/apply/bubble_tip").gameObject;
        m_applyNum = m_tran.Find("frame_corps_members/operation/apply/bubble_tip/Text").GetComponent<Text>();

        // The DataGrid is added first and then read back, so later lookups find the component that
        // was just attached.
        m_tran.Find("frame_corps_members/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_memberListDataGrid = m_tran.Find("frame_corps_members/ScrollDataGrid/content").GetComponent<DataGrid>();
        m_memberListDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Corps/ItemCorpsManageMember"), typeof(ItemManagerMemberInfo));
        m_memberListDataGrid.useLoopItems = true;

        m_sortBtns = new Dictionary<int, Button>();
        // Only columns 1, 3, 5 and 6 have header buttons, so lookups in m_sortBtns work only for
        // those keys.
        m_sortBtns.Add(5, m_tran.Find("frame_corps_members/title/order_5").GetComponent<Button>());
        m_sortBtns.Add(1, m_tran.Find("frame_corps_members/title/order_1").GetComponent<Button>());
        m_sortBtns.Add(6, m_tran.Find("frame_corps_members/title/order_6").GetComponent<Button>());
        m_sortBtns.Add(3, m_tran.Find("frame_corps_members/title/order_3").GetComponent<Button>());
        // Both arrows on every header start grey with the grey shader, so no column looks active
        // before the player picks a sort.
        foreach (Button btn in m_sortBtns.Values)
        {
            Image img = null;
            img = btn.transform.Find("content/up").GetComponent<Image>();
            Util.SetGrayShader(img);
            img.color = GREY_COLOR;
            img = btn.transform.Find("content/down").GetComponent<Image>();
            Util.SetGrayShader(img);
            img.color = GREY_COLOR;
        }

        // Every entry shares the type "CorpManageMember" and differs only in subtype, which
        // DoOption later matches against MemberManageOption.
        _clickMemberOptions = new ItemDropInfo[]{
            new ItemDropInfo {
                type = "CorpManageMember",
                    subtype = MemberManageOption.LOOK_UP,
                    label = "View Info"
            }
        };
        _clickViceLeaderOptions = new ItemDropInfo[]{
            new ItemDropInfo {
                type = "CorpManageMember",
                    subtype = MemberManageOption.LOOK_UP,
                    label = "View Info"
            },
            new ItemDropInfo {
                type = "CorpManageMember",
                    subtype = MemberManageOption.KICK_OUT,
                    label = "Kick"
            }
        };
        _clickLeaderOptions = new ItemDropInfo[]{
            new ItemDropInfo {
                type = "CorpManageMember",
                    subtype = MemberManageOption.LOOK_UP,
                    label = "View Info"
            },
            new ItemDropInfo {
                type = "CorpManageMember",
                    subtype = MemberManageOption.KICK_OUT,
                    label = "Kick"
            },
            new ItemDropInfo {
                type = "CorpManageMember",
                    subtype = MemberManageOption.AUTHORIZE,
                    label = "Assign"
            },
            new ItemDropInfo {
                type = "CorpManageMember",
                    subtype = MemberManageOption.CHANGE_LEADER,
                    label = "Transfer"
            }
        };
    }

    public override void InitEvent()
    {
        //军团申请
        m_tran.Find("frame_corps_members/operation/apply").gameObject.AddClick(OnClkCorpsApply);
        //军团设置
        m_tran.Find("frame_corps_members/operation/setting").gameObject.AddClick(OnClkCorpsSetting);
        //退出军团
        m_tran.Find("frame_corps_members/operation/quit").gameObject.AddClick(OnClkCorpsQuit);
        dropTarget.AddClick(OnDropClick);

        // All sort headers share one handler, and OnClkCorpsSort tells them apart by the name of
        // the clicked object.
        foreach (Button btn in m_sortBtns.Values)
        {
            btn.gameObject.AddClick(OnClkCorpsSort);
        }
        //返回
        m_tran.Find("back").AddClick((go, evt) =>
        {
            UIManager.ShowPanel<PanelCorps>(null, true);
        });
    }

    public override void OnShow()
    {
        // 打开时刷新请求军团数据
        CorpsDataManager.m_bGetCorpsList = true;

        // Hides the click-catching mask that OnDropClick uses to close a drop-down list.
        dropTarget.TrySetActive(false);

        //动态显示按钮及调整操作区域的长度
        Transform t = m_goCorpsMembers.transform;
        var memberData = CorpsDataManager.GetMyInfo();
        // Counts hidden buttons. The full bar fits three buttons: 3 * 132 + 2 * 8 = 412.
        int btnShowCount = 0;
        int totalCount = 3;
        int totalWidth = totalCount * BTN_WIDTH + (totalCount - 1) * BTN_SPACE;

        // 军团申请
        if (memberData== null || !CorpsDataManager.IsCorpsLeaderOrVice())
        {
            m_goApply.TrySetActive(false);
            btnShowCount++;
        }
        else
        {
            m_goApply.TrySetActive(true);

            // 申请军团成员数量，红点提示
            if (CorpsDataManager.GetApplyNum() > 0)
            {
                m_applyBubble.TrySetActive(true);

                m_applyNum.GetComponent<UnityEngine.UI.Text>().text = CorpsDataManager.GetApplyNum().ToString();
            }
            else
            {
                m_applyBubble.TrySetActive(false);
            }
        }

        //军团设置
        if (memberData == null || memberData.member_type > (int)CORPS_MEMBER_TYPE.TYPE_VICE_LEADER)
        {
            m_goSetting.TrySetActive(false);
            btnShowCount++;
        }
        else
        {
            m_goSetting.TrySetActive(true);
        }

        //退出军团
        m_goQuit.TrySetActive(true);

        Vector2 operationSize = t.FindChild("operation").GetComponent<RectTransform>().sizeDelta;
        // Each hidden button takes off one width plus one gap. With apply and settings both
        // hidden: 412 - 2 * 140 = 132, room for the quit button only.
        operationSize.x = totalWidth - (BTN_WIDTH + BTN_SPACE) * (btnShowCount);
        t.FindChild("operation").GetComponent<RectTransform>().sizeDelta = operationSize;

        // The grid and the "count/max" label are replaced only while no drop list is open;
        // otherwise the current rows stay as they are.
        if (!UIManager.DropListVisible)
        {
            m_memberListDataGrid.Data = CorpsDataManager.m_MemList1.ToArray();
            m_memberCount.text = CorpsDataManager.m_MemList1.Count.ToString() + "/" + CorpsDataManager.m_corpsData.max_member.ToString();
        }
    }

    /// <summary>
    /// The four subtypes map to the kick, view, assign and transfer handlers; those handlers act on
    /// the row selected in the grid, and an unknown subtype does nothing.
    /// </summary>
    public void DoOption(string subType, p_corps_member_toc m_data)
    {
        if (subType == MemberManageOption.KICK_OUT)  // 踢出玩家
        {
            OnClkMemberKickout(null, null);
        }
        else if (subType == MemberManageOption.LOOK_UP) //查看信息
        {
            OnLookUp(null, null);
        }
        else if (subType == MemberManageOption.AUTHORIZE) //委任
        {
            OnClkMemberAuthorize(null, null);
        }
        else if (subType == MemberManageOption.CHANGE_LEADER) //转让
        {
            OnClkCorpsChangeLeader(null, null);
        }
    }

    /// <summary>
    /// Refreshes only the grid rows from the shared member list, not the member count, and skips
    /// this while a drop list is open.
    /// </summary>
    public void UpdateView()
    {
        if (!UIManager.DropListVisible)
        {
            m_memberListDataGrid.Data = CorpsDataManager.m_MemList1.ToArray();
        }
    }

    public override void OnHide()
    {
    }

    /// <summary>
    /// Returns to PanelCorps, like the back button does.
    /// </summary>
    public override void OnBack()
    {
        UIManager.ShowPanel<PanelCorps>(null, true);
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }

    #region Button Click
    //军团申请
    protected void OnClkCorpsApply(GameObject target, PointerEventData eventData)
    {
        var memberData = CorpsDataManager.GetMyInfo();
        // Does nothing if the player's own member record is missing or the cached corps has id 0.
        if (memberData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            return;
        }

        // Any member_type at or above TYPE_MEMBER counts as having no authority here; the apply
        // list goes to the popup as its only argument.
        if (memberData.member_type >= (int)CORPS_MEMBER_TYPE.TYPE_MEMBER)
        {
            TipsManager.Instance.ShowTips("No authority to approve application");
            return;
        }

        UIManager.PopPanel<PanelCorpsApply>(new object[] { CorpsDataManager.m_applyList }, true, this, false);
    }

    //军团设置
    void OnClkCorpsSetting(GameObject target, PointerEventData eventData)
    {
        var memberData = CorpsDataManager.GetMyInfo();
        if (memberData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            return;
        }

        if (memberData.member_type >= (int)CORPS_MEMBER_TYPE.TYPE_MEMBER)
        {
            TipsManager.Instance.ShowTips("No authority to set application");
            return;
        }

        // Opens the settings popup with the corps' current enter_level as its only argument.
        UIManager.PopPanel<PanelCorpsSetting>(new object[] {  CorpsDataManager.m_corpsData.enter_level }, true, this, false);
    }

    // 1/3/5/6 点击时只变大小写，如果变到 0 则变回默认的 等级-降序 
    void OnClkCorpsSort(GameObject target, PointerEventData eventData)
    {
        // SortFlag packs a column and a direction as column * 2 + direction. For example, 10 means
        // column 5 descending (0) and 11 means column 5 ascending (1). The column comes from the
        // digits after "order_" in the button name.
        int sortFlag = (int)CorpsDataManager.SortFlag;
        int column = Convert.ToInt32(target.name.Substring(6));
        int col = sortFlag / 2;
        int asc = sortFlag % 2;
        string activeImgName;
        string deActiveImgName;
        // Even direction means descending, so the down arrow is the active one; odd means
        // ascending, so the up arrow is.
        if (asc == 0)// 降序
        {
            activeImgName = "content/down";
            deActiveImgName = "content/up";
        }
        else
        {
            activeImgName = "content/up";
            deActiveImgName = "content/down";
        }
        // A click on the column already sorted cycles it through descending, then ascending, then
        // back to DEFAULT.
        if (column == col)  // 将排序修改为相反序
        {
            // From ascending: both arrows go grey again and the flag becomes DEFAULT.
            if (asc == 1)
            {
                Image deActiveImg = m_sortBtns[col].transform.Find(deActiveImgName).GetComponent<Image>();
                Util.SetGrayShader(deActiveImg);
                deActiveImg.color = GREY_COLOR;
                deActiveImg.gameObject.TrySetActive(true);
                Image activeImg = m_sortBtns[col].transform.Find(activeImgName).GetComponent<Image>();
                Util.SetGrayShader(activeImg);
                activeImg.color = GREY_COLOR;
                activeImg.gameObject.TrySetActive(true);

                CorpsDataManager.SortFlag = CORPS_MEMBER_SORT_COLS.DEFAULT;
            }
            else
            {
                // From descending: the flag goes up by one (10 becomes 11), and asc is bumped so
                // the arrow names below point the up arrow as the active one.
                CorpsDataManager.SortFlag = (CORPS_MEMBER_SORT_COLS)(++sortFlag);
                ++asc;
                if (asc == 0)// 降序
                {
                    activeImgName = "content/down";
                    deActiveImgName = "content/up";
                }
                else
                {
                    activeImgName = "content/up";
                    deActiveImgName = "content/down";
                }

                // Despite the variable name, this is the now-active up arrow; it is shown white,
                // and the down arrow is hidden.
                Image deActiveImg = m_sortBtns[column].transform.Find(activeImgName).GetComponent<Image>();
                Util.SetNormalShader(deActiveImg);
                deActiveImg.color = WHITE_COLOR;
                deActiveImg.gameObject.TrySetActive(true);
                m_sortBtns[column].transform.Find(deActiveImgName).gameObject.TrySetActive(false);
            }
        }
        else
        {
            // A different column was clicked. If a column was sorted, both of its arrows go grey
            // again; a DEFAULT flag skips this.
            if (sortFlag != (int)CORPS_MEMBER_SORT_COLS.DEFAULT)
            {
                Image deActiveImg = m_sortBtns[col].transform.Find(activeImgName).GetComponent<Image>();
                Util.SetGrayShader(deActiveImg);
                deActiveImg.color = GREY_COLOR;
                deActiveImg.gameObject.TrySetActive(true);
                Image activeImg = m_sortBtns[col].transform.Find(deActiveImgName).GetComponent<Image>();
                Util.SetGrayShader(activeImg);
                activeImg.color = GREY_COLOR;
                activeImg.gameObject.TrySetActive(true);
            }

            // A newly picked column always starts descending (column * 2), so only its down arrow
            // is shown, in white.
            CorpsDataManager.SortFlag = (CORPS_MEMBER_SORT_COLS)(column * 2);
            Image img = m_sortBtns[column].transform.Find("content/down").GetComponent<Image>();
            Util.SetNormalShader(img);
            img.color = WHITE_COLOR;
            img.gameObject.TrySetActive(true);
            m_sortBtns[column].transform.Find("content/up").gameObject.TrySetActive(false);
        }
        // The shared list is re-sorted and then pushed to the grid, which UpdateView skips while a
        // drop list is open.
        CorpsDataManager.SortMemberList();
        UpdateView();
    }

    //退出军团
    protected void OnClkCorpsQuit(GameObject target, PointerEventData eventData)
    {
        // The leader can only leave when nobody else is left, and then leaving disbands the corps;
        // otherwise the leader is told to transfer first. Anyone else gets a plain quit
        // confirmation. Nothing is sent until the player confirms.
        if (CorpsDataManager.m_corpsData == null)
        {
            return;
        }

        if (CorpsDataManager.m_corpsData.leader_id == PlayerModel.playerId)
        {
            if (CorpsDataManager.m_MemList1.Count <= 1)
            {
                string msg = "Confirm to leave and disband the corps? If so, Corps Activity will be cleared and can't be restored.";
                UIManager.ShowTipPanel(msg, () =>
                {
                    NetLayer.Send(new tos_corps_dismiss());
                }, null);
            }
            else
            {
                UIManager.ShowTipPanel("The Corps Leader must transfer his position before leaving the Corps.");
            }
        }
        else
        {
            string msg = "Do you want to leave the Corps?";
            UIManager.ShowTipPanel(msg, () =>
            {
                NetLayer.Send(new tos_corps_quit());
            }, null);
        }
    }

    //查看信息
    protected void OnLookUp(GameObject target, PointerEventData eventData)
    {
        // Needs a selected row. Picking the player's own row returns without any message.
        var memberData = m_memberListDataGrid.SelectedData<p_corps_member_toc>();
        if (memberData == null)
        {
            UIManager.ShowTipPanel("Please select a target to view information");
            return;
        }
        if (memberData.id == PlayerModel.playerId)
        {
            return;
        }
        FriendModel.GetViewPlayerById(memberData.id);
    }
    void Toc_player_view_player(toc_player_view_player data)
    {
        
    }

    //转让
    protected void OnClkCorpsChangeLeader(GameObject target, PointerEventData eventData)
    {
        // The leader check comes before the selection check, so a non-leader sees the authority
        // tip even with no row selected.
        if (PlayerModel.playerId != CorpsDataManager.m_corpsData.leader_id)
        {
            TipsManager.Instance.ShowTips("Only Corps leader has the authority to assign positions.");
            return;
        }

        p_corps_member_toc item = m_memberListDataGrid.SelectedData<p_corps_member_toc>();
        if (item == null)
        {
            UIManager.ShowTipPanel("Please select a member to whom you will transfer the leader");
            return;
        }
        if (item.id == PlayerModel.playerId)
        {
            return;
        }

        string msg = string.Format("Do you want to transfer the Leader to {0}", item.name);
        UIManager.ShowTipPanel(msg, () =>
        {
            // Sends the id of the row selected when the dialog opened, once the player confirms.
            NetLayer.Send(new tos_corps_set_leader { leader_id = item.id });
        }, null);
    }

    //委任
    protected void OnClkMemberAuthorize(GameObject target, PointerEventData eventData)
    {
        // Checks run in this order: corps membership, a selected target, not self, then rank. Only
        // a member_type no greater than TYPE_LEADER passes the rank check.
        var memberData = CorpsDataManager.GetMyInfo();
        if (memberData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            return;
        }
        var aimData = m_memberListDataGrid.SelectedData<p_corps_member_toc>();
        if (aimData == null)
        {
            UIManager.ShowTipPanel("Please select a member to assign a position");
            return;
        }
        if (aimData.id == PlayerModel.playerId)
        {
            return;
        }

        if (memberData.member_type > (int)CORPS_MEMBER_TYPE.TYPE_LEADER)
        {
            TipsManager.Instance.ShowTips("Only the Leader has the authority.");
            return;
        }

        // The assign popup receives the target's id and current member_type.
        UIManager.PopPanel<PanelAuther>(new object[] { aimData.id, aimData.member_type }, true, this, false);
    }

    //踢出成员
    protected void OnClkMemberKickout(GameObject target, PointerEventData eventData)
    {
        // Checks run in this order: corps membership, a selected row, not self, then rank, and
        // each failure shows its own tip. The kick request is sent only after the player confirms
        // the dialog that names the target.
        var memberData = CorpsDataManager.GetMyInfo();
        if (memberData == null || CorpsDataManager.m_corpsData.corps_id == 0)
        {
            return;
        }

        var item = m_memberListDataGrid.SelectedData<p_corps_member_toc>();

        if (item == null)
        {
            TipsManager.Instance.ShowTips("Please select a member you want to kick");
            return;
        }

        if (item.id == PlayerModel.playerId)
        {
            TipsManager.Instance.ShowTips("You can't kick yourself");
            return;
        }
        if (memberData.member_type >= (int)CORPS_MEMBER_TYPE.TYPE_MEMBER)
        {
            TipsManager.Instance.ShowTips("Normal members have no authority to kick others");
            return;
        }

        string msg = "";
        msg = string.Format("Confirm to kick <color=#ffff00>[{0}]</color> out of the corps? If so, Corps Activity contributed by the target today will be deducted.", item.name);
        UIManager.ShowTipPanel(msg, () =>
        {
             NetLayer.Send(new tos_corps_kick_member { member_id = item.id });
        }, null);
    }
    #endregion


    #region hide drop function
    /// <summary>
    /// A click on the mask closes any open drop list and hides the mask itself.
    /// </summary>
    void OnDropClick(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList();
        dropTarget.TrySetActive(false);
    }
    #endregion
}
