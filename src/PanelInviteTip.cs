/*
 * Shows team invitations and join requests one at a time from a static queue shared by every
 * caller. show enqueues a message and either updates the waiting count on the open panel or opens
 * the panel on the tip layer. OnShow slides the view in and displays the head of the queue.
 * Accepting or cancelling moves on to the next message, and the panel hides itself when the queue
 * is empty; hiding drops anything still queued.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;


public class PanelInviteTip : BasePanel
{
    private RectTransform m_tranView;
    private Image m_imgHead;
    private Text m_txtInviteType;
    private Text m_txtName;
    private Button m_btnOk;
    private Button m_btnCancel;
    private RankLevel m_rankLevel;
    private Text m_txtLevel;
    private Text m_txtDuanWei;
    private Text m_txtWaiMsgCnt;
    private Vector2 m_originPos;

    public PanelInviteTip()
    {
        SetPanelPrefabPath("UI/Main/PanelInviteTip");
        AddPreLoadRes("UI/Main/PanelInviteTip", EResType.UI);
    }

    public override void Init()
    {
        m_tranView = m_tran.Find("view").GetComponent<RectTransform>();
        m_imgHead = m_tran.Find("view/head/Image").GetComponent<Image>();
        m_txtInviteType = m_tran.Find("view/txtInviteType").GetComponent<Text>();
        m_txtName = m_tran.Find("view/txtName").GetComponent<Text>();
        m_btnOk = m_tran.Find("view/btnOk").GetComponent<Button>();
        m_btnCancel = m_tran.Find("view/btnCancel").GetComponent<Button>();
        m_rankLevel = m_tran.Find("view/rankLevel").gameObject.AddComponent<RankLevel>();
        m_txtLevel = m_tran.Find("view/txtLevel").GetComponent<Text>();
        m_txtDuanWei = m_tran.Find("view/txtDuanWei").GetComponent<Text>();
        m_txtWaiMsgCnt = m_tran.Find("view/txtWaiMsgCnt").GetComponent<Text>();
        m_originPos = m_tranView.anchoredPosition;
    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_btnOk.gameObject).onClick += OnBtnOkClick;
        // Cancel sends nothing to the server; it only moves on to the next queued message.
        UIEventListener.Get(m_btnCancel.gameObject).onClick += (target, eventdata) =>
        {
            showFrontData();
        };
    }

    private void OnBtnOkClick(GameObject target, PointerEventData eventdata)
    {
        if (m_currentData == null)
            return;

        if (m_currentData is toc_team_invite)
        {
            var vo = m_currentData as toc_team_invite;
            // Accepting while in a room asks for confirmation first, and the callback sends the
            // room-leave request before the accept.
            if (RoomModel.RoomInfo != null)
            {
                var str = "You will leave the room if you accept the team invitation. Continue?";
                UIManager.ShowTipPanel(str, delegate
                {
                    NetClient.Send(new tos_room_leave_room());
                    TeamModel.AcceptInvite(vo.team_id);
                });
            }
            else
            {
                TeamModel.AcceptInvite(vo.team_id);
            }
        }
        else if (m_currentData is toc_team_apply)
        {
            var vo = m_currentData as toc_team_apply;
            // A join request is accepted by the applicant's player id.
            TeamModel.send_team_accept_apply(vo.player.id);
        }
        // Runs for every message type, including unrecognized ones, so the panel always moves on.
        showFrontData();
    }

    public override void OnShow()
    {
        // Starts 200 units to the right of its resting position and tweens back over 0.2 seconds.
        m_tranView.anchoredPosition = m_originPos + new Vector2(200f, 0f);
        TweenAnchoredPosition.Begin(m_tranView.gameObject, 0.2f, m_originPos);
        m_currentData = null;
        showFrontData();
    }

    private void showFrontData()
    {
        // An empty queue closes the panel instead of showing a blank entry.
        if (cacheData.Count == 0)
        {
            HidePanel();
            return;
        }
        // Dequeued here, so the count shown afterwards covers only messages still waiting.
        object data = cacheData.Dequeue();
        setUI(data);
    }

    private void setUI(object data)
    {
        m_currentData = data;
        int icon = 0;
        string name = "";
        int honor = 0;
        // Any other message type keeps these defaults: icon 0, an empty name, InviteType.None, and
        // honor and level 0.
        InviteType inviteType = InviteType.None;
        int level = 0;
        if (data is toc_team_invite)
        {
            var vo = data as toc_team_invite;
            icon = vo.player.icon;
            name = vo.player.name;
            inviteType = (InviteType)vo.invite_type;
            honor = vo.player.honor;
            level = vo.player.level;
        }
        else if (data is toc_team_apply)
        {
            var vo = data as toc_team_apply;
            icon = vo.player.icon;
            name = vo.player.name;
            // A join request always shows as TeamApply, while an invite carries its own type.
            inviteType = InviteType.TeamApply;
            honor = vo.player.honor;
            level = vo.player.level;
        }

        Sprite headSprite = ResourceManager.LoadRoleIcon(icon);
        // The image is hidden when no icon loads; SetNativeSize then sizes it to its sprite.
        m_imgHead.enabled = headSprite != null;
        if (headSprite != null)
        {
            ExtendFuncHelper.SetSprite(m_imgHead, headSprite, "");
        }
        m_imgHead.SetNativeSize();

        m_txtName.text = name;
        m_txtInviteType.text = TeamModel.GetInviteTypeName(inviteType);
        m_rankLevel.Show(honor, false);
        m_txtLevel.text = level.ToString();
        // honor is a rank score, as m_rankLevel.Show reads it above; its title's Name is read with no
        // null check.
        TDScoreTitle tdScoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitle(honor);
        m_txtDuanWei.text = tdScoreTitle.Name;

        setWaiMsgCnt();
    }

    public void setWaiMsgCnt()
    {
        // For example, two messages still queued after the shown one gives "(2)", and none leaves
        // the label empty.
        m_txtWaiMsgCnt.text = cacheData.Count > 0 ? string.Format("({0})", cacheData.Count) : "";
    }

    /// <summary>
    /// Static, so messages queued while the panel is closed are kept until it opens; the queue is
    /// created on the first call to show.
    /// </summary>
    private static Queue<object> cacheData;
    private object m_currentData;
    public static void show(object data)
    {
        if (cacheData == null)
        {
            cacheData = new Queue<object>();
        }
        cacheData.Enqueue(data);

        if (UIManager.IsOpen<PanelInviteTip>())
        {
            PanelInviteTip panel = UIManager.GetPanel<PanelInviteTip>();
            if (panel != null)
            {
                panel.setWaiMsgCnt();
            }
        }
        else
        {
            UIManager.PopPanel<PanelInviteTip>(null, false, null, false, LayerType.Tip, false, 0.5f);
        }
    }

    public override void OnHide()
    {
        m_currentData = null;
        // Messages still queued are dropped and are not shown on the next open.
        cacheData.Clear();
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
