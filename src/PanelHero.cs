/*
 * Runs a hero browsing screen. On show it fills a grid with hero config lines and picks a starting
 * hero from the opening params. Each selection goes through OnHeroSelected, which comes from a
 * grid click, the previous/next buttons, the params or a purchase reply. OnHeroSelected refreshes
 * the name, type sprites, rune page, skill slots, degree progress and unlock prices. It also
 * writes the static SelectedHeroId and SelectedItemHeroId, which the brief, skill, unlock and rune
 * handlers and UpdateUnlockThing read later, so those handlers depend on a selection having been
 * made. Init must run before InitEvent, because InitEvent wires the widgets Init finds, and Update
 * polls the trial countdown each frame while the panel is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
public class PanelHero : BasePanel
{
	private Tabbar m_tabbarProp;
	private DataGrid m_dataGrid;
	private DataGrid m_dataGridProp;

	private Image m_imgHeroType;
	private Text m_txtHeroName;

	private GameObject m_goHeroDegree;

	private RectTransform m_tranProp;
	private Button m_btnBrief;
	private Button m_btnSkill;
	/// <summary>
	/// Config hero id of the current selection, written by OnHeroSelected and OnShow. It is public
	/// static, so it can be read without this instance, and OnHide resets it to 0.
	/// </summary>
	public static int SelectedHeroId = 0;
	/// <summary>
	/// Hero item id from ItemDataManager.GetHeroItemId for the current selection. The unlock click
	/// and UpdateUnlockThing key off it, and OnHide does not reset it.
	/// </summary>
	public static int SelectedItemHeroId = 0;
	/// <summary>
	/// Clones of skillPrefab made for the selected hero; they are destroyed at the start of the
	/// next selection.
	/// </summary>
	List<GameObject> m_SkillList = new List<GameObject>();   //动态生成技能需要
	/// <summary>
	/// Skill table lines found for those clones, cleared on each selection. When a lookup fails, a
	/// clone is kept without an entry here, so the two lists need not line up by index.
	/// </summary>
	List<TDSSKillInfo> m_skillListInfo = new List<TDSSKillInfo>();   //动态生成技能需要
	GameObject skillPrefab;


	PanelHeroTitle m_panelHeroTitle;//由 Title来根据情况 则坚持 皮肤 专武 升阶 属性 锻炼


	Text text_Name;//类型文本
	Text text_SkillDes;
	Text m_txtDegreeName;//亲密度等阶
	Text m_txtDegreeValue;//加成值
	Image m_imgDegreeProgress;//进度
	Text m_txtDegreeDesc;//显示描述
	Text m_txtDegreeLevel;//等级
	Image image_Type;//类型图片
	Image m_degreeIcon;

	Image m_circle;

	public Image m_imgMoney;
	public Text m_txtMoney;
	public Image m_imgMoney1;
	public Text m_txtMoney1;

	Button m_btnUnlock;

	GameObject m_runeObj;
	Text m_runeNum;
	Text m_runeName;

	GameObject m_expericeObj;
	Text m_expericeTime;

	/// <summary>
	/// Config hero id that the previous/next buttons step from and the trial countdown reads; 0
	/// means nothing is selected yet, and UpdateHeroExperice then does nothing.
	/// </summary>
	int m_SelectedId;//当前选中的

	GameObject m_or;
	PanelHeroInfo m_heroInfoView;

	//问号 属性后面
	Text m_getway;

	/// <summary>
	/// Ids of every ConfigHero line with IsHero, in table order, built once in Init. Previous/next
	/// wrap over this list, which is not filtered by ID &gt;= 1001 the way the grid list is, so the
	/// two orders can differ.
	/// </summary>
	List<int> m_heroIds;

	//显示阶级亲密度情况
	GameObject m_degreeGo;

	GameObject heroLimit;
	Text heroLeftTime;
	uint timeLimit;
    public PanelHero()
    {
        // Registers the prefab path and the resources and sub-panels to preload; the "Raise" atlas
        // is where the degree icon sprites are loaded from in OnHeroSelected.
        SetPanelPrefabPath("count/viewHero");
        AddPreLoadRes("Materials/mat_hall_player", EResType.Material);
        AddPreLoadRes("Materials/mat_hall_weapon", EResType.Material);

        AddPreLoadPanel<PanelHeroTitle>();
        AddPreLoadPanel<PanelHeroInfo>();
        AddPreLoadPanel<PanelHeroSkin>();
		AddPreLoadPanel<PanelHeroWeapon>();
		AddPreLoadPanel<PanelHeroEffect>();
        AddPreLoadPanel<PanelSkillInfo>();

        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        AddPreLoadRes("Atlas/Raise", EResType.Atlas);

    }

    public override void Init()
    {
		// Every widget is found by a path under m_tran, so each path must match the prefab
		// hierarchy; a missing child makes Find return null and the chained GetComponent call
		// throw.
		this.m_tranProp = this.m_tran.Find("prop").GetComponent<RectTransform>();
		this.m_tabbarProp = this.m_tran.Find("prop/tabbar").gameObject.AddComponent<Tabbar>();
		this.m_tabbarProp.AddTab("baseProp", this.m_tran.Find("prop/tabbar/baseProp").GetComponent<Toggle>());
		this.m_tabbarProp.AddTab("extraProp", this.m_tran.Find("prop/tabbar/extraProp").GetComponent<Toggle>());

		m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
		m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item"), typeof(ItemRenderHeroHead));

		m_dataGridProp = m_tran.Find("prop/propScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        //修复了点击改变选择主题插槽
		m_dataGridProp.useClickEvent = false;
		m_dataGridProp.autoSelectFirst = false;
		m_dataGridProp.SetItemRender(m_tran.Find("prop/propScrollDataGrid/content/item"), typeof(ItemRenderHeroProp));


		m_imgHeroType = m_tran.Find("heroName/imgHeroType").GetComponent<Image>();
		m_txtHeroName = m_tran.Find("heroName/txtHeroName").GetComponent<Text>();

		m_btnBrief = m_tran.Find("brief").GetComponent<Button>();
		m_btnSkill = m_tran.Find("skill").GetComponent<Button>();

		skillPrefab = m_tran.Find("Skills/skill").gameObject;

		text_Name = m_tran.Find("Txt_Name").GetComponent<Text>();
		text_SkillDes = m_tran.Find("Txt_SkillDes").GetComponent<Text>();
		m_txtDegreeValue = m_tran.Find("viewDegree/degree/value/desc").GetComponent<Text>();
		m_imgDegreeProgress = m_tran.Find("viewDegree/degree/value/progress").GetComponent<Image>();
		m_txtDegreeDesc = m_tran.Find("viewDegree/degree/value/Text").GetComponent<Text>();
		m_txtDegreeLevel = m_tran.Find("viewDegree/degree/bg/level").GetComponent<Text>();
		m_txtDegreeName = m_tran.Find("viewDegree/degree/name").GetComponent<Text>();

		m_goHeroDegree = m_tran.Find("viewDegree/degree").gameObject;
		image_Type = m_tran.Find("Image_Type").GetComponent<Image>();
		m_degreeIcon = m_tran.Find("viewDegree/degree/bg/icon").GetComponent<Image>();

        m_circle = m_tran.Find("viewDegree/degree/bg/circle").GetComponent<Image>();
		m_degreeGo = m_tran.Find("viewDegree").gameObject;

		m_runeObj = m_tran.Find("runeInfo").gameObject;
		m_runeNum = m_tran.Find("runeInfo/icon/num").GetComponent<Text>();
		m_runeName = m_tran.Find("runeInfo/name").GetComponent<Text>();

		m_btnUnlock = m_tran.Find("viewHeroInfo/btnUnlock").GetComponent<Button>();
		m_imgMoney = m_tran.Find("viewHeroInfo/moneyGrid/money").GetComponent<Image>();;
		m_txtMoney = m_tran.Find("viewHeroInfo/moneyGrid/money/Text").GetComponent<Text>();
		m_imgMoney1 = m_tran.Find("viewHeroInfo/moneyGrid/money1").GetComponent<Image>();;
		m_txtMoney1 = m_tran.Find("viewHeroInfo/moneyGrid/money1/Text").GetComponent<Text>();
		// The money widgets start hidden; UpdateUnlockThing shows them only when a mall entry
		// exists and the hero is not permanently owned.
		ExtendFuncHelper.TrySetActive(this.m_txtMoney.gameObject, false);
		ExtendFuncHelper.TrySetActive(this.m_imgMoney.gameObject, false);
		ExtendFuncHelper.TrySetActive(this.m_txtMoney1.gameObject, false);
		ExtendFuncHelper.TrySetActive(this.m_imgMoney1.gameObject, false);

		// m_heroInfoView is a plain view toggled by ShowInfoView. The group views added next are
		// the ones CurGroupView and ShowGroupView work with: OnHeroSelected re-shows the current
		// one and Update ticks it.
		m_heroInfoView = AddView<PanelHeroInfo>();

        AddGroupView<PanelHeroSkin>();
		AddGroupView<PanelHeroWeapon>();
		AddGroupView<PanelHeroEffect>();
		AddGroupView<PanelHeroSkill>();
		AddGroupView<PanelHeroChip>();

        Lanratix.FightRolePreview.Init();

		this.m_expericeObj = this.m_tran.Find("experienc").gameObject;
		this.m_expericeTime = this.m_tran.Find("experienc/time").GetComponent<Text>();;
		m_or = this.m_tran.Find("viewHeroInfo/or").gameObject;
		ExtendFuncHelper.TrySetActive (m_or, false);

		m_getway = this.m_tran.Find("viewHeroInfo/getway").GetComponent<Text>();


//=========后去全部的 英雄
		ConfigHeroLine[] heros = ConfigManager.GetConfig<ConfigHero> ().m_dataArr;
		// Built once here, so heroes added to the config later are not picked up until Init runs
		// again.
		m_heroIds = new List<int>();
		for (int i = 0; i < heros.Length;i++) {
			if (heros [i].IsHero) {
				m_heroIds.Add (heros [i].ID);
			}
		}

		heroLimit = m_tran.Find ("heroTimeLimit").gameObject;
		heroLeftTime = m_tran.Find ("heroTimeLimit/timeleft").GetComponent<Text> ();
	}

    public override void InitEvent()
    {
        // Grid rows carry ConfigHeroLine objects (OnShow fills the grid with them), and
        // OnHeroSelected casts the selected row to that type.
        m_dataGrid.onItemSelected += OnHeroSelected;
        m_tabbarProp.onTabChange += OnTabbarChange;

        // The int page id sent with the event is not used; UpdateRuneInfo re-reads the page
        // assigned to SelectedHeroId.
        this.AddEventListener<int>("ui_hero_select_rune_page", UpdateRuneInfo);

		AddEventListener<bool>("hide_buy", DealBuyBtn);


		UGUIClickHandler.Get(m_btnBrief.gameObject).onPointerClick = OnBtnBrief;
		UGUIClickHandler.Get(m_btnSkill.gameObject).onPointerClick = OnBtnSkill;
		UGUIClickHandler.Get(m_btnUnlock).onPointerClick = OnBtnUnlockClick;

		UGUIClickHandler.Get(m_runeObj.gameObject).onPointerClick = OnBtnSelectRune;

		UGUIClickHandler.Get(m_tran.Find("btnPre")).onPointerClick = OnBtnPreHero;
		UGUIClickHandler.Get(m_tran.Find("btnNext")).onPointerClick = OnBtnNextHero;
		UGUIClickHandler.Get(m_tran.Find("btnBack")).onPointerClick = OnBtnBackClick;

        //监听主页选中点击返回
        AddEventListener<ConfigItemLine>("select_hero_item", UpdateShow);

        // The title view is created here, so it exists before OnShow and OnHeroSelected pass
        // m_params to it.
        m_panelHeroTitle = AddView<PanelHeroTitle>();

    }

    void UpdateShow(ConfigItemLine item)
    {
        // Only a default hero skin passes true. The flag matters only in UpdateUnlockThing's
        // branch with no mall entry, where it gates the get-way text.
        if(item is ConfigItemHeroSkinLine&&(item as ConfigItemHeroSkinLine).IsDefault)
        {
            UpdateUnlockThing(true);
        }
        else
        {
            UpdateUnlockThing(false);
        }
    }

	void OnBtnNextHero(GameObject target,PointerEventData eventData){

        // IndexOf returns -1 when m_SelectedId is not in the list, such as 0 before any selection;
        // -1 is not Count - 1, so the index becomes 0 and the first hero is chosen. With ids
        // [1001, 1002, 1003] and 1003 selected, index 2 equals Count - 1 and wraps to 1001.
        int index = m_heroIds.IndexOf(m_SelectedId);
		if (index == m_heroIds.Count - 1) {
			index = 0;
		} else {
			index += 1;
		}
		m_SelectedId = m_heroIds[index];
		// Clearing m_params stops OnHeroSelected from reopening the skin or weapon group view that
		// the opening params chose, and the title view then gets null params.
		this.m_params = null;
		OnHeroSelected(ConfigManager.GetConfig<ConfigHero> ().GetLine (m_SelectedId));
	}

	void OnBtnPreHero(GameObject target,PointerEventData eventData){

        int index = m_heroIds.IndexOf(m_SelectedId);

		// "<= 0" covers both the first entry and a not-found -1, and both wrap to the last id.
		// With [1001, 1002, 1003], selecting 1001 (index 0) moves to 1003.
		if (index <= 0) {
			index = m_heroIds.Count - 1;
		} else {

			index -= 1;
		}
		m_SelectedId = m_heroIds[index];
		this.m_params = null;
		OnHeroSelected(ConfigManager.GetConfig<ConfigHero> ().GetLine (m_SelectedId));
	}

    /// <summary>
    /// 显示等级菜单和亲密度菜单
    /// </summary>
    /// <param name="v"></param>
    public void ShowInfoView(bool v)
    {
        // True shows the info view through ShowView along with the degree block. False calls the
        // view's own hideInfo(false) instead of hiding it through the panel, and then hides the
        // degree block.
        if (v)
        {
            //先展示item库
            ShowView(m_heroInfoView, null, true);
            ExtendFuncHelper.TrySetActive(this.m_degreeGo, true);
        }
        else
        {
            //移除item库
            m_heroInfoView.hideInfo(false);
            ExtendFuncHelper.TrySetActive(this.m_degreeGo, false);
        }

    }

	void UpdateRuneInfo(int pageId)
	{
		// The rune page number from GetHeroRuneInfoById is used 1-based: page 1 reads
		// m_rune_page[0]. The same number goes to GetPageAllRuneLevelCount for the displayed
		// total.
		m_runeName.text = ItemDataManager.m_rune_page[RuneDataManager.GetHeroRuneInfoById(SelectedHeroId) - 1].name;
		m_runeNum.text = RuneDataManager.GetPageAllRuneLevelCount(RuneDataManager.GetHeroRuneInfoById(SelectedHeroId)).ToString();
	}

	void OnBtnSelectRune(GameObject target, PointerEventData eventData)
	{
		UIManager.PopPanel<PanelRunePageSelect>();
	}

	void OnBtnUnlockClick(GameObject target, PointerEventData eventData)
	{
        //带图款的英雄购买

        ConfigMallLine malllData = ItemDataManager.GetMallItem(SelectedItemHeroId);
		// Without a mall entry the click does nothing. This lookup uses GetMallItem, while the
		// button's visibility is decided by GetHeroMallItem in UpdateUnlockThing.
		if (malllData == null)
			return;
		// The hero line is fetched at SelectedItemHeroId + 1000 and handed to PanelBuyHero
		// together with the mall line as its single param.
		HeroMallData data = new HeroMallData()
		{
			herodata = ConfigManager.GetConfig<ConfigHero>().GetLine(SelectedItemHeroId + 1000),
			malldata = malllData
		};
		UIManager.PopPanel<PanelBuyHero>(new object[] { data });
	}

	void OnBtnBackClick(GameObject target, PointerEventData eventdata)
	{
        UIManager.ShowPanel<PanelMain2> ();
	}

	void OnBtnBrief(GameObject target, PointerEventData eventdata)
	{
		// Shows the story text of the selected hero in a multi-line tip sized 610 by 440.
		string info = ConfigManager.GetConfig<ConfigHero> ().GetLine (SelectedHeroId).Story;
		UIManager.ShowTipMulTextPanel (info, "Hero Introduction", 610, 440);

	}

	void OnBtnSkill(GameObject target, PointerEventData eventdata)
	{
		ConfigHeroLine data = ConfigManager.GetConfig<ConfigHero> ().GetLine (SelectedHeroId);
		UIManager.PopPanel<PanelSkillInfo>(new object[]{ data });

	}

	public void SetPropVisible(bool visible)
	{
		ExtendFuncHelper.TrySetActive(this.m_tranProp.gameObject, visible);
	}

	public void ShowPropTab(int index)
	{
		// Passes the panel's current m_params through to the tab it switches to.
		this.m_tabbarProp.ShowTab(index, this.m_params);
	}

	void OnHeroSelected(object renderData)
	{
		// The static skin and weapon selections on those panels are cleared on every hero change.
		PanelHeroWeapon.selectData = null;
		PanelHeroSkin.selectData = null;
        // renderData must be a ConfigHeroLine; any other type casts to null and the next line
        // throws.
        ConfigHeroLine heroline = renderData as ConfigHeroLine;
		m_SelectedId = heroline.ID;

		int heroItemId = ItemDataManager.GetHeroItemId(heroline.ID);

        //设置时间控件 判断是否在有限时间显示
        p_item hreoitme = ItemDataManager.GetDepotItem(heroItemId);
		// isFree is true when the player has no depot item for the hero or the item has a non-zero
		// time_limit, so it means "not permanently owned". It chooses the skin item id below and
		// the degree text, and UpdateUnlockThing uses the same rule for the price display.
		bool isFree = hreoitme == null || hreoitme.time_limit != 0;   //免费

        ConfigItemHeroLine itemData = ConfigManager.GetConfig<ConfigItemHero>().GetLine(heroItemId);
		// A missing item config logs and returns before the static ids and widgets change, so the
		// screen keeps showing the previous hero although m_SelectedId already holds the new id.
		if (itemData == null)
		{
			Logger.Error("PanelHero OnHeroSelected get ConfigItemHero is null! itemId:" + heroItemId);
			return;
		}

        Lanratix.FightRolePreview.Visible = false;
        int heroId = itemData.HeroId;
        // Display data comes from the item config's HeroId rather than from the line that was
        // passed in, so the shown hero is whatever the item config maps to.
        ConfigHeroLine heroInfo = ConfigManager.GetConfig<ConfigHero>().GetLine(itemData.HeroId);


		// A hero that is not permanently owned uses its HeroId here; an owned hero uses the
		// item_id of the skin ItemDataManager reports for it.
		int itemId = isFree ? itemData.HeroId : ItemDataManager.GetHeroSkin(heroId).item_id;
		SelectedItemHeroId = heroItemId;
		SelectedHeroId = heroId;
        bool isWeekFree = ItemDataManager.IsWeekFree(heroId);
        ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(itemId);

        //写入英雄ui内容

        //英雄符文
        m_runeName.text = ItemDataManager.m_rune_page[RuneDataManager.GetHeroRuneInfoById(SelectedHeroId) - 1].name;
        // Same 1-based rune page lookup as UpdateRuneInfo, repeated here so the rune entry follows
        // the new selection.
        m_runeNum.text = RuneDataManager.GetPageAllRuneLevelCount(RuneDataManager.GetHeroRuneInfoById(SelectedHeroId)).ToString();
		HasParams (1);
		m_txtHeroName.text = heroInfo.DispName;

        //删除掉生成的技能 slot
        foreach (var item in m_SkillList)
        {
            // The previous hero's skill slot clones are destroyed before new ones are made, so
            // slots do not pile up between selections.
            UnityEngine.Object.Destroy(item);
        }
        m_skillListInfo.Clear();



        //填充技能slot  写入技能
        for (int i = 0; i < heroInfo.SkillDispArr.Length; i++)
        {
            // One slot is cloned per non-zero entry of SkillDispArr; CreateSkillInfo skips zeros.
            CreateSkillInfo(heroInfo.SkillDispArr[i]);
        }

        // The sprite name is "heroTypeSmall_" followed by the hero type, e.g. type 2 gives
        // "heroTypeSmall_2" from the Common2 atlas; image_Type below gets the same sprite and is
        // then resized to its native size.
        ExtendFuncHelper.SetSprite(this.m_imgHeroType, ResourceManager.LoadSprite("Common2", "heroTypeSmall_" + heroInfo.Type),"");


        this.text_Name.text = heroInfo.DispName;
        text_SkillDes.text = heroInfo.TypeDes;

        //更改下方英雄类型图片
        ExtendFuncHelper.SetSprite(image_Type, ResourceManager.LoadSprite("Common2", "heroTypeSmall_" + heroInfo.Type), "");
        image_Type.SetNativeSize();

        //显示英雄新加的亲密度和经验


        hero_degree heroDegreeInfo = Game.PlayerProxy.GetHeroDegree(heroId);

        //判断是否拥有英雄 idegree==null表示你不拥有英雄
        if (heroDegreeInfo == null)
        {
            // Without a degree record the whole degree block is hidden and the fill amounts are
            // left as they were.
            ExtendFuncHelper.TrySetActive(this.m_goHeroDegree, false);

        }
        else
        {
            // percent stays 0 when a degree line is missing, so both fills are reset to empty in
            // that case.
            float percent = 0;

            //通过英雄的id 和等级 和亲密度 到 英雄亲密度 表查找对应的英雄信息
            ConfigHeroDegreeLine curentDegreeLine = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeById(heroId, heroDegreeInfo.degree);

            // Both lookups use the same hero and degree. The first line supplies the DegreeLower
            // used as the threshold; the second supplies the name, level and icon and, at max
            // level, the upper bound of the band.
            ConfigHeroDegreeLine curentLevelLine = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeByIdTest(heroId, heroDegreeInfo.degree);

            // The raw degree value is compared against this maximum to choose between the two
            // display formulas.
            int MaxLevel = ConfigManager.GetConfig<ConfigHeroDegree>().GetHeroMaxLv();


            //表示英雄的等级也好 亲密度也好  有表格表示 没找到表格 全部设置为空 表格中英雄等级亲密度有表示 
            if (curentDegreeLine == null || curentLevelLine == null)
            {
                ExtendFuncHelper.TrySetActive(this.m_goHeroDegree, false);

            }
            //小于最大等级
            else if (heroDegreeInfo.degree < MaxLevel)
            {
                // Below the maximum, progress is degree over the first line's DegreeLower: degree
                // 30 with DegreeLower 120 prints "30/120" and fills 0.25.
                ExtendFuncHelper.TrySetActive(this.m_goHeroDegree, true);

                //设置显示文本内容
                m_txtDegreeName.text = curentLevelLine.Name.ToString();
                m_txtDegreeLevel.text = "Level" + curentLevelLine.Level.ToString();
                // For a hero that is not permanently owned, the "Must owned hero" text replaces
                // the value; the value text is still filled in but stays hidden.
                if (isFree)
                {
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeDesc.gameObject, true);
                    m_txtDegreeDesc.text = "Must owned hero";
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeValue.gameObject, false);

                    m_txtDegreeValue.text = heroDegreeInfo.degree.ToString() + "/" + curentDegreeLine.DegreeLower;
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeDesc.gameObject, false);
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeValue.gameObject, true);
                    // A degree of 0 or less prints as "0" in the text, while percent below still
                    // uses the raw degree.
                    if (heroDegreeInfo.degree > 0)
                    {
                        m_txtDegreeValue.text = heroDegreeInfo.degree.ToString() + "/" + curentDegreeLine.DegreeLower;
                    }
                    else
                    {
                        m_txtDegreeValue.text = "0" + "/" + curentDegreeLine.DegreeLower;
                    }
                }
                //设置显示有阶等级图片信息
                ExtendFuncHelper.SetSprite(this.m_degreeIcon, ResourceManager.LoadSprite("Raise", curentLevelLine.IconKey), "");
                percent = (float)heroDegreeInfo.degree / (float)curentDegreeLine.DegreeLower;

            }
            else
            {
                // At or above the maximum, progress is measured within the band from the first
                // line's DegreeLower to the second line's: degree 150 with bounds 120 and 200
                // prints "30/80" and fills 0.375.
                ExtendFuncHelper.TrySetActive(this.m_goHeroDegree, true);
                //设置显示文本内容
                m_txtDegreeName.text = curentLevelLine.Name.ToString();
                m_txtDegreeLevel.text = "Level" + curentLevelLine.Level.ToString();
                if (isFree)
                {
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeDesc.gameObject, true);
                    m_txtDegreeDesc.text = "Must owned hero";
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeValue.gameObject, false);
                    m_txtDegreeValue.text = (heroDegreeInfo.degree - curentDegreeLine.DegreeLower).ToString() + "/" + (curentLevelLine.DegreeLower - curentDegreeLine.DegreeLower);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeDesc.gameObject, false);
                    ExtendFuncHelper.TrySetActive(this.m_txtDegreeValue.gameObject, true);
                    m_txtDegreeValue.text = (heroDegreeInfo.degree - curentDegreeLine.DegreeLower).ToString() + "/" + (curentLevelLine.DegreeLower - curentDegreeLine.DegreeLower);
                }

                //设置显示有阶等级图片信息
                ExtendFuncHelper.SetSprite(this.m_degreeIcon, ResourceManager.LoadSprite("Raise", curentLevelLine.IconKey), "");

                percent = (float)(heroDegreeInfo.degree - curentDegreeLine.DegreeLower) / (float)(curentLevelLine.DegreeLower - curentDegreeLine.DegreeLower);

            }
            // The same ratio drives both the ring and the bar, so they always show the same
            // fraction.
            this.m_circle.fillAmount = percent;
            this.m_imgDegreeProgress.fillAmount = percent;
        }

        //问好文本属性
        UpdateUnlockThing();

        // The active group view is re-shown so it refreshes for the newly selected hero.
        BasePanel groupPanel = CurGroupView();
        if (groupPanel != null)
            groupPanel.OnShow();

        // The title view receives the params the panel was opened with, or null after
        // previous/next.
        ShowView(m_panelHeroTitle, m_params);


        // When the panel was opened with a param, its type chooses the group view: a hero line or
        // hero skin line opens the skin view, and a weapon skin line opens the weapon view.
        if (HasParams(1))
        {

            if (m_params[0] is ConfigItemHeroSkinLine||m_params[0] is ConfigHeroLine)
            {
                ShowGroupView<PanelHeroSkin>(this.m_params, false);
            }
            else if (m_params[0] is ConfigItemWeaponSkinLine)
            {
                ShowGroupView<PanelHeroWeapon>(this.m_params,false);
            }
        }


        // Sent after every completed selection, including those made from OnShow and from the
        // previous/next buttons.
        GameDispatcher.Dispatch("proxy_player_default_role_updated");
    }

    private void UpdateUnlockThing(bool show = true)
    {
        //显示解锁扣除英雄数量 标准场 和占位专武
        int heroItemId = SelectedItemHeroId;
        //是否选择的之前有的英雄
        p_item hreoitme = ItemDataManager.GetDepotItem(heroItemId);

        // Same ownership rule as in OnHeroSelected, re-evaluated from SelectedItemHeroId so the
        // method also works when called from events.
        bool isFree = hreoitme == null || hreoitme.time_limit != 0;   //免费

        //判断是否可以购买 免费的没有商城数据
        ConfigMallLine mallData = ItemDataManager.GetHeroMallItem(heroItemId);
        // All price widgets and the "or" separator are hidden first, so only the cost groups
        // present below are turned back on.
        ExtendFuncHelper.TrySetActive(this.m_txtMoney.gameObject, false);
        ExtendFuncHelper.TrySetActive(this.m_imgMoney.gameObject, false);
        ExtendFuncHelper.TrySetActive(this.m_txtMoney1.gameObject, false);
        ExtendFuncHelper.TrySetActive(this.m_imgMoney1.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_or, false);
        // A mall entry hides the get-way text; prices, the unlock button and the degree
        // description then follow isFree.
        if (mallData != null)
        {
            ExtendFuncHelper.TrySetActive(this.m_getway.gameObject, false);

            if (mallData.CostGroup.Length >= 1)
            {
                // The displayed price is GetPriceHero's result for index 0; the CostGroup price
                // read just before it is overwritten.
                int price = mallData.CostGroup.Length > 0 ? mallData.CostGroup[0].price : 0;
                price = ItemDataManager.GetPriceHero(mallData, 0);
                m_txtMoney.text = price.ToString();
                ExtendFuncHelper.SetSprite(this.m_imgMoney, ResourceManager.LoadMoneyIcon(mallData.CostGroup[0].moneytype));
                m_imgMoney.SetNativeSize();
                ExtendFuncHelper.TrySetActive(this.m_imgMoney.gameObject, isFree);
                ExtendFuncHelper.TrySetActive(this.m_txtMoney.gameObject, isFree);
            }

            // A second cost group fills the second price slot and also shows m_or between the two
            // prices.
            if (mallData.CostGroup.Length >= 2)
            {
                int price1 = mallData.CostGroup.Length > 1 ? mallData.CostGroup[1].price : 0;
                price1 = ItemDataManager.GetPriceHero(mallData, 1);
                m_txtMoney1.text = price1.ToString();
                ExtendFuncHelper.SetSprite(this.m_imgMoney1, ResourceManager.LoadMoneyIcon(mallData.CostGroup[1].moneytype));
                m_imgMoney1.SetNativeSize();
                ExtendFuncHelper.TrySetActive(this.m_imgMoney1.gameObject, isFree);
                ExtendFuncHelper.TrySetActive(this.m_txtMoney1.gameObject, isFree);
                ExtendFuncHelper.TrySetActive(m_or, isFree);
            }

            // These lines override the degree description/value visibility set in OnHeroSelected,
            // using the same isFree rule.
            ExtendFuncHelper.TrySetActive(this.m_btnUnlock.gameObject, isFree);
            ExtendFuncHelper.TrySetActive(this.m_txtDegreeDesc.gameObject,isFree ? true: false);
            ExtendFuncHelper.TrySetActive(this.m_txtDegreeValue.gameObject, isFree ? false : true);

        }
        else
        {
            // Without a mall entry, the get-way text shows only when the hero is not permanently
            // owned and show is true; for example, UpdateShow passes false for a non-default skin
            // and hides it.
            ExtendFuncHelper.TrySetActive(this.m_getway.gameObject, isFree? show: false);
            m_getway.text = ConfigManager.GetConfig<ConfigHero>().GetLine(SelectedHeroId).GetWay;
            ExtendFuncHelper.TrySetActive(this.m_txtMoney.gameObject, false);
            ExtendFuncHelper.TrySetActive(this.m_imgMoney.gameObject, false);
            ExtendFuncHelper.TrySetActive(this.m_txtMoney1.gameObject, false);
            ExtendFuncHelper.TrySetActive(this.m_imgMoney1.gameObject, false);
            ExtendFuncHelper.TrySetActive(this.m_btnUnlock.gameObject, false);
        }
    }

    //动态创建技能
    void CreateSkillInfo(int skill)
    {
        // A skill id of 0 in SkillDispArr means an empty slot, and no clone is made for it.
        if (skill == 0)
        {
            return;
        }

        //克隆
        GameObject obj = GameObject.Instantiate(skillPrefab);
        // The clone is parented next to the template under the same parent, and its scale is reset
        // to 1 after reparenting; the template itself is left unchanged.
        obj.transform.SetParent(skillPrefab.transform.parent);
        obj.transform.localScale = Vector3.one;
        ExtendFuncHelper.TrySetActive(obj, true);
        this.m_SkillList.Add(obj);

        // The clone is already in m_SkillList before this lookup, so a missing skill logs an error
        // but still leaves a visible slot.
        TDSSKillInfo tdsInfo = SGlobalConfig.skill.GetLine(skill);
        if (tdsInfo == null)
        {
            Logger.Error("未配置技能:" + skill);
            return;
        }
        m_skillListInfo.Add(tdsInfo);
    }

	void OnTabbarChange(string s)
	{
	}

	public override void OnShow() {
		// Opening the panel hides the shop money bar and the 3D preview and moves the preview to a
		// fixed point, then requests equip and hero degree data from the server.
		UIManager.GetPanel<PanelShop> ().SetMoneyVisible (false);
		Lanratix.FightRolePreview.Visible = false;
		Lanratix.FightRolePreview.ChangeFightPoint (new Vector3[]{ new Vector3 (999.21f, 1.56f, 7.05f), new Vector3 (999.21f, 1.56f, 7.05f) });
		tos_player_item_equip_data equip = new tos_player_item_equip_data ();
		NetClient.Send (equip);
		NetClient.Send (new tos_player_hero_degree ());


		var configs = ConfigManager.GetConfig<ConfigHero>();
		var list = new System.Collections.Generic.List<ConfigHeroLine>();
		var lines = configs.m_dataArr;
		var lineCnt = 1;
		// i runs from 1 to Length and reads index i - 1, so each line is checked once; only hero
		// lines with ID >= 1001 reach the grid.
		for (var i = lineCnt; i <= lines.Length; i++)
		{
			if (configs.m_dataArr[i - 1].ID >= 1001 && configs.m_dataArr[i - 1].IsHero)
				list.Add(configs.m_dataArr[i - 1]);
		}
		m_dataGrid.Data = list.ToArray();

        // The rune entry is shown only at player level 6 or above.
        ExtendFuncHelper.TrySetActive(this.m_runeObj, PlayerDataManager.m_playerInfo.level >= 6);

        // Each of the three param types is turned into its hero line and selected, so opening with
        // a skin or weapon skin line starts on that item's hero.
        if (HasParams(1))
		{
			if (m_params[0] is ConfigHeroLine)
			{
				ConfigHeroLine heroline = m_params[0] as ConfigHeroLine;
				m_SelectedId = heroline.ID;

				SelectedHeroId = heroline.ID;
				OnHeroSelected (heroline);
			}
            if(m_params[0] is ConfigItemHeroSkinLine)
            {
                ConfigHeroLine heroline = ConfigManager.GetConfig<ConfigHero>().GetLine((m_params[0] as ConfigItemHeroSkinLine).HeroId);
                m_SelectedId = heroline.ID;
                SelectedHeroId = heroline.ID;
                OnHeroSelected(heroline);
            }
            if (m_params[0] is ConfigItemWeaponSkinLine)
            {
                ConfigHeroLine heroline = ConfigManager.GetConfig<ConfigHero>().GetLine((m_params[0] as ConfigItemWeaponSkinLine).HeroID);
                m_SelectedId = heroline.ID;
                SelectedHeroId = heroline.ID;
                OnHeroSelected(heroline);
            }
        }

		// Shown again after the selection, this time with false as the third argument.
		ShowView (m_panelHeroTitle, m_params,false);
	}

	void UpdateView()
	{
		// Redraws the grid, re-fires the tab change and recomputes the unlock prices for the
		// current SelectedItemHeroId.
		m_dataGrid.UpdateView();
		m_tabbarProp.OnTabChange();
		UpdateUnlockThing ();
	}

    
    public override void OnHide()
    {

        // Only SelectedHeroId and the params are reset; m_SelectedId and SelectedItemHeroId keep
        // their values until the next selection.
        SelectedHeroId = 0;
        m_params = null;
        // The list is PanelShop's view, not a panel of its own, unless it was opened as one.
        UIManager.GetPanel<PanelHeroList>()?.ClearParam();

    }
    
    public override void OnBack()
    {

    }
    public override void OnDestroy(){
	}

    public override void Update()
    {
        // Per-frame work runs only while the panel is open: the trial countdown and the active
        // group view's Update.
        if (IsOpen())
        {
            UpdateHeroExperice();
            BasePanel groupPanel = CurGroupView();
            if (groupPanel != null)
                groupPanel.Update();
        }
    }

	public void UpdateHeroExperice(){
		
		// Before any selection there is no hero to time, so the countdown is left as it is.
		if (m_SelectedId == 0) {
			return;
		}

		p_item item= ItemDataManager.GetItemHeroByID (m_SelectedId);
		// Only heroes that are not permanently owned, meaning no item or a non-zero time_limit,
		// can show a countdown.
		if (item == null||item.time_limit!=0) {
			int itemId = m_SelectedId;
			//变成显示的时候 的当前倒计时 减去服务器的当前时间戳
			int timeleft = ItemDataManager.GetExperienceTime (itemId) - TimeUtil.GetNowTimeStamp ();

			// The difference is in seconds: an end stamp 3600 after now shows 3600 formatted by
			// FormatTime with mode 3, and once it reaches 0 or below the countdown is hidden.
			if (timeleft > 0) {

				ExtendFuncHelper.TrySetActive (m_expericeObj, true);
				m_expericeTime.text = TimeUtil.FormatTime (timeleft, 3);

			} else {
				ExtendFuncHelper.TrySetActive (m_expericeObj, false);
			}
		} else {
			ExtendFuncHelper.TrySetActive (m_expericeObj, false);
		}
	}

	public void SelectHeroById(int heroId) {
		// Linear scan over the grid rows, which must all be ConfigHeroLine; every row with a
		// matching id is passed to Select.
		for (int i = 0; i < m_dataGrid.Data.Length; i++)
		{
		    var line = m_dataGrid.Data[i] as ConfigHeroLine;
			if (line.ID == heroId)
			{
				m_dataGrid.Select(i);
			}
		}
	}

	/// <summary>
	/// Turns all buy widgets on or off together; with true, UpdateUnlockThing then recomputes which
	/// ones should actually stay visible, so true does not leave every one of them shown.
	/// </summary>
	public void DealBuyBtn (bool show){
		if (m_txtMoney != null)
			ExtendFuncHelper.TrySetActive(this.m_txtMoney.gameObject, show);
		if (m_imgMoney != null)
			ExtendFuncHelper.TrySetActive(this.m_imgMoney.gameObject, show);
		if (m_txtMoney != null)
			ExtendFuncHelper.TrySetActive(this.m_txtMoney1.gameObject, show);
		if (m_imgMoney1 != null)
			ExtendFuncHelper.TrySetActive(this.m_imgMoney1.gameObject, show);
		if (m_btnUnlock != null)
			ExtendFuncHelper.TrySetActive(this.m_btnUnlock.gameObject, show);
        if (show)
        {
            UpdateUnlockThing();
        }
	}

	void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
	{
        //购买成功更新英雄的数据
        ConfigMallLine mallConfig = ConfigManager.GetConfig<ConfigMall>().GetLine(data.mall_id);
        // The purchased mall line is mapped to its item, and only a hero item triggers a
        // re-selection and refresh; other purchases change nothing here.
        ConfigItemLine heroData = ItemDataManager.GetItem(mallConfig.ItemId);
        if (heroData is ConfigItemHeroLine)
        {
            OnHeroSelected(ConfigManager.GetConfig<ConfigHero>().GetLine((heroData as ConfigItemHeroLine).HeroId));
            UpdateView();

        }

    }
}
