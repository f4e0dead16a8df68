/*
 * Lets the player choose which street-mode groups the featured match draws from. The selection
 * lives in the shared StreetModel.m_groupModes list, which this panel creates if needed, fills
 * with every group when it is empty, and edits through single-item or all-toggle clicks. On
 * confirm, the list must reach the "jokematch_group_num" minimum, and then its ModeGroup strings
 * are flattened into PanelStreetMode.rule. Checkmarks on each item are kept in step by the click
 * handlers and re-set every frame in Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class PanelStreetModeGroup : BasePanel
{
	private GameObject m_ok;

	private DataGrid m_ruleList;

	/// <summary>
	/// Every row of ConfigStreetModeGroup in table order; also the grid data and the source for
	/// select-all.
	/// </summary>
	private List<ConfigStreetModeGroupLine> modes;

	private GameObject m_allSelectButton;

	private GameObject m_checkall;

	/// <summary>
	/// Tracks the all-toggle; Init sets it true whether or not the shared list was already filled.
	/// </summary>
	private bool isAllSelect;

	private Text m_text;

	private Toggle m_allmode;

	public PanelStreetModeGroup()
	{
		this.SetPanelPrefabPath("UI/Main/PanelRankMode");
		AddPreLoadRes("UI/Main/PanelRankMode", EResType.UI, 0);
	}

	public override void Init()
	{
		this.isAllSelect = false;
		this.m_ok = m_tran.Find("frame/ButtonSure").gameObject;
		this.m_ruleList = m_tran.Find("frame/normalgridlayout").gameObject.AddComponent<DataGrid>();
		this.m_ruleList.SetItemRender(m_tran.Find("frame/copeitem").gameObject, typeof(ItemStreetModeGroup));
		this.m_allSelectButton = m_tran.Find("frame/ALLselect").gameObject;
		this.m_checkall = m_tran.Find("frame/ALLselect/Checkmark").gameObject;
		this.m_text = m_tran.Find("frame/Text").GetComponent<Text>();
		// Assumes the misc row exists; its value is the minimum group count shown here and
		// enforced in OnOkClick.
		int valueInt = ConfigManager.GetConfig<ConfigMisc>().GetLine("jokematch_group_num").ValueInt;
		this.m_text.text = "Select at least " + valueInt + " modes. Filter options will be saved until you log out.";
		this.modes = new List<ConfigStreetModeGroupLine>();
		ConfigStreetModeGroup config = ConfigManager.GetConfig<ConfigStreetModeGroup>();
		for (int i = 0; i < config.m_dataArr.Length; i++)
		{
			this.modes.Add(config.m_dataArr[i]);
		}
		this.m_ruleList.Data = this.modes.ToArray();
		if (StreetModel.m_groupModes == null)
		{
			StreetModel.m_groupModes = new List<ConfigStreetModeGroupLine>();
		}
		this.m_allmode = m_tran.Find("frame/allmode").GetComponent<Toggle>();
		// An empty selection, as on first open, is replaced by all groups so the filter starts
		// fully selected.
		if (StreetModel.m_groupModes.Count == 0)
		{
			StreetModel.m_groupModes.Clear();
			for (int j = 0; j < this.modes.Count; j++)
			{
				StreetModel.m_groupModes.Add(this.modes[j]);
			}
			for (int k = 0; k < this.m_ruleList.ItemRenders.Count; k++)
			{
				ItemStreetModeGroup itemStreetModeGroup = this.m_ruleList.ItemRenders[k] as ItemStreetModeGroup;
				itemStreetModeGroup.Select();
			}
		}
		this.isAllSelect = true;
		this.m_allmode.isOn = this.isAllSelect;
	}

	public override void InitEvent()
	{
		this.m_ruleList.onItemSelected += this.onItemSelect;
		UGUIClickHandler.Get(this.m_ok).onPointerClick += new UGUIClickHandler.PointerEventCallback(this.OnOkClick);
		UGUIClickHandler.Get(this.m_allSelectButton).onPointerClick += new UGUIClickHandler.PointerEventCallback(this.OnAllSelect);
		UGUIClickHandler.Get(m_tran.Find("frame/allmode")).onPointerClick += new UGUIClickHandler.PointerEventCallback(this.OnAllSelect);
	}

	private void OnAllSelect(GameObject target, PointerEventData data)
	{
		// Flips between two states: select all groups and check every item, or clear the list and
		// uncheck every item.
		if (!this.isAllSelect)
		{
			StreetModel.m_groupModes.Clear();
			for (int i = 0; i < this.modes.Count; i++)
			{
				StreetModel.m_groupModes.Add(this.modes[i]);
			}
			for (int j = 0; j < this.m_ruleList.ItemRenders.Count; j++)
			{
				ItemStreetModeGroup itemStreetModeGroup = this.m_ruleList.ItemRenders[j] as ItemStreetModeGroup;
				itemStreetModeGroup.Select();
			}
			this.isAllSelect = !this.isAllSelect;
		}
		else
		{
			StreetModel.m_groupModes.Clear();
			for (int k = 0; k < this.m_ruleList.ItemRenders.Count; k++)
			{
				ItemStreetModeGroup itemStreetModeGroup2 = this.m_ruleList.ItemRenders[k] as ItemStreetModeGroup;
				itemStreetModeGroup2.UnSelect();
			}
			this.isAllSelect = !this.isAllSelect;
		}
		ExtendFuncHelper.TrySetActive(this.m_checkall, this.isAllSelect);
		this.m_allmode.isOn = this.isAllSelect;
	}

	private void OnOkClick(GameObject target, PointerEventData data)
	{
		// With a minimum of 3 and two groups chosen, a tip is shown and the panel stays open with
		// rule unchanged.
		int valueInt = ConfigManager.GetConfig<ConfigMisc>().GetLine("jokematch_group_num").ValueInt;
		if (StreetModel.m_groupModes.Count < valueInt)
		{
			TipsManager.Instance.ShowTips("Select at least " + valueInt.ToString() + " modes.", default(Vector4), default(Vector2), 3, 1f);
			return;
		}
		// Flattens each selected group's ModeGroup array in list order; two groups with 2 and 3
		// modes give a five-entry rule array.
		List<string> list = new List<string>();
		for (int i = 0; i < StreetModel.m_groupModes.Count; i++)
		{
			for (int j = 0; j < StreetModel.m_groupModes[i].ModeGroup.Length; j++)
			{
				list.Add(StreetModel.m_groupModes[i].ModeGroup[j]);
			}
		}
		PanelStreetMode.rule = list.ToArray();
		this.HidePanel();
	}

	private void onItemSelect(object itemRender)
	{
		ConfigStreetModeGroupLine cfg = itemRender as ConfigStreetModeGroupLine;
		// A click toggles membership: add if absent, remove if present, compared by reference.
		if (!StreetModel.m_groupModes.Contains(cfg))
		{
			StreetModel.m_groupModes.Add(cfg);
		}
		else
		{
			StreetModel.m_groupModes.Remove(cfg);
		}
		for (int i = 0; i < this.m_ruleList.ItemRenders.Count; i++)
		{
			ItemStreetModeGroup itemStreetModeGroup = this.m_ruleList.ItemRenders[i] as ItemStreetModeGroup;
			// Matches the clicked row by reference and flips its checkmark so it agrees with the
			// list change above.
			if (itemStreetModeGroup.m_data == cfg)
			{
				itemStreetModeGroup.select = !itemStreetModeGroup.select;
				if (itemStreetModeGroup.select)
				{
					itemStreetModeGroup.Select();
				}
				else
				{
					itemStreetModeGroup.UnSelect();
				}
			}
		}
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
	}

	public override void OnHide()
	{
	}

	public override void OnShow()
	{
		ExtendFuncHelper.TrySetActive(this.m_checkall, this.isAllSelect);
	}

	public override void Update()
	{
		// Re-checks every item whose GroupId is in the shared list; it never unchecks, so removals
		// rely on the click handlers.
		for (int i = 0; i < this.m_ruleList.ItemRenders.Count; i++)
		{
			ItemStreetModeGroup itemStreetModeGroup = this.m_ruleList.ItemRenders[i] as ItemStreetModeGroup;
			for (int j = 0; j < StreetModel.m_groupModes.Count; j++)
			{
				if (itemStreetModeGroup.m_data.GroupId == StreetModel.m_groupModes[j].GroupId)
				{
					itemStreetModeGroup.Select();
				}
			}
		}
	}

	/// <summary>
	/// One checkbox row per group, holding the config row it shows and its own checked flag.
	/// </summary>
	private class ItemStreetModeGroup : ItemRender
	{
		private GameObject m_checkmark;

		private Text m_modename;

		private GameObject m_hot;

		public bool select;

		public string name;

		public ConfigStreetModeGroupLine m_data;

		public override void Awake()
		{
			this.m_checkmark = base.transform.Find("Background/Checkmark").gameObject;
			this.m_modename = base.transform.Find("Background/Text").GetComponent<Text>();
		}

		/// <summary>
		/// Every new row starts unchecked; selection is applied afterwards by the panel through
		/// Select or UnSelect.
		/// </summary>
		protected override void OnSetData(object data)
		{
			ConfigStreetModeGroupLine configStreetModeGroupLine = data as ConfigStreetModeGroupLine;
			this.m_modename.text = configStreetModeGroupLine.GroupName;
			ExtendFuncHelper.TrySetActive(this.m_checkmark, false);
			this.select = false;
			this.name = configStreetModeGroupLine.GroupName;
			this.m_data = configStreetModeGroupLine;
		}

		public void Select()
		{
			this.select = true;
			ExtendFuncHelper.TrySetActive(this.m_checkmark, this.select);
		}

		public void UnSelect()
		{
			this.select = false;
			ExtendFuncHelper.TrySetActive(this.m_checkmark, this.select);
		}
	}
}
