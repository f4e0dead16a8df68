/*
 * Draws one recruitment message (the sender's icon and name plus configured text with an apply
 * link) and sizes itself to that text. Tapping the background sends a join request for the
 * message's team, limited by PanelTeamList.Instance's per-team click timing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TeamItems
{
	internal class RecruitMsgListItem : MsgDisplayItem
	{
		public override void init()
		{
			// Child lookups run only on the first call; the click handler is cleared and re-added
			// on every call.
			if (this.txt_content == null)
			{
				this.txt_content = this.m_rect.Find("txt_msg").GetComponent<Text>();
				this.headIcon = this.m_rect.Find("head_icon").GetComponent<Image>();
				this.name = this.m_rect.Find("txt_name").GetComponent<Text>();
				this.bgImg = this.m_rect.Find("bg").GetComponent<Image>();
			}
			ClickListener.Get(this.bgImg.gameObject).ClearClick();
			ClickListener.Get(this.bgImg.gameObject).AddClick(delegate(GameObject param0, PointerEventData param1)
			{
				this.click();
			});
		}

		protected override void OnCreateView(object data)
		{
			this.init();
			this.m_data = (data as p_recruit);
			ConfigTeamRecruitLine line = ConfigManager.GetConfig<ConfigTeamRecruit>().GetLine(this.m_data.words);
			// An unknown words id logs and returns before text or sizes are set, so the item keeps
			// its earlier contents and height.
			if (line == null)
			{
				Logger.Error("config == null ConfigTeamRecruit id=" + this.m_data.words, null);
				return;
			}
			this.txt_content.text = line.words + " <color=#7125f1>[Apply to join]</color>";
			this.headIcon.SetSprite(ResourceManager.LoadRoleIcon(this.m_data.icon, 0), "");
			this.name.text = this.m_data.name;
			// Item height is 37 above the text, plus the text height, plus 17 below. For example,
			// a preferredHeight of 20 gives 74, and the background becomes 177 by 27.
			this.OnSetItemHeight(37f + this.txt_content.preferredHeight + 17f);
			this.bgImg.rectTransform.sizeDelta = new Vector2(177f, this.txt_content.preferredHeight + 7f);
			// Applies the computed height to the row, keeping its width.
			this.m_rect.sizeDelta = new Vector2(this.m_rect.sizeDelta.x, this.m_itemHeight);
		}

		protected override void OnSetItemHeight(float height)
		{
			this.m_itemHeight = height;
		}

		private void click()
		{
			if (this.m_data == null)
			{
				return;
			}
			// The click time is recorded only when the apply is allowed, just before the request
			// is sent.
			if (!PanelTeamList.Instance.canApplyThisTeam(this.m_data.team_id))
			{
				TipsManager.Instance.ShowTips("You are tapping too fast. Try later", default(Vector4), default(Vector2), 3, 1f);
				return;
			}
			PanelTeamList.Instance.addApplyClickTime(this.m_data.team_id);
			TeamModel.send_team_apply(this.m_data.team_id);
		}

		private Text txt_content;

		private Image headIcon;

		private Text name;

		private Image bgImg;

		private p_recruit m_data;
	}
}
