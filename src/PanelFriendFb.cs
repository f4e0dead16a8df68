/*
 * Shows the social-account friend list as a grid of ItemFriendFb rows, numbering each entry by its
 * list position on every show before handing the array to the grid. DoOption acts on a row's
 * chosen option: it either adds the player as a friend through FriendModel or opens a small
 * private chat prefilled with the row's id, name, level, icon and friend state.
 */
using UnityEngine;

/// <summary>
/// The social-account friends tab of PanelFriend: FriendModel.m_fbFriendList, ranked by honor,
/// with a private chat and an add-friend option per row.
/// </summary>
public class PanelFriendFb : BasePanel
{
    private DataGrid m_dataGrid;

    public PanelFriendFb()
    {
        SetPanelPrefabPath("UI/Friend/PanelFriendFb");
        AddPreLoadRes("UI/Friend/PanelFriendFb", EResType.UI);
    }

    public override void Init()
    {
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item").gameObject, typeof(ItemFriendFb));
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        // The list is kept sorted by honor, so the place is the index plus one.
        for (int i = 0; i < FriendModel.m_fbFriendList.Count; i++)
        {
            // The numbers are written into the model's own entries, so they stay there after the
            // panel closes.
            FriendModel.m_fbFriendList[i].queue = i + 1;
        }
        m_dataGrid.Data = FriendModel.m_fbFriendList.ToArray();
    }

    public override void OnHide()
    {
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

    public void DoOption(string option, SDKFriendData data)
    {
        // A null row is ignored, and any option other than Add or Chat does nothing.
        if (data == null)
        {
            return;
        }
        if (option == FriendDropST.Add)
        {
            FriendModel.AddFriend(data.pid);
        }
        else if (option == FriendDropST.Chat)
        {
            졶.젘 rcd = new 졶.젘();
            rcd.m_iPlayerId = data.pid;
            rcd.m_strName = data.roleName;
            rcd.m_iLevel = data.level;
            rcd.m_iHead = data.icon;
            rcd.m_bOnline = true;
            rcd.m_isFriend = FriendModel.IsFriend(data.pid);
            ChatMsgTips tip = new ChatMsgTips();
            tip.m_rcd = rcd;
            tip.m_eChannel = CHAT_CHANNEL.CC_PRIVATE;
            UIManager.PopChatPanel<PanelChatSmall>(new object[] { tip }, false, this);
        }
    }
}
