/*
 * Fills one team-member row (head icon, level, name and score title name) from a
 * toc_team_member_list.p_member.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TeamItems
{
	internal class PanelTeamInfo_TeamMemberRender : ItemRender
	{
		public override void Awake()
		{
			this.txt_technic_value = this.m_tran.Find("txt_duan_wei").GetComponent<Text>();
			this.txt_name = this.m_tran.Find("txt_name").GetComponent<Text>();
			this.txt_level = this.m_tran.Find("txt_level").GetComponent<Text>();
			this.img_head = this.m_tran.Find("head_icon").GetComponent<Image>();
		}

		protected override void OnSetData(object data)
		{
			// Direct cast, so data of any other type throws InvalidCastException.
			this.m_data = (toc_team_member_list.p_member)data;
			Sprite sprite = ResourceManager.LoadRoleIcon(this.m_data.icon, 0);
			// If the icon fails to load, a reused row keeps its previous sprite.
			if (sprite != null)
			{
				this.img_head.SetSprite(sprite, "");
			}
			this.txt_level.text = this.m_data.level.ToString();
			this.txt_name.text = this.m_data.name;
			// Looks the title up by the member's range; an unknown range shows empty text.
			TDScoreTitle line = ConfigManager.GetConfig<ConfigScoreTitle>().GetLine(this.m_data.range);
			this.txt_technic_value.text = (line != null) ? line.Name : "";
		}

		private Image img_head;

		private Text txt_technic_value;

		private Text txt_name;

		private Text txt_level;

		private toc_team_member_list.p_member m_data;
	}
}
