/*
 * Renders one member row in the corps management list from a p_corps_member_toc: name, level,
 * honor title, fighting power, role icon and online state. Clicking another member's row shows
 * PanelCorpsManage's drop target and a drop list whose options depend on the player's own role.
 * The chosen entry goes to the panel's DoOption with this row's record, and the drop target is
 * hidden again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemManagerMemberInfo : ItemRender
{
    private p_corps_member_toc m_data;
    private Text labelName;
    private Image imgFrame;
    private Image imgType;
    private Image headImage;
    private Image sexImage;
    private Text levelText;
    private Text rankText;
    private Text gradeText;
    private Text loginText;
    private GameObject onlineBg;
    private ConfigScoreTitle _ConfigData_ScoreTitle;

    public override void Awake()
    {
        labelName = transform.Find("namebk/name").GetComponent<Text>();
        imgType = transform.Find("info").GetComponent<Image>();
        levelText = transform.Find("lvl").GetComponent<Text>();
        rankText = transform.Find("rank").GetComponent<Text>();
        gradeText = transform.Find("all_grade").GetComponent<Text>();
        loginText = transform.Find("online_text").GetComponent<Text>();

		UGUIClickHandler.Get(transform).onPointerClick = OnClick;
		onlineBg = transform.Find("online_bg").gameObject;
        // The score title config is fetched once per item and reused for every bound record.
        _ConfigData_ScoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>();
    }

    protected override void OnSetData (object data)
    {
        m_data = data as p_corps_member_toc;
        labelName.text = m_data.name;
		levelText.text = m_data.level.ToString();
		// Honor maps to a title through the config; the title's Name becomes the rank text.
		TDScoreTitle title = _ConfigData_ScoreTitle.GetTDScoreTitle(m_data.honor);
        rankText.text = title.Name;
        gradeText.text = m_data.fighting.ToString();
        loginText.text = TimeUtil.LastLoginString(m_data.logout_time);
        // The role sprite name is corps plus member_type, e.g. type 2 gives corps2.
        string typeName = "corps" + m_data.member_type;
        ExtendFuncHelper.SetSprite(this.imgType, ResourceManager.LoadSprite("Common2", typeName));

		// handle 0 counts as offline: the background gets the gray shader and the text shows the
		// last logout time. Any other value shows a green Online label and restores the normal
		// shader.
		if (m_data.handle == 0)
		{
			Util.SetGoGrayShader(onlineBg, true);
            loginText.text = TimeUtil.LastLoginString(m_data.logout_time);
		}
		else
		{
			loginText.text = "<color='#00ff00'>Online</color>";
			Util.SetNormalShader(onlineBg.GetComponent<Image>());

		}
    }

	private void OnClick(GameObject target, PointerEventData eventData)
	{
        // Clicks on the player's own row do nothing.
        if (m_data.id != PlayerSystem.userId)
        {
			PanelCorpsManage panel = UIManager.GetPanel<PanelCorpsManage>();
			panel.dropTarget.TrySetActive(true);

            p_corps_member_toc ownInfo = CorpsDataManager.GetMyInfo();

            ItemDropInfo[] dropInfos;

            // Member types below TYPE_MEMBER count as officers: from TYPE_VICE_LEADER up get the
            // vice-leader menu, lower values the leader menu; others, or no own info, get the plain member
            // menu.
            if (ownInfo != null && ownInfo.member_type < (int)CORPS_MEMBER_TYPE.TYPE_MEMBER)
            {
				if (ownInfo.member_type >= (int)CORPS_MEMBER_TYPE.TYPE_VICE_LEADER)
				{
					dropInfos = panel.ClickViceLeaderOptions;
				}
				else
				{
					dropInfos = panel.ClickLeaderOptions;
				}
            }
            else
            {
                dropInfos = panel.ClickMemberOptions;
            }

			UIManager.ShowDropList(dropInfos, OnOption, 
				panel.transform, target.transform, new Vector2(0, 0), UIManager.Direction.Down, 145, 55, UIManager.DropListPattern.Pop);
        }
	}

	private void OnOption(ItemDropInfo info)
	{
		PanelCorpsManage panel = UIManager.GetPanel<PanelCorpsManage>();
		if (panel != null)
			panel.DoOption(info.subtype, m_data);

		// The drop target is hidden after the option runs.
		UIManager.GetPanel<PanelCorpsManage>().dropTarget.TrySetActive(false);
	}

}
