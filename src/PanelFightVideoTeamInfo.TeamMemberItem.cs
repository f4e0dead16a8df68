using UnityEngine.UI;

/// <summary>
/// The other piece of PanelFightVideoTeamInfo: the render of one team slot in the video's team
/// lists (a p_team_role, or null for an empty slot).
/// </summary>
public partial class PanelFightVideoTeamInfo
{
    class TeamMemberItem : ItemRender
    {
        Text m_name;
        Text m_level;

        public override void Awake()
        {
            m_name = m_tran.Find("name").GetComponent<Text>();
            m_level = m_tran.Find("level").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            p_team_role role = data as p_team_role;
            m_name.text = role != null ? role.name : "";
            m_level.text = role != null ? "Lv." + role.level : "";
        }
    }
}
