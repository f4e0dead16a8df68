/*
 * Shows one chip item's enhancement state (icon, name, base, extra and added attribute grids,
 * crystal cost) and an enhance button. OnShow takes the item from the first panel parameter and
 * calls UpdateView, which reads components found in Init, so Init must run first. At chip level 15
 * or above, UpdateView shows "Max", disables the button and hides the cost and grids. A click
 * sends a strengthen request, greys the button and schedules a 3-second fallback refresh.
 * Toc_player_strengthen_chip plays a success or failure effect, reloads the item on success,
 * cancels that fallback and refreshes after 1.5 seconds.
 */
using UnityEngine;

public class PanelChipStrengthen : BasePanel
{
	private p_item		m_pitem = null;
	private Item		m_item;
	private UnityEngine.UI.Text		m_txtName;
	private GameObject	m_goMoneyCost;
	private UnityEngine.UI.Text		m_txtMoneyCost;
	private UnityEngine.UI.Text		m_txtMoneyTotal;
	private UnityEngine.UI.Button	m_btnStrengthen;
	private UnityEngine.UI.Text		m_txtStrengthenLabel;
	private GameObject	m_goDataGrid;
	private DataGrid	m_dataGridBase;
	private DataGrid	m_dataGridExtra;
	private DataGrid	m_dataGridAdd;
	private UnityEngine.UI.Text		m_txtNewAttr;
	private UnityEngine.UI.Text		m_txtStrengthenAttr;

	/// <summary>
	/// Id of the pending 3-second fallback refresh, reset to 0 once the server reply cancels it.
	/// </summary>
	private int			m_resetTimeId;


	public PanelChipStrengthen()
	{
		SetPanelPrefabPath("UI/Main/PanelChipStrengthen");
		AddPreLoadRes("UI/Main/PanelChipStrengthen", EResType.UI);
	}

	public override void Init()
	{
		m_item = m_tran.Find("item").gameObject.AddComponent<Item>();
		m_item.Init(m_tran.Find("item/Image").GetComponent<UnityEngine.UI.Image>(), m_tran.Find("stars"), ItemType.NormalWithoutScaleIcon);
		m_txtName = m_tran.Find("txtName").GetComponent<UnityEngine.UI.Text>();
		m_goMoneyCost = m_tran.Find("moneyCost").gameObject;
		m_txtMoneyCost = m_tran.Find("moneyCost/Text").GetComponent<UnityEngine.UI.Text>();
		m_txtMoneyTotal = m_tran.Find("moneyTotal/Text").GetComponent<UnityEngine.UI.Text>();
		m_btnStrengthen = m_tran.Find("btnStrengthen").GetComponent<UnityEngine.UI.Button>();
		m_txtStrengthenLabel = m_tran.Find("btnStrengthen/Text").GetComponent<UnityEngine.UI.Text>();
		m_goDataGrid = m_tran.Find("ScrollDataGrid").gameObject;
		m_dataGridBase = m_tran.Find("ScrollDataGrid/contentBase").gameObject.AddComponent<DataGrid>();
		m_dataGridBase.SetItemRender( m_tran.Find("ScrollDataGrid/contentBase/item"), typeof(ItemRenderChipStrengthen) );
		m_dataGridBase.useClickEvent = false;
		m_dataGridExtra = m_tran.Find("ScrollDataGrid/contentExtra").gameObject.AddComponent<DataGrid>();
		m_dataGridExtra.SetItemRender( m_tran.Find("ScrollDataGrid/contentExtra/item"), typeof(ItemRenderChipStrengthen) );
		m_dataGridExtra.useClickEvent = false;
		m_dataGridAdd = m_tran.Find("ScrollDataGrid/contentAdd").gameObject.AddComponent<DataGrid>();
		m_dataGridAdd.SetItemRender( m_tran.Find("ScrollDataGrid/contentAdd/item"), typeof(ItemRenderChipStrengthen) );
		m_dataGridAdd.useClickEvent = false;
		m_txtNewAttr = m_tran.Find("ScrollDataGrid/txtNewAttr").GetComponent<UnityEngine.UI.Text>();
		m_txtStrengthenAttr = m_tran.Find("ScrollDataGrid/txtStrengthenAttr").GetComponent<UnityEngine.UI.Text>();
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("btnClose")).onPointerClick += delegate(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) {
			HidePanel();
		};

