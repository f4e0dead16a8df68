/*
 * Renders one selectable row of the invite list. Its data is either a p_team_player_info or a
 * p_friend_data, and avatar, sex icon, name, state and rank are filled from whichever type
 * matches. The owning panel reads and sets the row's toggle to collect the selected player ids.
 * Clicking the row opens a player info tip using the id field of the matching type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderInvite : ItemRender {
    private Toggle m_toggleSelected;
    private Image m_imgAvatar;
    private Image m_imgSex;
    private Text m_txtName;
    private Text m_txtState;
    private RankLevel m_rankLevel;

    /// <summary>
    /// Exposes the row's selection toggle, so the panel can read it when inviting and set it for
    /// select-all.
    /// </summary>
    public bool ToggleSelected { get { return m_toggleSelected.isOn; } set { m_toggleSelected.isOn = value; } }

    public override void Awake() {
        Transform tran = base.transform;
        m_toggleSelected = tran.Find("toggleSelected").GetComponent<Toggle>();
        m_imgAvatar = tran.Find("head/Image").GetComponent<Image>();
        m_imgSex = tran.Find("imgSex").GetComponent<Image>();
        m_txtName = tran.Find("txtName").GetComponent<Text>();
        m_txtState = tran.Find("txtState").GetComponent<Text>();
        m_rankLevel = tran.Find("rankLevel").gameObject.AddComponent<RankLevel>();

        ClickListener.Get(m_tran).onClick = OnItemClick;
    }

    protected override void OnSetData(object data) {
        p_team_player_info playerInfo = data as p_team_player_info;
        if (playerInfo != null) {
            FriendModel.SetItemRenderBaseInfo(m_imgAvatar, m_imgSex, m_txtName, m_txtState, playerInfo);
            m_rankLevel.Show(playerInfo.honor);
        }

        p_friend_data friendInfo = data as p_friend_data;
        if (friendInfo != null) {
            FriendModel.SetItemRenderBaseInfo(m_imgAvatar, m_imgSex, m_txtName, m_txtState, friendInfo);
            m_rankLevel.Show(friendInfo.honor);
        }

        // Each data assignment clears the selection, so a reused row never keeps a tick from its
        // previous player; data of neither type still resets it.
        m_toggleSelected.isOn = false;
    }

    private void OnItemClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata) {
        p_team_player_info playerInfo = m_renderData as p_team_player_info;
        if (playerInfo != null) {
            UIManager.ShowPlayerInfoTip(playerInfo.id);
        }

        p_friend_data friendInfo = m_renderData as p_friend_data;
        if (friendInfo != null) {
            UIManager.ShowPlayerInfoTip(friendInfo.player_id);
        }
    }
    
}
