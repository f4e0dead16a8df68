/*
 * Lets the player rebind PC keys. showView splits the ConfigBattlePcKeySetting rows by Type,
 * sending 0 to the basic grid and any other value to the battle grid. Both grids use one item
 * template, and showView sizes the battle section from its row count. Turning on an item's toggle
 * dispatches a select event that stores the item in m_curSelectItem. Update then maps the next
 * accepted key press to a KeyCode and passes it to setKeyAction, which asks before taking a key
 * that another item already uses. Bindings change only in the items until Save writes each one and
 * persists them to PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelPCKeySetting : BasePanel
{
	private GameObject m_btnClose;
	private GameObject m_basicPanel;
	private GameObject m_item;
	private DataGrid m_basicGrid;
	private GameObject m_battlePanel;
	private DataGrid m_battleGrid;
	private GameObject m_scrollContent;
	private Image m_battleBg;
	private PCKeySettingItem m_curSelectItem;
	/// <summary>
	/// Set for a single Update pass: true means the current key press has not yet been matched to
	/// an accepted key.
	/// </summary>
	private bool m_anyKeyDown;
	private GameObject m_btnSave;
	private GameObject m_btnCancel;
	private GameObject m_btnDefault;

	/// <summary>
	/// Keys accepted in addition to the digits and letters. They are checked last and in list
	/// order.
	/// </summary>
	private List<KeyCode> SPECIAL_KEY = new List<KeyCode>(){
		KeyCode.Minus,KeyCode.Plus,KeyCode.Equals,KeyCode.Backslash,KeyCode.LeftParen,KeyCode.RightParen,KeyCode.LeftBracket,KeyCode.RightBracket,KeyCode.Semicolon,KeyCode.Quote,KeyCode.Comma,KeyCode.Period,KeyCode.Slash,
		KeyCode.RightShift,KeyCode.BackQuote,KeyCode.Space,KeyCode.Tab
	};

	public PanelPCKeySetting()
	{
		this.SetPanelPrefabPath("UI/Setting/PanelPCKeySetting");
		this.AddPreLoadRes("UI/Setting/PanelPCKeySetting", EResType.UI);
	}

	public override void Init()
	{
		m_btnClose = m_tran.Find("btnClose").gameObject;
		m_scrollContent = m_tran.Find("frame/ScrollDataGrid/content").gameObject;
		m_basicPanel = m_tran.Find("frame/ScrollDataGrid/content/basic/Panel").gameObject;
		m_item = m_tran.Find("frame/ScrollDataGrid/Item").gameObject;

		m_basicGrid = m_basicPanel.AddComponent<DataGrid>();
		m_basicGrid.SetItemRender(m_item, typeof(PCKeySettingItem));

		m_battlePanel = m_tran.Find("frame/ScrollDataGrid/content/battle/Panel").gameObject;
		m_battleGrid = m_battlePanel.AddComponent<DataGrid>();
		m_battleGrid.SetItemRender(m_item, typeof(PCKeySettingItem));

		m_battleBg = m_tran.Find("frame/ScrollDataGrid/content/battle").GetComponent<Image>();

		m_btnSave = m_tran.Find("frame/BtnSave").gameObject;
		m_btnDefault = m_tran.Find("frame/BtnDefault").gameObject;
		m_btnCancel = m_tran.Find("frame/BtnCancel").gameObject;
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get (m_btnClose).onPointerClick += onClickBtnCloseHandler;
		// This string matches PCKeySettingItem.EVENT_SELECT_ITEM, which items dispatch when their
		// toggle turns on.
		AddEventListener<PCKeySettingItem> ("pckeysettingitem_selcect", (item) => {
			m_curSelectItem = item;
		});
		// A click on the panel background cancels any pending rebind.
		UGUIClickHandler.Get (m_go).onPointerClick += onClickPanelHandler;

		UGUIClickHandler.Get (m_btnSave).onPointerClick += onClickBtnSaveHandler;
		UGUIClickHandler.Get (m_btnDefault).onPointerClick += onClickBtnDefaultHandler;
		UGUIClickHandler.Get (m_btnCancel).onPointerClick += onClickBtnCancelHandler;
	}

	void onClickBtnSaveHandler(GameObject target, PointerEventData eventData){
		savePcKeyToDic ();
		TipsManager.Instance.showTips("Successfully saved the setting");
	}

	void onClickBtnDefaultHandler(GameObject target, PointerEventData eventData){
		// Resets the stored parameters, then showView rebuilds both grids so each item rereads its
		// key in OnSetData.
		GlobalBattleParams.singleton.resetPcKeyParam ();
		showView ();
	}

	void onClickBtnCancelHandler(GameObject target, PointerEventData eventData){
		// Hides without saving. The next OnShow calls showView, which reloads the stored keys and
		// drops unsaved edits. The settings panel is shown again if it is open.
		HidePanel ();
		if (UIManager.IsOpen<PanelSetting> ()) {
			UIManager.GetPanel<PanelSetting> ().OnShow ();
		}
	}

	void onClickPanelHandler(GameObject target, PointerEventData eventData){
		if (m_curSelectItem != null) {
			m_curSelectItem.clearSelect();
			m_curSelectItem = null;
		}
	}

	/// <summary>
	/// Close hides both this panel and the settings panel behind it.
	/// </summary>
	void onClickBtnCloseHandler(GameObject target, PointerEventData eventData){
		HidePanel ();
		var panelSetting = UIManager.GetPanel<PanelSetting> ();
		if (panelSetting != null) {
			panelSetting.HidePanel();
		}
	}

	public override void OnShow()
	{
		showView ();
		// The close button is hidden while in battle.
		ExtendFuncHelper.TrySetActive (m_btnClose, !UIManager.IsBattle());
	}

	/// <summary>
	/// Copies each item's in-memory key into GlobalBattleParams first, then persists all keys in
	/// one call.
	/// </summary>
	private void savePcKeyToDic(){
		var basicDatas = m_basicGrid.ItemRenders;
		foreach (var obj in basicDatas) {
			var item = obj as PCKeySettingItem;
			item.saveKey();
		}
		var battleDatas = m_battleGrid.ItemRenders;
		foreach (var obj in battleDatas) {
			var item = obj as PCKeySettingItem;
			item.saveKey();
		}
		GlobalBattleParams.singleton.savePcKeyToPlayerPrefs ();
	}

	/// <summary>
	/// Searches the basic grid and then the battle grid by KeyCode name, returning the first item
	/// bound to that name or null.
	/// </summary>
	private PCKeySettingItem checkRepeatKey(string pcKey){
		var basicDatas = m_basicGrid.ItemRenders;
		PCKeySettingItem item;
		PCKeySettingItem checkItem = null;
		foreach (var obj in basicDatas) {
			item = obj as PCKeySettingItem;
			if (item.keyCode == pcKey) {
				checkItem = item;
				break;
			}
		}
		if (checkItem != null) {
			return checkItem;
		}
		var battleDatas = m_battleGrid.ItemRenders;
		foreach (var obj in battleDatas) {
			item = obj as PCKeySettingItem;
			if (item.keyCode == pcKey) {
				checkItem = item;
				break;
			}
		}
		return checkItem;
	}

	/// <summary>
	/// If the key is free or already belongs to this item, it is assigned at once. Otherwise a
	/// dialog asks first: OK gives the key to this item and clears it from the other one, and
	/// Cancel restores this item's display. The selection is cleared right away in both paths, so
	/// the dialog callbacks keep the item through the closure.
	/// </summary>
	private void setKeyAction(PCKeySettingItem item,KeyCode pcKey){
		var checkItem = checkRepeatKey(pcKey.ToString());
		if (checkItem == null || checkItem == item) {
			item.setKey(pcKey.ToString());
		} else {
			var name = GlobalBattleParams.singleton.PcKeyToText(pcKey.ToString());
			var text = name + " has been used. You will clear keys that you already used if you want to modify. Do you want to continue?";
			System.Action okAct = () => {
				item.setKey(pcKey.ToString());
				checkItem.setKey("");
			};
			System.Action cancelAct = () => {
				item.clearSelect();
			};
			UIManager.ShowTipPanel(text,okAct,cancelAct,false,true,"OK","Cancel");
		}
		m_curSelectItem = null;
	}

	private void showView(){
		ConfigBattlePcKeySetting cfg = ConfigManager.GetConfig<ConfigBattlePcKeySetting>();
		List<ConfigBattlePcKeySettingLine> basicDatas = new List<ConfigBattlePcKeySettingLine>();
		List<ConfigBattlePcKeySettingLine> battleDatas = new List<ConfigBattlePcKeySettingLine>();
		// With no config data, both grids and the sizes stay as they were.
		if (cfg.m_dataArr != null) {
			foreach(var o in cfg.m_dataArr){
				if(o.Type == 0){
					basicDatas.Add(o);
				}else{
					battleDatas.Add(o);
				}
			}

			m_basicGrid.Data = basicDatas.ToArray();
			m_battleGrid.Data = battleDatas.ToArray();

			//height calc
			int row = (int)Mathf.Ceil(battleDatas.Count / 2f);
			// Battle items sit two per row, with a minimum height of 188. For example, 5 items
			// give ceil(2.5) = 3 rows, so 80 + 144 = 224. One or two items give 128, which is
			// raised to 188.
			int height = 80 + (int)(48f*row);
			if(height < 94*2){
				height = 94*2;
			}
			m_battleBg.rectTransform.sizeDelta = new Vector2(747f,height);
			// The content adds 47*4 + 5 = 193 for the rest of the layout, so a battle height of
			// 224 gives 417.
			m_scrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(780f,height + 47f*4 + 5f);
		}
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

	/// <summary>
	/// Runs only while an item waits for a key. Any scroll-wheel movement binds Mouse2. Mouse
	/// clicks are ignored and leave the item waiting. Either Shift binds LeftShift, and either Alt
	/// binds LeftAlt. After that, digits, then letters, then SPECIAL_KEY are tried, and the first
	/// pressed key wins.
	/// </summary>
	public override void Update(){
		if(m_curSelectItem != null){
			if(Input.GetAxis("Mouse ScrollWheel")!=0) 
			{
				setKeyAction(m_curSelectItem,KeyCode.Mouse2);
			} else if(Input.anyKeyDown){
				m_anyKeyDown = true;
				if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.Mouse2)) {
					m_anyKeyDown = false;
				} else if(Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)){
					setKeyAction(m_curSelectItem,KeyCode.LeftShift);
					m_anyKeyDown = false;
				} else if(Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt)){
					setKeyAction(m_curSelectItem,KeyCode.LeftAlt);
					m_anyKeyDown = false;
				} else {
					KeyCode  code;
					// Unity's KeyCode values for Alpha0–Alpha9 and for A–Z are each contiguous, so
					// plain integer loops cover them.
					for (int i = (int)KeyCode.Alpha0; i <= (int)KeyCode.Alpha9; i++) {
						code = (KeyCode)i;
						if (Input.GetKeyDown(code)) {
							setKeyAction(m_curSelectItem,code);
							m_anyKeyDown = false;
							break;
						}
					}

					if(m_anyKeyDown){
						for (int i = (int)KeyCode.A; i <= (int)KeyCode.Z; i++) {
							code = (KeyCode)i;
							if (Input.GetKeyDown(code)) {
								setKeyAction(m_curSelectItem,code);
								m_anyKeyDown = false;
								break;
							}
						}
					}

					if(m_anyKeyDown){
						foreach(var key in SPECIAL_KEY){
							if(Input.GetKeyDown(key)){
								setKeyAction(m_curSelectItem,key);
								m_anyKeyDown = false;
								break;
							}
						}
					}
				}
				// A press that matched nothing shows a tip and cancels the rebind.
				if(m_anyKeyDown){
					TipsManager.Instance.showTips("Can't use this key");
					m_curSelectItem.clearSelect();
					m_curSelectItem = null;
				}
			}
		}
	}

	public class PCKeySettingItem : ItemRender
	{
		public const string EVENT_SELECT_ITEM = "pckeysettingitem_selcect";

		private Text m_txtName;
		private Text m_txtKey;
		private Toggle m_toggle;

		/// <summary>
		/// Name of the bound KeyCode, changed in memory and written back only by saveKey.
		/// </summary>
		public string keyCode;

		private ConfigBattlePcKeySettingLine cfg;

		public override void Awake()
		{
			m_txtKey = transform.Find ("Btn_Set/Text").GetComponent<Text> ();
			m_txtName = transform.Find ("SettingName").GetComponent<Text> ();
			m_toggle = transform.Find ("Btn_Set").GetComponent<Toggle> ();
			initEvent ();
		}

		private void initEvent(){
			m_toggle.onValueChanged.AddListener (OnValueChanged);
		}

		/// <summary>
		/// Turning the toggle on shows a prompt and announces this item as the one to rebind;
		/// turning it off shows the bound key again.
		/// </summary>
		void OnValueChanged (bool selected) {
			if (selected) {
				m_txtKey.text = "Please set";
				GameDispatcher.Dispatch<PCKeySettingItem> (EVENT_SELECT_ITEM, this);
			} else {
				m_txtKey.text = getKeyText ();
			}
		}

		/// <summary>
		/// Non-config data is ignored and the item keeps its previous state. The current binding is
		/// read from GlobalBattleParams by cfg.Key.
		/// </summary>
		protected override void OnSetData (object data)
		{
			cfg = data as ConfigBattlePcKeySettingLine;
			if (cfg == null) {
				return;
			}
			m_txtName.text = cfg.Name;
			keyCode = GlobalBattleParams.singleton.GetPcKeyParam (cfg.Key);
			m_txtKey.text = getKeyText ();
		}

		public void clearSelect(){
			// Setting isOn to false raises onValueChanged, which already redraws the key text
			// through OnValueChanged.
			if (m_toggle.isOn == true) {
				m_toggle.isOn = false;
			}
			m_txtKey.text = getKeyText ();
		}

		private string getKeyText(){
			return GlobalBattleParams.singleton.PcKeyToText (keyCode);
		}

		public void setKey(string keyCodestr){
			// The toggle is turned off first, and its handler redraws the old key. The new key's
			// text then overwrites it.
			if (m_toggle.isOn == true) {
				m_toggle.isOn = false;
			}
			keyCode = keyCodestr;
			m_txtKey.text = getKeyText ();
		}

		/// <summary>
		/// This writes only to GlobalBattleParams; savePcKeyToPlayerPrefs persists the values.
		/// </summary>
		public void saveKey(){
			GlobalBattleParams.singleton.savePcKeyValue (cfg.Key, keyCode);
		}
	}
}
