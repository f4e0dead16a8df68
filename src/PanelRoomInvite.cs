/*
 * A popup that shows an incoming room invitation and lets the player refuse it, dismiss it or
 * accept it. OnShow reads the toc_room_invite from the first panel parameter. It fills in the
 * inviter's name, whether they are a friend, the rank icon and title, the avatar, and the room's
 * rule and map text. The button handlers then use the stored room id. Init must run before OnShow,
 * and OnShow before any click, since the widgets and inviteInfo are set there.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DG.Tweening;

public class PanelRoomInvite : BasePanel
{
    Text status_txt;
    Image rank_img;
    Text rank_txt;
    Text name_txt;
    Image head_img;
    Text from_txt;
    Text rule_txt;
    GameObject refruseBtn;
    GameObject closeBtn;
    GameObject acceptBtn;
    toc_room_invite inviteInfo;
    public PanelRoomInvite()
    {
        // The same prefab path is also queued as a UI preload resource for this panel.
        SetPanelPrefabPath("UI/Room/PanelRoomInvite");

        AddPreLoadRes("UI/Room/PanelRoomInvite", EResType.UI);
    }

    public override void Init()
    {
        status_txt = m_tran.Find("Render/status_txt").GetComponent<Text>();
        rank_img = m_tran.Find("Render/rank_img").GetComponent<Image>();
        rank_txt = m_tran.Find("Render/rank_txt").GetComponent<Text>();
        name_txt = m_tran.Find("Render/nameLayout/name_txt").GetComponent<Text>();
        head_img = m_tran.Find("Render/head_img").GetComponent<Image>();
        from_txt = m_tran.Find("Render/nameLayout/from_txt").GetComponent<Text>();
        refruseBtn = m_tran.Find("refruseBtn").gameObject;
        closeBtn = m_tran.Find("closeBtn").gameObject;
        acceptBtn = m_tran.Find("acceptBtn").gameObject;
        rule_txt = m_tran.Find("rule_txt").GetComponent<Text>();
    }
    public override void InitEvent()
    {
        UGUIClickHandler.Get(refruseBtn).onPointerClick += refruseBtnClick;
        UGUIClickHandler.Get(closeBtn).onPointerClick += closeBtnClick;
        UGUIClickHandler.Get(acceptBtn).onPointerClick += acceptBtnClick;
    }

    void refruseBtnClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
        // Refusing notifies the server, while the close button below only hides the popup on the
        // client.
        NetClient.Send(new tos_room_refuse_invite { room_id = inviteInfo.room_id });
    }
    void closeBtnClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
    }
    void acceptBtnClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
        // A team member who is not the captain must confirm first. On OK, a team leave request is
        // sent and then the accept request, in that order. Captains and players with no team
        // accept at once.
        if (TeamModel.HasTeam && !TeamModel.getIsSelfCaptain())
        {
            string tips = "You will leave your team if you accept the invitation. Continue?";
            Action okBack = () => {
                NetClient.Send(new tos_team_leave { msg = "" });
                NetClient.Send(new tos_room_accept_invite { room_id = inviteInfo.room_id });
            };
            UIManager.ShowTipPanel(tips, okBack);
        }
        else
        {
            NetClient.Send(new tos_room_accept_invite { room_id = inviteInfo.room_id });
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
        inviteInfo = m_params[0] as toc_room_invite;
        name_txt.text = inviteInfo.player.name;
        if (FriendModel.IsFriend(inviteInfo.player.player_id))
        {
            from_txt.text = "From Friend";
        }
        else
        {
            from_txt.text = "From Corps";
        }
        ConfigScoreTitle honorConfig = ConfigManager.GetConfig<ConfigScoreTitle>();
        TDScoreTitle titleData = honorConfig.GetTitle(inviteInfo.player.honor);
        // If the honor value has no matching title, the rank sprite and text are cleared, so a
        // reused popup keeps nothing from an earlier inviter.
        rank_img.SetSprite(titleData == null ? null : ResourceManager.LoadSprite("Common2", titleData.IconKey));
        rank_txt.text = titleData == null ? "" : titleData.Name;
        head_img.SetSprite(ResourceManager.LoadRoleIcon(inviteInfo.player.icon));
        rule_txt.text = string.Format("invited you to join the battle: <color=#ffff00>{0}</color>", RoomModel.GetRuleStr(inviteInfo.rule, inviteInfo.map));
    }

    public override void Update()
    {
    }

}
