/*
 * Renders one member row of a team list from an ItemRenderTeamInfo. It switches between a 'self'
 * layout, with an editable nickname field, and an 'other' layout, with a read-only nickname and a
 * kick button. Finishing an edit or pressing the change-nick button sends a nickname through
 * Game.PlayerProxy.ChangeNickname. Pressing kick asks for confirmation before calling
 * TeamModel.KickPlayer. ItemRenderTeamInfo is the plain data record that these rows and
 * ItemRenderTeammate are given.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderTeam : ItemRender {
    private Image m_imgAvatar1;
    private Image m_imgSex1;
    private Text m_txtName1;
    private InputFieldFix m_inputNick;
    private Button m_btnChangeNick;
    private Image m_imgSex2;
    private Text m_txtName2;
    private Text m_txtNick2;
    private Button m_btnKick;
    private RankLevel m_rankLevel;
    private GameObject m_objSelf;
    private GameObject m_objOther;

    public string InputNick { get { return m_inputNick.text; } }

    public override void Awake() {
        Transform tran = base.transform;
        m_imgAvatar1 = tran.Find("head/Image").GetComponent<Image>();
        m_rankLevel = tran.Find("rankLevel").gameObject.AddComponent<RankLevel>();

        m_objSelf = tran.Find("self").gameObject;
        m_imgSex1 = tran.Find("self/sex").GetComponent<Image>();
        m_txtName1 = tran.Find("self/txtName").GetComponent<Text>();
        m_inputNick = tran.Find("self/inputNick").gameObject.AddComponent<InputFieldFix>();
        // Each time editing ends, the field's current text goes straight to ChangeNickname.
        m_inputNick.onEndEdit += Game.PlayerProxy.ChangeNickname;
        m_btnChangeNick = tran.Find("self/btnChangeNick").GetComponent<Button>();

        m_objOther = tran.Find("other").gameObject;
        m_imgSex2 = tran.Find("other/sex").GetComponent<Image>();
        m_txtName2 = tran.Find("other/txtName").GetComponent<Text>();
        m_txtNick2 = tran.Find("other/txtNick").GetComponent<Text>();
        m_btnKick = tran.Find("other/btnKick").GetComponent<Button>();

        ClickListener.Get(m_tran).onClick = OnClickAvatar;
        ClickListener.Get(m_btnChangeNick.gameObject).onClick = OnClickChangeNick;
        ClickListener.Get(m_btnKick.gameObject).onClick = OnClickBtnKick;
    }

    private void OnClickBtnKick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata) {
        var renderData = m_renderData as ItemRenderTeamInfo;
        if (renderData == null) return;

        // The lambda captures renderData at click time, so the kicked id is the one shown when the
        // button was pressed, even if the row is given new data before the player confirms.
        UIManager.ShowTipPanel("Confirm to kick " + renderData.name + " out of the team?", () => {
            TeamModel.KickPlayer(renderData.playerId);
        });
    }

    protected override void OnSetData(object data) {
        ItemRenderTeamInfo info = data as ItemRenderTeamInfo;

        if (info == null) return;

        m_objSelf.TrySetActive(info.isSelf);
        m_objOther.TrySetActive(!info.isSelf);

        // Both layouts share the avatar image; only the sex and name targets differ, and they are
        // taken from the layout made active above.
        Image sex = info.isSelf ? m_imgSex1 : m_imgSex2;
        Text name = info.isSelf ? m_txtName1 : m_txtName2;
        FriendModel.SetItemRenderBaseInfo(m_imgAvatar1, sex, name, info.head, info.sex, info.name);
        // The nickname goes into the editable field for the local player and into a plain text for
        // anyone else.
        if (info.isSelf)
            m_inputNick.text = info.nick;
        else
            m_txtNick2.text = info.nick;

        m_rankLevel.Show(info.honor);

        // 踢人按钮
        m_btnKick.gameObject.TrySetActive(info.selfIsLeader);
    }

    private void OnClickAvatar(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata) {
        UIManager.ShowPlayerInfoTip((m_renderData as ItemRenderTeamInfo).playerId);
    }

    private void OnClickChangeNick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata) {
        // Replaces the field with the Noname value from the VIP config line for the player's
        // current vip_level, then sends that value as the nickname.
        m_inputNick.text = ConfigManager.GetConfig<ConfigVip>().GetLine(PlayerSystem.roleData.vip_level).Noname;
        Game.PlayerProxy.ChangeNickname(m_inputNick.text);
    }
}


/// <summary>
/// Per-member data record. isSelf chooses the row layout, isLeader marks the team leader, and
/// selfIsLeader says whether the local player leads, which controls the kick button's visibility.
/// </summary>
public class ItemRenderTeamInfo {
    public long playerId;
    public string name;
    public int honor;
    public int sex;
    public int icon;
    public int level;
    public int head;
    public string nick;
    public bool isSelf;
    public bool isLeader;
    public bool selfIsLeader;
}
