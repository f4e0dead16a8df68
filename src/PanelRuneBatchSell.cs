/*
 * Sells rune items in bulk by rarity level. Ticking levels 1–4 in the level grid adds or removes
 * them in levelList through "ui_rune_batch_sell_level_select". Opening one level's list lets the
 * player untick items to keep. Confirming rebuilds RuneDataManager.UnSelectRuneIds from every
 * level's unticked ids. UpdatePrice and BatchSellHandle walk the held items the same way: they
 * skip excluded item ids, keep rune equipment whose RareType is ticked, and count only unequipped
 * copies. The sell button sends the resulting stacks and amounts in one request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using DG.Tweening;
using TheAnswer.UI;


public class PanelRuneBatchSell : BasePanel
{    
	private Text m_txtTitle;
	private Text m_txtDesc;
	private Text m_txtDesc1;
	private GameObject levelSelectObj;
	private Text m_txtSellPrice;
	private DataGrid levelGrid;
	private GameObject m_btnBatchSell ;
	private GameObject runeSelectObj;
	private GameObject noRuneObj;

	private DataGrid runeGrid;

	/// <summary>
	/// Rarity levels offered in the level grid, boxed as objects for DataGrid.Data.
	/// </summary>
	private readonly object[] levelArr = new object[]{1,2,3,4};
	private int selectLevel;
	/// <summary>
	/// Per-level lists of unticked item ids; their union becomes RuneDataManager.UnSelectRuneIds on
	/// confirm.
	/// </summary>
	private Dictionary<int,List<int>> dicUnselectItemID =new Dictionary<int, List<int>>();

	/// <summary>
	/// levelList holds the ticked rarity levels; unSelectItemIdList is the list of the level being
	/// edited.
	/// </summary>
	List<int> levelList = new List<int>();
	List<int> unSelectItemIdList = new List<int>();

	public PanelRuneBatchSell()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneBatchSell");
		
        AddPreLoadRes("UI/Rune/PanelRuneBatchSell", EResType.UI);
		AddPreLoadRes("Atlas/Common", EResType.Atlas);
		AddPreLoadRes("Atlas/Common2", EResType.Atlas);
		AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {		
		m_txtTitle = m_tran.Find("txt_title").GetComponent<Text> ();
		m_txtDesc = m_tran.Find ("selectLevelObj/textDesc").GetComponent<Text> ();	
		m_txtDesc1 = m_tran.Find ("selectRuneObj/textDesc1").GetComponent<Text> ();

		m_txtSellPrice = m_tran.Find ("selectLevelObj/price").GetComponent<Text>();

		levelSelectObj = m_tran.Find ("selectLevelObj").gameObject;
		runeSelectObj = m_tran.Find ("selectRuneObj").gameObject;
		noRuneObj = m_tran.Find ("selectRuneObj/noRuneObj").gameObject;

		levelGrid = m_tran.Find ("selectLevelObj/itemCount").gameObject.AddComponent<DataGrid> ();
		levelGrid.autoSelectFirst = false;
		levelGrid.SetItemRender (m_tran.Find ("selectLevelObj/itemCount/levelItem"), typeof(ItemBatchSellLevelSelect));

		runeGrid = m_tran.Find ("selectRuneObj/ScrollDataGrid/content").gameObject.AddComponent<DataGrid> ();
		runeGrid.autoSelectFirst = false;
		runeGrid.SetItemRender (m_tran.Find ("selectRuneObj/ScrollDataGrid/runeitem"), typeof(ItemBatchSellRune));

		m_txtDesc1.text = "The default is to sell the following chips. If you want to <color=#FFC300>keep</color> some of them, please <color=#FFC300>cancel ticking</color>.";
    }


    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnClose")).onPointerClick += (target, eventData) =>
        {
            HidePanel();
        };

		UGUIClickHandler.Get (m_tran.Find ("selectLevelObj/btnSell")).onPointerClick += BatchSellHandle;

		UGUIClickHandler.Get (m_tran.Find ("selectRuneObj/btnConfirm")).onPointerClick += (targert, data) => {
			levelSelectObj.SetActive(true);
			runeSelectObj.SetActive(false);
			// unSelectItemIdList is the same list object stored for this level in
			// ShowRuneItemByLevel, so this assignment only re-stores it. The rebuild and price
			// update below make the exclusions count.
			dicUnselectItemID[selectLevel] = unSelectItemIdList;
			UpdateUnselectItemIdList();
			UpdatePrice();
		};
		// Cancel only switches views. Unticks already went into the stored list, but
		// UnSelectRuneIds and the price are not rebuilt until a confirm.
		UGUIClickHandler.Get (m_tran.Find ("selectRuneObj/btnCancel")).onPointerClick += (targert, data) => {
			levelSelectObj.SetActive(true);
			runeSelectObj.SetActive(false);		
		};

		AddEventListener<bool,int> ("ui_rune_batch_sell_select", SelectRuneItem);
		AddEventListener<bool,int> ("ui_rune_batch_sell_level_select", SelectRuneLevel);
		AddEventListener<int> ("ui_rune_batch_sell_show_rune_item", ShowRuneItemByLevel);
    }

	private void BatchSellHandle(GameObject targert, PointerEventData data)
	{
		List<int> uidList = new List<int>();
		List<int> itemList = new List<int>();

		int amount = 0;
		ConfigItemLine configItemLine;
		// Items are excluded by item id, so unticking one id drops every stack with that id.
		foreach (var v in ItemDataManager.m_items) {
			if(RuneDataManager.UnSelectRuneIds.Contains(v.item_id)){
				continue;
			}
			configItemLine = ItemDataManager.GetItem (v.item_id);
			if (configItemLine.Type == "EQUIP" && configItemLine.SubType == "RUNE" && levelList.Contains(configItemLine.RareType)) {
				// Only the unequipped surplus is sold: a stack of 5 with 2 equipped sends amount
				// 3. A stack whose copies are all equipped is skipped.
				amount = RuneDataManager.RuneEquipNumByUid(v.uid);
				if (amount < v.item_cnt) {
					uidList.Add(v.uid);
					itemList.Add(v.item_cnt - amount);
				}
			}
		}

		if (uidList.Count <= 0) {
			UIManager.ShowTipPanel ("Haven't selected any chip");
			return;
		}

		// uids and amounts are parallel arrays, one entry per stack.
		NetLayer.Send (new tos_player_sell_rune{ uids = uidList.ToArray(), amounts = itemList.ToArray()});

		HidePanel ();
	}

	private void UpdateUnselectItemIdList(){
		// Rebuilt from scratch, so ids removed from a level's list disappear too.
		RuneDataManager.UnSelectRuneIds.Clear ();
		foreach (var v in dicUnselectItemID.Values) {
			RuneDataManager.UnSelectRuneIds.AddRange (v);
		}
	}

	private void ShowRuneItemByLevel(int level)
	{
		levelSelectObj.SetActive(false);
		runeSelectObj.SetActive(true);
		selectLevel = level;
		// The first visit to a level creates its list; later visits reuse it and keep earlier
		// unticks.
		if (!dicUnselectItemID.ContainsKey (level))
			dicUnselectItemID.Add (level, new List<int>());
		unSelectItemIdList = dicUnselectItemID [level];
		runeGrid.Data = ItemDataManager.GetConfigRuneItemsByLevelUnequip(level);
		// The empty-state object shows when the grid made no item renders.
		noRuneObj.SetActive (runeGrid.ItemRenders.Count <= 0);
	}

	private void SelectRuneLevel(bool isSelect, int level)
	{
		// Adding skips a level already present; removing an absent level does nothing.
		if (isSelect && !levelList.Contains (level)) {
			levelList.Add (level);
		}
		else if (!isSelect)
			levelList.Remove (level);
		UpdatePrice ();
	}

	/// <summary>
	/// 根据卖出的level更新价格
	/// </summary>
	private void UpdatePrice()
	{
		int price = 0;
		ConfigItemLine configItemLine;
		foreach (var v in ItemDataManager.m_items) {
			if(RuneDataManager.UnSelectRuneIds.Contains(v.item_id)){
				continue;
			}
			configItemLine = ItemDataManager.GetItem (v.item_id);
			if (configItemLine.Type == "EQUIP" && configItemLine.SubType == "RUNE" && levelList.Contains(configItemLine.RareType)) {

				// Each stack adds SellPrice times its unequipped count. For example, SellPrice 10
				// with 5 held and 2 equipped adds 30.
				price += (configItemLine as ConfigItemRuneLine).SellPrice * (v.item_cnt - RuneDataManager.RuneEquipNumByUid(v.uid));
			}
		}
		m_txtSellPrice.text = price.ToString ();
	}

	private void SelectRuneItem(bool isSelect, int id)
	{
		// Ticked means sold, so ticking removes the id from the level's list and unticking adds it
		// once.
		if (isSelect && unSelectItemIdList.Contains (id)) {
			unSelectItemIdList.Remove (id);
		} else if (!isSelect && !unSelectItemIdList.Contains (id)) {
			unSelectItemIdList.Add (id);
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
		// Resets all selection state on each show, so UpdatePrice shows 0 until a level is ticked.
		levelList.Clear ();
		unSelectItemIdList.Clear ();
		dicUnselectItemID.Clear ();
		//清空所有未选中的符文道具id
		RuneDataManager.UnSelectRuneIds.Clear ();
		levelSelectObj.SetActive (true);
		runeSelectObj.SetActive (false);
		levelGrid.Data = levelArr;
		UpdatePrice ();
    }
		

    public override void Update()
    {
    }
}