		UGUIClickHandler.Get(m_btnStrengthen).onPointerClick += OnBtnStrengthenClick;
	}


	private void OnBtnStrengthenClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// While a request is pending or the chip is maxed, the button is non-interactable, so
		// extra clicks stop here.
		if (!m_btnStrengthen.interactable)
			return;

		// At level 15 no request is sent, but the button still greys and the fallback timer still
		// runs.
		if (m_pitem.chip[0].level < 15)
		{
			tos_player_strengthen_chip cmd = new tos_player_strengthen_chip();
			cmd.uid = m_pitem.uid;
			NetLayer.Send(cmd);
		}

		m_btnStrengthen.interactable = false;
		Util.SetGoGrayShader(m_btnStrengthen.gameObject, true);

		// If no reply arrives, UpdateView re-enables the button after 3 seconds unless the chip is
		// maxed.
		m_resetTimeId = TimerManager.SetTimeOut(3, UpdateView);
	}

	public override void OnShow()
	{
		if (!HasParams(1))
			return;

		// UpdateView reads chip[0] from this item, so the parameter must be a p_item with at least
		// one chip entry.
		m_pitem = m_params[0] as p_item;


		UpdateView();
	}


	private void UpdateView()
	{
		m_item.SetPitem(m_pitem, 0);

		p_chip_data chip_data = m_item.Pitem.chip[0];

		m_txtName.text = ItemDataManager.GetChipName(m_item.Pitem);

		// For example, level 14 shows "Enhance" and the cost, while level 15 shows "Max" and skips
		// the grid and cost setup below.
		bool max = m_pitem.chip[0].level >= 15;

		m_btnStrengthen.interactable = !max;
		m_txtStrengthenLabel.text = max ? "Max" : "Enhance";
		
		ExtendFuncHelper.TrySetActive(m_goMoneyCost, !max);
		ExtendFuncHelper.TrySetActive(m_goDataGrid, !max);

		Util.SetGoGrayShader(m_btnStrengthen.gameObject, max);

		if (max)
		{
			return;
		}


		// Only the base attribute gets a strengthen increment; extra and added attributes get a
		// valueStrengthen of 0.
		m_dataGridBase.Data = CreateInfo(new p_chip_attr[]{ chip_data.base_attr }, true);
		m_dataGridExtra.Data = CreateInfo(new p_chip_attr[]{ chip_data.extra_attr });
		m_dataGridAdd.Data = CreateInfo(chip_data.add_attr);
	
		// The row for the current level and color decides whether the new-attribute and
		// strengthened-attribute hints show; a missing row hides both.
		ConfigChipStrengthenAttrLine attrline = ConfigManager.GetConfig<ConfigChipStrengthenAttr>().Get(chip_data.level, chip_data.color);
		m_txtNewAttr.enabled = attrline != null && attrline.NewAttr == 1;
		m_txtStrengthenAttr.enabled = attrline != null && attrline.StrengthenAttr == 1;

		ConfigItemChipLine cl = m_item.ItemConfig as ConfigItemChipLine;
		// The cost depends on the chip config's star and the chip's current level.
		m_txtMoneyCost.text = ConfigManager.GetConfig<ConfigChipStrengthenCrystal>().GetCrystalCost(cl.Star, chip_data.level).ToString();
	}


	private ItemRenderChipStrengthenInfo[] CreateInfo(p_chip_attr[] attrs, bool canStrengthen = false)
	{
		ConfigChipAttr attrConfig = ConfigManager.GetConfig<ConfigChipAttr>();

		// The result has the same length as the input, and slots whose attribute id is 0 stay
		// null.
		ItemRenderChipStrengthenInfo[] infos = new ItemRenderChipStrengthenInfo[attrs.Length];

		for (int i = 0; i < infos.Length; i++)
		{
			if (attrs[i].id != 0)
			{
				// The increment is the first entry of that attribute's Strengthen list in
				// ConfigChipAttr.
				infos[i] = new ItemRenderChipStrengthenInfo {
					prop = attrs[i],
					valueStrengthen = canStrengthen ? attrConfig.GetLine(attrs[i].id).Strengthen[0] : 0
				};
			}
		}
		return infos;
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

	public override void Update()
	{

	}

	private void Toc_player_strengthen_chip(toc_player_strengthen_chip data)
	{
		if (data.success)
		{
			UIEffect.ShowEffect(m_tran, "UI2_xinpian_qianghuachenggong", 3.5f, new Vector3(-178, 15, 0), true);
		}
		else
		{
			UIEffect.ShowEffect(m_tran, "UI2_xinpian_qianghuashibai", 3.5f, new Vector3(-178, 15, 0), true);
		}

		if (data.success)
		{
			// On failure the held item is kept, so the refresh shows unchanged data.
			m_pitem = ItemDataManager.GetDepotItemByUid(data.uid);
		}

		// Cancelling the click fallback leaves the 1.5-second refresh below as the only pending
		// update.
		if (m_resetTimeId > 0)
		{
			TimerManager.RemoveTimeOut(m_resetTimeId);
			m_resetTimeId = 0;
		}

		TimerManager.SetTimeOut(1.5f, UpdateView);
	}
}
