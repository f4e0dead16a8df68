/*
 * Lets the player rearrange the battle controls. Init clones each control named in the
 * ConfigBattleUIControlPos defaults from the PanelSBattle prefab, makes each clone draggable and
 * keeps it in a static map by key. OnShow places the clones under this panel using the saved
 * layout, or the default line when a key has no saved line. Confirm copies each clone's
 * RectTransform back into the user layout, and both Confirm and Reset save it to PlayerPrefs as an
 * escaped string, dispatch "ui_user_define_control_pos" and return to PanelParamSetting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelUserDefine:BasePanel
{
	/// <summary>
	/// The PlayerPrefs key under which the escaped, exported layout string is stored.
	/// </summary>
	const string SAVE_BATTLE_UI_POS_KEY = "user_set_battle_ui_pos_03";
	ConfigBattleUIControlPos m_defaultControlPosInfo;
	ConfigBattleUIControlPos m_userSetControlPosInfo;

	/// <summary>
	/// Static, so clones outlive a single panel instance and each key is cloned at most once while
	/// its clone is alive.
	/// </summary>
	static Dictionary<string, GameObject> m_dragCloneObjs = new Dictionary<string, GameObject>();

	GameObject m_btnConfirm;
	GameObject m_btnReset;

	public PanelUserDefine()
	{
		// 设置面板预设体路径
		SetPanelPrefabPath("UI/Setting/PanelUserDefine");
		// 添加预加载的资源
		AddPreLoadRes("UI/Setting/PanelUserDefine", EResType.UI);
		AddPreLoadRes("UI/Battle/PanelSBattle", EResType.UI);
	}

	public override void Init()
	{
		m_btnConfirm = m_tran.Find("comfirm").gameObject;
		m_btnReset = m_tran.Find("reset").gameObject;


		m_defaultControlPosInfo = ConfigManager.GetConfig<ConfigBattleUIControlPos>();
		m_userSetControlPosInfo = ScriptableObject.CreateInstance<ConfigBattleUIControlPos>();

		// Must run after the user config is created, because a missing or broken save loads the
		// defaults into it.
		ReadFromPlayerPrefs();

		// 添加可拖拽的UI元素
		Transform tmp = ResourceManager.LoadUIRef("UI/Battle/PanelSBattle").transform;
		for (int i = 0; i < m_defaultControlPosInfo.m_dataArr.Length; i++)
		{
			string key = m_defaultControlPosInfo.m_dataArr[i].key;
			// Keys with no matching child in the battle prefab get no clone.
			Transform tran = tmp.Find(key);
			if (tran != null)
			{
				AddCanDragElements(key, tran.gameObject);
			}
		}

		// On the first run, before any layout has been saved, the defaults are saved and broadcast
		// so listeners start from a known layout.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString("has_set_battle_ui")))
		{
			m_userSetControlPosInfo.Load(m_defaultControlPosInfo);
			SaveToPlayerPrefs();
			GameDispatcher.Dispatch("ui_user_define_control_pos", m_defaultControlPosInfo);
		}
	}

	public override void InitEvent()
	{
		UIEventListenerCustom.Get(m_btnConfirm).onClick = OnClickConfirm;
		UIEventListenerCustom.Get(m_btnReset).onClick = OnClickReset;
	}

	public override void OnShow()
	{
        // 更新克隆UI的位置信息
        UpdateCloneSetUIPos();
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

    /// <summary>
    /// 添加可以拖拽的ui元素
    /// </summary>
    /// <param name="name">key，取自ConfigBattleUIControlPos的key列</param>
    public static void AddCanDragElements(string name, GameObject go)
	{
        // An entry whose clone was destroyed compares equal to null in Unity, so that key is
        // cloned again.
        if (m_dragCloneObjs.ContainsKey(name) && m_dragCloneObjs[name] != null)
            return;
        // 克隆出可拖拽的ui元素
        GameObject clone = UIHelper.Instantiate(go);
		// 添加ui拖拽组件
		var dragComponent = clone.AddComponent<UIDragable>();
		// 设置克隆出来的ui元素的最大、最小缩放值
		ConfigBattleUIControlPos cfg = ConfigManager.GetConfig<ConfigBattleUIControlPos>();
		ConfigBattleUIControlPosLine configLine = cfg.GetLine(name);
		// The scale limits for the drag component come from the key's line in the default config.
		dragComponent.minLocalScale = configLine.minLocalScale;
		dragComponent.maxLocalScale = configLine.maxLocalScale;
		// clone and drag 初始化时设置为不活跃
		
		ExtendFuncHelper.TrySetActive(clone, false);
		m_dragCloneObjs[name] = clone;

		UIEventListenerCustom.Get(clone).onClick = OnCanDragObjSelect;
	}

	private static void OnCanDragObjSelect(GameObject target, PointerEventData eventData)
	{
        var drag = target.GetComponent<UIDragable>();
        // Only one clone is selected at a time: the clicked clone is set, and every other clone in
        // the map is cleared.
        drag.selected = true;   // 当前选中的克隆元素

		// 其他的克隆元素取消选中状态
		foreach (var go in m_dragCloneObjs.Values)
        {
			if (go != target)
			{
				go.GetComponent<UIDragable>().selected = false;
			}
        }
	}

    /// <summary>
    /// 从playerprefs中读取之前保存的数据
    /// </summary>
    private void ReadFromPlayerPrefs()
	{
		string data = PlayerPrefs.GetString(SAVE_BATTLE_UI_POS_KEY, "");
		bool wrong = false;
		if (data != "")
		{
			try
			{
				// The saved string is URL-escaped, so it is unescaped before parsing.
				m_userSetControlPosInfo.Load(WWW.UnEscapeURL(data));
			}
			catch
			{
				// A failed parse deletes the saved key and falls back to the defaults below.
				wrong = true;
				PlayerPrefs.DeleteKey(SAVE_BATTLE_UI_POS_KEY);
			}
		}
		if (wrong || data == "")
		{
			m_userSetControlPosInfo.Load(m_defaultControlPosInfo);
		}
	}
    
	/// <summary>
    /// 更新克隆UI的位置信息
    /// </summary>
	private void UpdateCloneSetUIPos()
	{
		foreach (var cfg in m_defaultControlPosInfo.m_dataArr)
		{
			var clone = m_dragCloneObjs[cfg.key];
			ExtendFuncHelper.TrySetActive(clone, true);
			// 添加到父节点上
			clone.transform.SetParent(m_go.transform, false);
			
			// A saved line takes priority, and the default line is used when the save has no entry
			// for that key.
			var line = m_userSetControlPosInfo.GetLine(cfg.key);
			if (line != null)
			{
				SetUIControlPos(clone, line);
			}
			else
			{
				SetUIControlPos(clone, cfg);
			}
		}
	}

    /// <summary>
    /// 设置ui拖拽物体的位置信息
    /// </summary>
    private void SetUIControlPos(GameObject obj, ConfigBattleUIControlPosLine info)
	{
        var rt = obj.GetComponent<RectTransform>();
        Vector2 vec = rt.anchorMin;
        vec.x = info.fAnchorMinX; vec.y = info.fAnchorMinY;
        rt.anchorMin = vec;
        vec = rt.anchorMax;
        vec.x = info.fAnchorMaxX; vec.y = info.fAnchorMaxY;
        rt.anchorMax = vec;
        vec = rt.sizeDelta;
        vec.x = info.fWidth; vec.y = info.fHeight;
        rt.sizeDelta = vec;
        Vector3 s = rt.localScale;
        // Scale is applied uniformly from a single value, and Confirm reads it back from
        // localScale.x only.
        s.x = info.fLocalScale; s.y = info.fLocalScale; s.z = info.fLocalScale;
        rt.localScale = s;
        vec = rt.anchoredPosition;
        vec.x = info.anchorX; vec.y = info.anchorY;
        rt.anchoredPosition = vec;
    }
    
	private void OnClickConfirm(GameObject target, PointerEventData eventData)
	{
		// If the saved layout has a different number of lines than the defaults, or lacks a default
		// key, it is rebuilt from them before the clone values are copied in.
		bool rebuild = m_defaultControlPosInfo.m_dataArr.Length != m_userSetControlPosInfo.m_dataArr.Length;
		foreach (var defLine in m_defaultControlPosInfo.m_dataArr)
		{
			if (m_userSetControlPosInfo.GetLine(defLine.key) == null)
				rebuild = true;
		}
		if (rebuild)
		{
			// For example, with 10 default lines and 9 saved ones, the defaults are reloaded
			// first, and then every line takes its values from its clone.
			m_userSetControlPosInfo.Load(m_defaultControlPosInfo);
		}
		foreach (var cfg in m_userSetControlPosInfo.m_dataArr)
        {
			// Every line is overwritten from its clone's current RectTransform, so the saved
			// layout matches what is on screen.
			var clone = m_dragCloneObjs[cfg.key];
			var rt = clone.GetComponent<RectTransform>();
			cfg.anchorX = rt.anchoredPosition.x;
			cfg.anchorY = rt.anchoredPosition.y;
			cfg.fAnchorMinX = rt.anchorMin.x; cfg.fAnchorMinY = rt.anchorMin.y;
			cfg.fAnchorMaxX = rt.anchorMax.x; cfg.fAnchorMaxY = rt.anchorMax.y;
			cfg.fWidth = rt.sizeDelta.x; cfg.fHeight = rt.sizeDelta.y;
			cfg.fLocalScale = rt.localScale.x;
		}

        // 保存
        SaveToPlayerPrefs();
		GameDispatcher.Dispatch("ui_user_define_control_pos", m_userSetControlPosInfo);
        HidePanel();
        var panel = UIManager.GetPanel<PanelParamSetting>();
        panel.ShowPanel(null, false, null, 0.75f, false, true);
    }

	private void OnClickReset(GameObject target, PointerEventData eventData)
	{
		// Only the stored data is reset here. The clones move back to the default layout the next
		// time OnShow applies the user data.
		m_userSetControlPosInfo.Load(m_defaultControlPosInfo);
		SaveToPlayerPrefs();
		GameDispatcher.Dispatch("ui_user_define_control_pos", m_defaultControlPosInfo);
		HidePanel();
		var panel = UIManager.GetPanel<PanelParamSetting>();
		panel.ShowPanel(null, false, null, 0.75f, false, true);
		PlayerPrefs.SetString("has_set_battle_ui", WWW.EscapeURL("true"));
	}

	private void SaveToPlayerPrefs()
	{
		string str = m_userSetControlPosInfo.Export();
		PlayerPrefs.SetString(SAVE_BATTLE_UI_POS_KEY, WWW.EscapeURL(str));
		// Setting this flag stops Init from overwriting the saved layout with defaults on later
		// runs.
		PlayerPrefs.SetString("has_set_battle_ui", WWW.EscapeURL("true"));
		// Writes the prefs to disk straight away rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}
}
