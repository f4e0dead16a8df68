/*
 * Renders one row of a list of join applications. Awake caches the row's child widgets and its
 * click handler. OnSetData fills name, level, head icon and a membership badge from a
 * p_corps_apply_toc. A click opens a two-entry pop menu, and OnOption forwards the chosen entry to
 * PanelCorps.DoOption. OnOption copies from the stored record, so OnSetData must run before any
 * click is handled.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemApplyInfo : ItemRender
{
	private Text labelName;
	private Text labelLevel;
	private Image imgHead;
	private Image imgArmy;
	private Image m_imgVipMark;
	private GameObject m_gObjVipMark;
	private GameObject m_gObjName;
	/// <summary>
	/// The name position is captured once in Awake; every OnSetData restores it before a row
	/// without a badge shifts it.
	/// </summary>
	private Vector2 m_vNameDefaultPos;

    private p_corps_apply_toc m_data;

	public override void Awake()
	{
		labelName = transform.Find("name").GetComponent<Text>();
		labelLevel = transform.Find("imgLv/Text").GetComponent<Text>();
		imgHead = transform.Find("imgHead/head").GetComponent<Image>();
		imgArmy = transform.Find("imgArmy").GetComponent<Image>();
		imgArmy.gameObject.TrySetActive(false);

        m_gObjVipMark = transform.Find("vip").gameObject;
        m_imgVipMark = transform.Find("vip").GetComponent<Image>();
        m_gObjName = transform.Find("name").gameObject;
        m_vNameDefaultPos = m_gObjName.GetComponent<RectTransform>().anchoredPosition;
		UGUIClickHandler.Get(this.transform).onPointerClick = OnClick;
	}

    protected override void OnSetData (object data)
    {
        m_data = data as p_corps_apply_toc;
        labelName.text = m_data.name;
        labelLevel.text = string.Format ("Lv.{0}", m_data.level);
		ExtendFuncHelper.SetSprite(this.imgHead, ResourceManager.LoadRoleIcon(m_data.icon, 0));
        // Reset first, because a previous row without a badge may have moved the name left and
        // item objects are reused.
        m_gObjName.GetComponent<RectTransform>().anchoredPosition = m_vNameDefaultPos;

        // vip_level is cast straight to the enum; a value matching none of the three branches
        // leaves the badge as the last bound row set it.
        MemberManager.MEMBER_TYPE type = (MemberManager.MEMBER_TYPE)m_data.vip_level;
        if (type == MemberManager.MEMBER_TYPE.MEMBER_NONE)
        {
            ExtendFuncHelper.TrySetActive(m_gObjVipMark, false);
            Vector2 size = m_gObjVipMark.GetComponent<RectTransform>().sizeDelta;
            // With the badge hidden, the name slides left by the badge width, e.g. default x 120
            // and width 30 give x 90.
            m_gObjName.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_vNameDefaultPos.x - size.x, m_vNameDefaultPos.y);
        }
        else if (type == MemberManager.MEMBER_TYPE.MEMBER_NORMAL)
        {
            ExtendFuncHelper.TrySetActive(m_gObjVipMark, true);
            ExtendFuncHelper.SetSprite(m_imgVipMark, ResourceManager.LoadSprite("Common", "member_icon"));
            m_imgVipMark.SetNativeSize();
        }
        else if (type == MemberManager.MEMBER_TYPE.MEMBER_HIGH)
        {
            ExtendFuncHelper.TrySetActive(m_gObjVipMark, true);
            ExtendFuncHelper.SetSprite(m_imgVipMark, ResourceManager.LoadSprite("Common", "high_member_icon"));
            m_imgVipMark.SetNativeSize();
        }
    }

	private void OnClick(GameObject target, PointerEventData eventData)
	{
		PopMenuItem[] optionDropList =
		{
			new PopMenuItem() {Name = "LOOKUP", Label = "View Info"},
			new PopMenuItem() {Name = "PRIVATE", Label = "PM"}
		};

		PopMenu.CreateDropList(
			145,
			OnOption,
			this.GetComponent<RectTransform>().position,
			new Vector3(280, 40, 0),
			optionDropList);
	}

	private void OnOption(PopMenuItem cmd)
	{
		// Only id, name, level and icon are copied into a member record, which is the type
		// PanelCorps.DoOption takes here.
		p_corps_member_toc info = new p_corps_member_toc();
		info.id = m_data.id;
		info.name = m_data.name;
		info.level = m_data.level;
		info.icon = m_data.icon;

		if (cmd.Name == "LOOKUP")
		{
			PanelCorps.DoOption("1", info);
		}
		else if (cmd.Name == "PRIVATE")
		{
			PanelCorps.DoOption("2", info);
		}
	}
}
