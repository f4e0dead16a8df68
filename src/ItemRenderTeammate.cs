/*
 * Shows one teammate as an avatar with a leader badge. Clicking the avatar opens a drop-down of
 * actions anchored at the row's dropTarget object. The local player's leadership decides the menu:
 * a leader gets view, transfer, kick and chat, while others get only view and chat. OnSelectDrop
 * dispatches the chosen entry by its subtype, using the ItemRenderTeamInfo stored in m_data to
 * send team protocol messages, request the player view or open a private chat.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderTeammate : ItemRender {
    private Image m_imgAvatar;
    private Image m_imgLeader;
    private GameObject m_objDropTarget;

    /// <summary>
    /// memberDropArr holds the actions a leader can take on a member and is shown when the local
    /// player leads; leaderDropArr is shown otherwise.
    /// </summary>
    private ItemDropInfo[] leaderDropArr;
    private ItemDropInfo[] memberDropArr;
    private ItemRenderTeamInfo m_data;
    public override void Awake() {
        Transform tran = base.transform;
        m_imgAvatar = tran.Find("Image").GetComponent<Image>();
        m_imgLeader = tran.Find("leader").GetComponent<Image>();
        m_objDropTarget = tran.Find("dropTarget").gameObject;

        InitDrop();

        ClickListener.Get(m_imgAvatar.gameObject).onClick = OnAvatarClick;
    }

    private void InitDrop() {
        leaderDropArr = new ItemDropInfo[] {
            new ItemDropInfo(){type = "OPERATION", subtype = "LOOKUP", label = "View Info"},
            new ItemDropInfo(){type = "OPERATION", subtype = "CHAT", label = "PM"},
        };

        memberDropArr = new ItemDropInfo[] {
            new ItemDropInfo(){type = "OPERATION", subtype = "LOOKUP", label = "View Info"},
            new ItemDropInfo(){ type = "OPERATION", subtype = "GIVE_LEADER", label = "Transfer" },
            new ItemDropInfo(){type = "OPERATION", subtype = "KICK", label = "Kick"},
            new ItemDropInfo(){type = "OPERATION", subtype = "CHAT", label = "PM"},
        };
    }

    protected override void OnSetData(object data) {
        // m_data stays set to whatever was last bound, and OnSelectDrop uses it for the player id;
        // the avatar and badge update only for valid data.
        m_data = data as ItemRenderTeamInfo;
        if (m_data == null) return;
        m_imgLeader.gameObject.TrySetActive(m_data.isLeader);
        ExtendFuncHelper.SetSprite(m_imgAvatar, ResourceManager.LoadSprite("RoleIcon", m_data.head.ToString()));
    }

    private void OnAvatarClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata) {
        PanelHall.m_dropTargetPanel.TrySetActive(true);
        // Leadership is decided by comparing the local uid with the current team's leader at click
        // time, not from the bound row data.
        bool isLeader = PlayerSystem.roleData.m_uid == TeamModel.GetCurrentTeam().leader;
        UIManager.ShowDropList(isLeader ? memberDropArr : leaderDropArr, OnSelectDrop, UIManager.GetPanel<PanelHall>().transform, m_objDropTarget, 100, 25, UIManager.DropListPattern.Ex);
    }

    private void OnSelectDrop(ItemDropInfo drop) {
        // The hall's drop target panel, enabled when the list opens, is disabled here before
        // anything else, including when the selection is null.
        PanelHall.m_dropTargetPanel.TrySetActive(false);

        if (drop == null) return;

        if (drop.subtype == "GIVE_LEADER") {
            NetClient.Send(new tos_team_assign() { player_id = m_data.playerId });
            return;
        }

        if (drop.subtype == "KICK") {
            NetClient.Send(new tos_team_kick() { player_id = m_data.playerId });
            return;
        }

        if (drop.subtype == "LOOKUP") {
            FriendModel.GetViewPlayerById(m_data.playerId);
            return;
        }

        if (drop.subtype == "CHAT") {
            bool isFriend = FriendModel.IsFriend(m_data.playerId);
            p_friend friend = new p_friend();
            friend.m_iPlayerId = m_data.playerId;
            friend.m_strName = m_data.name;
            friend.m_iSex = m_data.sex;
            friend.m_iLevel = m_data.level;
            // m_bOnline is fixed to true, and m_isFriend comes from FriendModel.IsFriend for this
            // player id.
            friend.m_bOnline = true;
            friend.m_isFriend = isFriend;
            // The chat record's head takes info.icon, while the avatar shown in the row is loaded
            // from info.head.
            friend.m_iHead = m_data.icon;

            ChatMsgTips chatdata = new ChatMsgTips();
            chatdata.m_rcd = friend;
            chatdata.m_eChannel = CHAT_CHANNEL.CC_PRIVATE;

            UIManager.PopChatPanel<PanelChatSmall>(new object[] { chatdata }, false, null);
        }
    }
}
