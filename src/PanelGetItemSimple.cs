/*
 * Shows a popup of up to five item icons, built from one template slot and filled from the array
 * passed as the first show parameter. Init clones the template into the other slots. InitEvent
 * wires the close button and a long-press handler on every slot. OnShow reads those slots and
 * close_btn, so it must run after both. Optional later parameters supply a hide callback, another
 * callback, a converted item list, a count and an effect flag. OnHide cancels any pending timer
 * and fires the hide callback once.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UILib;

internal class PanelGetItemSimple : BasePanel
{
	//==================
	private CDItemData[] _data;
	/// <summary>
	/// Built in OnShow from the fifth parameter; each material item gets its extend set to the
	/// weapon item mapped from its sdata item id.
	/// </summary>
	private CDItemData[] _update_record;
	private int _free_times = 0;

	private int _update_timestamp = 0;

	/// <summary>
	/// Id of a TimerManager timeout, where 0 means none is pending; OnShow and OnHide both cancel
	/// it and set it back to 0.
	/// </summary>
	private int _timer = 0;

	private Action _on_fun_callback;
	private Action _on_hide_callback;

	//==============
	public GameObject main_frame;
	private float sp_frame_click_time_delay = 0.0f;
	public Transform item_layer;
	public ItemIconRender[] item_list;
	public Button close_btn;
	public GameObject hitArea;
	public Image item_img;
	public Text desc_txt;

	public static bool isRareComment = false;
	public static bool isRareShare = false;
	
	private UIEffect _sp_efffect;

	CDItemData m_curPopShowData;
	bool showEff;
	UIEffect eff;

	public PanelGetItemSimple()
	{
		// 设置面板路径，参数：1. prefab路径，2. 面板类型（Window、Widget），默认为Window
		SetPanelPrefabPath ("UI/Common/PanelGetItemSimple");

		// 添加预加载资源，参数：1. 资源路径，2. 资源类型（UI、Texture、Atlas、Item、Music、Sound、Effect），3. 资源优先级（1为最高）
		AddPreLoadRes ("UI/Common/PanelGetItemSimple", EResType.UI);
		AddPreLoadRes("Atlas/Event", EResType.Atlas);
		AddPreLoadRes("Effect/UI4_choujiang_mingwen_guangxian", EResType.UIEffect);
	}

	// 初始化
	public override void Init()
	{
		// find("name")即找UI下对应的gameObject，然后就能使用GameObject下的所有组件了
		// find可以多层级查找，以‘/’相隔
		// 若是object下有自定义组件，则AddComponent(参数：组件类名)

		main_frame = find("main_frame").gameObject;
		item_layer = find("main_frame/items");
		var item_0 = find("main_frame/items/item_0").gameObject;
		// Five slots: item_0 from the prefab plus four clones named item_01 to item_04, the names
		// that InitEvent and OnRunePress look up.
		item_list = new ItemIconRender[5];
		item_list[0] = item_0.AddComponent<ItemIconRender>();
		item_list[0].SetFrameStyle(null, null, 0);
		for(int i=1;i<item_list.Length;i++)
		{
			item_list[i] = UIHelper.Instantiate(item_0).GetComponent<ItemIconRender>();
			item_list[i].name = "item_0" + i;
			item_list[i].SetFrameStyle(null, null, 0);
			item_list[i].transform.SetParent(item_layer);
		}
		close_btn = find("HitArea/close_btn").GetComponent<Button>();

		ExtendFuncHelper.TrySetActive(close_btn.gameObject, true);
	}
	

	// 初始化具体事件（按钮添加响应函数等）
	public override void InitEvent()
	{
		UGUIClickHandler.Get(close_btn.gameObject).onClick += OnClickPanel;

		// A long press on every slot, the template included, reaches OnRunePress with the pressed
		// object.
		졶.UIClickListener.Get(find ("main_frame/items/item_0").gameObject).onLongPress += OnRunePress;
		for(int i=1;i<item_list.Length;i++)
		{
			졶.UIClickListener.Get(find (string.Format("main_frame/items/item_0{0}",i)).gameObject).onLongPress += OnRunePress;
				
		}
	}

	void OnRunePress(GameObject target, PointerEventData eventData, bool isPress)
	{
		// On release the mini tip panel is called with null data and no tip is built.
		if (!isPress) {
			UIManager.ShowMiniTipPanel(null, Vector2.zero);
			return;
		}
		var cfg = ItemDataManager.GetItem (0);
		for(int i=0;i<item_list.Length;i++)
		{
			// The pressed slot is matched by name. The template item_0 matches on the first pass
			// (i = 0), and item_03 matches when i = 3, so cfg comes from that slot's item ID. If
			// no name matches, cfg stays as the lookup of ID 0.
			if (target.name == "item_0") {
				cfg = ItemDataManager.GetItem (item_list [i].ItemData.info.ID);
				break;
			} else if (target.name == string.Format ("item_0{0}", i)) {
				cfg = ItemDataManager.GetItem (item_list [i].ItemData.info.ID);
				break;
			}
		}
		// Only items whose SubType is RUNE get a tip, shown as display name with description in
		// parentheses. The screen press point is turned into a world point through the UI camera
		// so the tip is placed at the press.
		if (cfg != null && cfg.SubType == "RUNE") {
			Vector3 worldPos = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));
			UIManager.ShowMiniTipPanel (new MiniTipsData { name = string.Format ("{0}({1})", cfg.DispName,cfg.Desc), dec = RuneDataManager.GerRuneAttr(cfg.ID)},
				worldPos);
		}
		
	}
	
	void OnFunButtonClick(GameObject target, PointerEventData eventData)
	{
		HidePanel ();
		// Cleared after its single run, so a second click does not fire it again.
		if (_on_fun_callback != null) {
			_on_fun_callback ();
			_on_fun_callback = null;
		}
	}

	// 单击面板关闭面板
	void OnClickPanel(GameObject target, PointerEventData eventData)
	{
		// Clicks whose target is hitArea are ignored; any other click routed here hides the panel.
		if (target == hitArea)
			return;
		if (target == hitArea && Time.realtimeSinceStartup - sp_frame_click_time_delay < 1)
		{
			return;
		}
		HidePanel ();
	}
	
	/// <summary>
	/// 显示面板时执行
	/// </summary>
	public override void OnShow()
	{
		// 这里添加显示面板时的实现
		_update_timestamp = TimeUtil.GetNowTimeStamp ();
		// Callbacks and count are reset on each show, so values from an earlier show never carry
		// over when fewer parameters are passed.
		_on_fun_callback = null;
		_on_hide_callback = null;
		_free_times = 0;

		if (HasParams(1))
		{
			// Parameters by position: 0 item array, 1 hide callback, 2 callback, 3 an int, 4
			// ItemInfo array, 5 count, 6 effect flag; each is read only when the array is long
			// enough.
			_data = m_params[0] as CDItemData[];
			if(m_params.Length > 1)
				_on_hide_callback = (Action)m_params[1];
			if(m_params.Length > 2)
				_on_fun_callback = (Action)m_params[2];
			if(m_params.Length > 3)
			{
				var arg4 = (int)m_params[3];
			}

			if(m_params.Length > 4)
			{
				var orginal_items = (m_params[4] as ItemInfo[]) ;
				var list = new List<CDItemData>();
				for(int i=0;i<orginal_items.Length;i++)
				{
					var item = new CDItemData(orginal_items[i].ID);

					// 问题：武器碎片求情换取武器不显示
					// 原因：武器碎片里面的ppid对应武器碎片line 需要转化
					if(item.info.Type == ConfigItemLine.TYPE_MATERIAL)
					{
						item.extend = ItemDataManager.GetWeaponItemByMaterial(item.sdata.item_id);
					}
					list.Add(item);
				}
				_update_record = list.ToArray();
			}
			if(m_params.Length > 5)
			{
				_free_times = (int)m_params[5];
			}
			if(m_params.Length > 6){
				// A positive value plays the effect, creating it under item_layer on first use and
				// replaying it after that; zero or less hides an existing one.
				showEff = (int)m_params[6] > 0;
				if(showEff){
					if(eff == null)
						eff = UIEffect.ShowEffectBefore(item_layer, "UI4_choujiang_mingwen_guangxian");
					else
						eff.Play(false);
				}else if(eff != null)
				{
					eff.Hide();
				}
			}
		}
		if (_timer > 0)
		{
			TimerManager.RemoveTimeOut(_timer);
			_timer = 0;
		}
		
		// All slots are hidden first and then only the first _data.Length are shown, so three
		// items leave slots 3 and 4 hidden. Each entry fills the slot with the same index.
		for(int i=0;i<item_list.Length;i++)
		{
			ExtendFuncHelper.TrySetActive(item_list[i].gameObject, false);
		}
		ExtendFuncHelper.TrySetActive(close_btn.gameObject, true);

		for(int i=0;i<_data.Length;i++)
		{
			var item_data = _data[i];
			var item = item_list[i];
			ExtendFuncHelper.TrySetActive(item.transform.gameObject, true);
			ExtendFuncHelper.ResetLocal(item.transform);
			item.SetData(item_data);
		}
	}
	
	/// <summary>
	/// 隐藏面板时执行
	/// </summary>
	public override void OnHide()
	{
		if (_timer > 0)
		{
			TimerManager.RemoveTimeOut(_timer);
			_timer = 0;
		}

		// 这里添加隐藏面板时的实现
		if (_on_hide_callback != null)
		{
			// Cleared after invoking, so the hide callback fires once per show.
			_on_hide_callback.Invoke();
			_on_hide_callback = null;
		}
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

	
}
