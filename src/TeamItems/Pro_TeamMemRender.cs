/*
 * Renders one row of the my-team member grid from a p_team_player_info. Clicking another member's
 * row opens a pop menu of actions against that member. The entries come from
 * PanelMyTeam.TeamMemberPopMenu, and onSelect dispatches on their Name to friend and team calls.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TeamItems
{
	internal class Pro_TeamMemRender : ItemRender
	{
		public override void Awake()
		{
			this.name = this.m_tran.Find("txt_name").GetComponent<Text>();
			this.level = this.m_tran.Find("txt_level").GetComponent<Text>();
			this.level_tittle = this.m_tran.Find("txt_score").GetComponent<Text>();
			this.icon = this.m_tran.Find("head_icon").GetComponent<Image>();
		}

		protected override void OnSetData(object data)
		{
			// An "as" cast, so data of another type becomes null and the next line throws
			// NullReferenceException.
			this.m_data = (data as p_team_player_info);
			Sprite sprite = ResourceManager.LoadRoleIcon(this.m_data.icon, 0);
			if (sprite != null)
			{
				this.icon.SetSprite(sprite, "");
				// Resizes the image to the sprite's own pixel size.
				this.icon.SetNativeSize();
			}
			this.name.text = this.m_data.name;
			this.level.text = this.m_data.level.ToString();
			// Looked up by honor through GetTitle; Name is read with no null check.
			TDScoreTitle line = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitle(this.m_data.honor);
			this.level_tittle.text = line.Name;
			// Clearing first keeps a single handler on the row when the same render receives new
			// data.
			ClickListener.Get(this.m_tran.gameObject).ClearClick();
			ClickListener.Get(this.m_tran.gameObject).AddClick(delegate(GameObject param0, PointerEventData param1)
			{
				this.click();
			});
		}

		private void click()
		{
			// Clicking your own row opens no menu.
			if (this.m_data.id == MainPlayer.Id)
			{
				return;
			}
			PopMenuItem[] teamMemberPopMenu = PanelMyTeam.TeamMemberPopMenu;
			// The menu is anchored at the name text's world position.
			PopMenu.CreateDropList(145, new Action<PopMenuItem>(this.onSelect), this.name.GetComponent<RectTransform>().position, new Vector3(200f, 40f, 0f), teamMemberPopMenu);
		}

		private void onSelect(PopMenuItem data)
		{
			if (data.Name == "ADDFRIEND")
			{
				FriendModel.AddFriend(this.m_data.id);
			}
			else if (data.Name == "BLACK")
			{
				FriendModel.AddBlackList(this.m_data.id);
			}
			else if (data.Name == "LOOKUP")
			{
				FriendModel.GetViewPlayerById(this.m_data.id);
			}
			else if (data.Name == "PRIVATE")
			{
				FriendModel.ChatToSomeone(this.m_data.id, this.m_data.name, this.m_data.sex, this.m_data.level, this.m_data.icon, UIManager.GetPanel<PanelTeamHall>());
			}
			else if (data.Name == "KICK")
			{
				// The member's name is appended directly after the question mark.
				string msg = "Confirm to kick?" + this.m_data.name;
				// The kick is sent only after OK, and the delegate reads m_data at that moment,
				// not when the dialog opened.
				UIManager.ShowTipPanel(msg, delegate()
				{
					TeamModel.KickPlayer(this.m_data.id);
				}, null, false, true, "OK", "Cancel", 0f, 0, null);
			}
		}

		private Text name;

		private Text level;

		private Text level_tittle;

		private Image icon;

		private p_team_player_info m_data;
	}
}
