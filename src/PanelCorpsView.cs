/*
 * Shows a read-only corps profile. OnShow takes a toc_corps_view_info from the first panel
 * parameter. InitView copies its fields into labels, flag and emblem sprites, a progress slider, a
 * sorted manager list and grade icons. The rank label comes from PanelCorpsList.m_selectQueue,
 * which this panel consumes and resets to 0.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelCorpsView : BasePanel
{
	private Text m_txtCorpsName;
    private Image m_imgFlag;
    private Image m_imgBiaozhi;
    private Text m_txtLvl;
    private Text m_txtNotice;
    private Text m_txtCorpsId;
    private Text m_txtCapacity;
    private Slider m_sliderFight;
    private Text m_txtFight;
    private Text m_txtConstruct;
    private Text m_corpGrade;
    private Text m_activeValue;

    private Text m_rankNum;

	private DataGrid m_memberListDataGrid;
	private DataGrid m_gradeDataGrid;

    private toc_corps_view_info m_data;

	public PanelCorpsView()
	{
		SetPanelPrefabPath("UI/Corps/PanelCorpsView");
		AddPreLoadRes("UI/Corps/PanelCorpsView", EResType.UI);
		AddPreLoadRes("Atlas/Common2", EResType.Atlas);
	}

	public override void Init()
	{
        m_txtCorpsName = m_tran.Find("icon_kuang/name").GetComponent<Text>();
        m_imgFlag = m_tran.Find("icon_kuang/flag").GetComponent<Image>();
        m_imgBiaozhi = m_tran.Find("icon_kuang/biaozhi").GetComponent<Image>();
        m_txtLvl = m_tran.Find("lvl").GetComponent<Text>();
        m_txtNotice = m_tran.Find("notice/content").GetComponent<Text>();
        m_txtCorpsId = m_tran.Find("corps_id/value").GetComponent<Text>();
        m_txtCapacity = m_tran.Find("corps_capacity/value").GetComponent<Text>();
        m_sliderFight = m_tran.Find("contribute/slider").GetComponent<Slider>();
        m_txtFight = m_tran.Find("contribute/content").GetComponent<Text>();
        m_txtConstruct = m_tran.Find("construct/content").GetComponent<Text>();
        m_corpGrade = m_tran.Find("grade/Text").GetComponent<Text>();
        m_activeValue = m_tran.Find("activeValue/Text").GetComponent<Text>();
        m_rankNum = m_tran.Find("rank_num/Text").GetComponent<Text>();

		m_tran.Find("ScrollRect/content").gameObject.AddComponent<DataGrid>();
		m_memberListDataGrid = m_tran.Find("ScrollRect/content").GetComponent<DataGrid>();
		m_memberListDataGrid.SetItemRender(m_tran.Find("ScrollRect/line").gameObject, typeof(ItemViewMemberInfo));
		// The member grid reuses looped item renders, each drawn by ItemViewMemberInfo.
		m_memberListDataGrid.useLoopItems = true;

		m_tran.Find("icon_kuang/content").gameObject.AddComponent<DataGrid>();
		m_gradeDataGrid = m_tran.Find("icon_kuang/content").GetComponent<DataGrid>();
	    m_gradeDataGrid.SetItemRender(m_tran.Find("icon_kuang/content/grade").gameObject, typeof(ItemCorpsGrade));
	}

	public override void Update()
	{

	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += OnClose;
	}

	public override void OnShow()
	{
		// With no parameter, m_data and every label keep what the last show set.
		if (m_params.Length <= 0)
            return;
        m_data = m_params[0] as toc_corps_view_info;
        InitView();
	}

    protected void InitView()
    {
        var config = ConfigManager.GetConfig<ConfigCorpsLevel>();
        // Progress is measured against the next level's Activeness. When no next-level line
        // exists, the current level's line is used instead.
        ConfigCorpsLevelLine levelInfo1 = config.GetLine(m_data.level + 1);
        if (levelInfo1 == null)
            levelInfo1 = config.GetLine(m_data.level);

        m_tran.FindChild("contribute/content").GetComponent<Text>().text = m_data.fighting + "/" + levelInfo1.Activeness;
        // Float division gives the slider ratio, so fighting 300 against 1200 gives 0.25.
        m_tran.FindChild("contribute/slider").GetComponent<Slider>().value = (float)m_data.fighting / (float)levelInfo1.Activeness;
        m_tran.FindChild("construct/content").GetComponent<Text>().text = m_data.tribute.ToString();
        m_txtCorpsName.text = m_data.corps_name;
        // For example, logo_pannel 2 and logo_color 3 select the sprite "f2_c3" in the Icon atlas.
        string flagIcon = "f" + m_data.logo_pannel + "_c" + m_data.logo_color;
        m_imgFlag.SetSprite(ResourceManager.LoadSprite("Icon", flagIcon));
        string biaozhiIcon = "biaozhi_" + m_data.logo_icon;
		m_imgBiaozhi.SetSprite(ResourceManager.LoadSprite("Icon", biaozhiIcon));
		m_txtLvl.text = string.Format("Lv: {0}", m_data.level);
		m_txtCorpsId.text = m_data.corps_id.ToString();
		m_txtCapacity.text = m_data.member_cnt + "/" + m_data.max_member;
        m_txtNotice.text = m_data.notice;
        // The grade title is chosen by the fighting score. If no line matches, the label keeps its
        // previous text.
        ConfigCorpsGradeLine gradeInfo = ConfigManager.GetConfig<ConfigCorpsGrade>().getScoreTitleInfo(m_data.fighting);
        if (gradeInfo != null)
            m_corpGrade.text = gradeInfo.Name;
        m_activeValue.text = m_data.fighting.ToString();

        // m_selectQueue passes a value once from PanelCorpsList. It shows only when non-zero and
        // is then reset, so a later show without a new value leaves the old label text.
        if (PanelCorpsList.m_selectQueue != 0) m_rankNum.text = PanelCorpsList.m_selectQueue.ToString();
        PanelCorpsList.m_selectQueue = 0;

        System.Collections.Generic.List< toc_corps_view_info.manager> managers = new System.Collections.Generic.List< toc_corps_view_info.manager>(m_data.managers);
        // The copy is sorted by ascending member_type using subtraction, so types 3, 1, 2 become
        // 1, 2, 3. m_data.managers keeps its order.
        managers.Sort((a, b) => { return a.member_type - b.member_type; });
		m_memberListDataGrid.Data = managers.ToArray();

		// PanelCorps.ShowGradeIcon draws the grade icons for this level into the grade grid.
		PanelCorps.ShowGradeIcon(m_data.level, m_gradeDataGrid);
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

	protected void OnClose(UnityEngine.GameObject target, PointerEventData eventData)
	{
		HidePanel();
	}
}
