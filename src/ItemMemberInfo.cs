/*
 * Renders one member card from a p_corps_member_toc: head icon and frame, VIP badge, gender, honor
 * title icon and name, level, fighting power, role icon and online background. A click on another
 * member opens PanelCorps.ClickMemberOptions as a drop list on PanelCorps or PanelCorpsPerpare,
 * whichever is open. OnOption forwards the choice to PanelCorps.DoOption, then hides that same
 * panel's drop target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemMemberInfo : ItemRender
{
    private p_corps_member_toc m_data;
    private Text labelName;
    private GameObject onlineBg;
    private Image imgFrame;
    private Image imgType;
    private Image headImage;
    private Image genderImage;
    private Image sexImage;
    private Text levelText;
    private Text rankText;
    private Text gradeText;
    private Text loginText;
    private ConfigScoreTitle _ConfigData_ScoreTitle;
    public GameObject m_vip;
    public Text m_viplevel;
    private Image m_bound;

    public override void Awake()
    {
        labelName = transform.Find("namebk/name").GetComponent<Text>();
        imgType = transform.Find("info").GetComponent<Image>();
        imgFrame = transform.Find("headframe/heroVip").GetComponent<Image>();
        headImage = transform.Find("headframe/head").GetComponent<Image>();
        m_vip = m_tran.Find("headframe/head/vip").gameObject;
        m_viplevel = m_tran.Find("headframe/head/vip/Text").GetComponent<Text>();
        m_bound = m_tran.Find("headframe/head/bound").GetComponent<Image>();
        sexImage = transform.Find("rank/img").GetComponent<Image>();
        genderImage = transform.Find("sex").GetComponent<Image>();
        levelText = transform.Find("level/Text").GetComponent<Text>();
        rankText = transform.Find("rank/Text").GetComponent<Text>();
        gradeText = transform.Find("credit").GetComponent<Text>();
        onlineBg = transform.Find("online_bg").gameObject;

		UGUIClickHandler.Get(transform).onPointerClick = OnClick;
        _ConfigData_ScoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>();
    }

	private void OnClick(GameObject target, PointerEventData eventData)
	{
        // 不是自己才有点操作
        if (m_data.id != PlayerSystem.userId)
        {
            // PanelCorps is used when open, otherwise PanelCorpsPerpare; OnOption makes the same
            // choice, so the drop target shown here is the one hidden.
            if (UIManager.IsOpen<PanelCorps>())
            {

                UIManager.GetPanel<PanelCorps>().dropTarget.TrySetActive(true);
                UIManager.ShowDropList(PanelCorps.ClickMemberOptions, OnOption,
                    UIManager.GetPanel<PanelCorps>().transform, target.transform, new Vector2(200, 0), UIManager.Direction.Down, 145, 55, UIManager.DropListPattern.Pop);

            }
            else
            {
                UIManager.GetPanel<PanelCorpsPerpare>().dropTarget.TrySetActive(true);
                UIManager.ShowDropList(PanelCorps.ClickMemberOptions, OnOption,
                    UIManager.GetPanel<PanelCorpsPerpare>().transform, target.transform, new Vector2(200, 0), UIManager.Direction.Down, 145, 55, UIManager.DropListPattern.Pop);
            }
        }
	}

	private void OnOption(ItemDropInfo info)
	{
        PanelCorps.DoOption(info.subtype, m_data);

        if (UIManager.IsOpen<PanelCorps>())
        {

            UIManager.GetPanel<PanelCorps>().dropTarget.TrySetActive(false);
        }
        else
        {
            UIManager.GetPanel<PanelCorpsPerpare>().dropTarget.TrySetActive(false);
        }
	}
	protected override void OnSetData (object data)
    {
        m_data = data as p_corps_member_toc;
        labelName.text = m_data.name;
        // The level text puts the number first, e.g. 12Lv.
        levelText.text = m_data.level + "Lv";
        TDScoreTitle title = _ConfigData_ScoreTitle.GetTDScoreTitle(m_data.honor);
        rankText.text = title.Name;
        gradeText.text = m_data.fighting.ToString();
		ExtendFuncHelper.SetSprite(this.headImage, ResourceManager.LoadRoleIcon(m_data.icon));
        // sexImage carries the honor title's icon at the sprite's native size, while genderImage
        // below shows male for sex 0 and female otherwise.
        ExtendFuncHelper.SetSprite(this.sexImage, ResourceManager.LoadSprite("Common2", title.IconKey));
        this.sexImage.SetNativeSize();
        string typeName = "corps" + m_data.member_type;

        // The frame overlay is visible only for a nonzero head_frame_id, whose config line
        // supplies its sprite.
        ExtendFuncHelper.TrySetActive(m_bound.gameObject, m_data.head_frame_id != 0); // 是时装
        ConfigRoleIconBoxLine line = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(m_data.head_frame_id);
        ExtendFuncHelper.SetSprite(m_bound, ResourceManager.LoadSprite("Common2", line.Icon));
        ExtendFuncHelper.SetSprite(this.imgType, ResourceManager.LoadSprite("Common2", typeName));
        ExtendFuncHelper.SetSprite(this.genderImage, ResourceManager.LoadSprite("Common2", m_data.sex == 0 ? "male" : "female"));
        // The VIP badge appears for any nonzero vip_level; the level text is set even while the
        // badge is hidden.
        ExtendFuncHelper.TrySetActive(m_vip, m_data.vip_level != 0);
        m_viplevel.text = m_data.vip_level.ToString();

        
        // handle 0 grays the online background; any other value restores the normal shader.
        if (m_data.handle == 0)
        {
			Util.SetGoGrayShader(onlineBg, true);
		}
		else
		{
			Util.SetNormalShader(onlineBg.GetComponent<Image>());

		}

        // The heroVip frame is hidden on every binding.
        ExtendFuncHelper.TrySetActive(imgFrame.gameObject, false);
    }
}
