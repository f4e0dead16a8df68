/*
 * Renders one hero row of the auto-aim settings grid, with an open and a close toggle, and keeps
 * that hero's parameter in step with GlobalBattleParams. The parameter is keyed by hero ID plus
 * "_AutoAim". Each row works on a copy of the battle parameter settings, built from the config
 * defaults and overlaid with the current global values, and keeps a key-to-index map into that
 * copy's array. The static PanelAutoAimSetting.count tracks how many heroes have auto-aim closed.
 * When it reaches heroNumber, the shared "AutoAim" parameter drops to 0, and any open hero sets it
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using 졶;
using EventTrigger = 졶.EventTrigger;

public partial class ItemAutoAimSettingRender : ItemRender
{
    /// <summary>
    /// PlayerPrefs key under which SaveSetting stores the exported user settings.
    /// </summary>
    private const string PREF_USER_BATTLE_SETTING = "user_set_battle_params";
    public ConfigBattleParamSetting m_defaultParamSetting;
    public ConfigBattleParamSetting m_userParamSetting;

    public Dictionary<string, int> m_dicDefaultKeyToIndex;
    public Dictionary<string, int> m_dicUserKeyToIndex;

    public Text txt_heroName;
    public Toggle m_KnifeAutoAimOpenToggle;
    public Toggle m_KnifeAutoAimCloseToggle;

    public ConfigHeroLine cfg;
    public string heroAutoAim;

    public override void Awake()
    {
        m_defaultParamSetting = ConfigManager.GetConfig<ConfigBattleParamSetting>();
        m_userParamSetting = ScriptableObject.CreateInstance<ConfigBattleParamSetting>();

        // Must run before the maps are built, because BuildKeyToIndex on the user setting indexes
        // the array that UpdateSetting takes from GlobalBattleParams.
        UpdateSetting();

        m_dicDefaultKeyToIndex = new Dictionary<string, int>();
        m_dicUserKeyToIndex = new Dictionary<string, int>();
        BuildKeyToIndex(m_defaultParamSetting, m_dicDefaultKeyToIndex);
        BuildKeyToIndex(m_userParamSetting, m_dicUserKeyToIndex);

        txt_heroName = m_tran.Find("txt_heroName").GetComponent<Text>();
        m_KnifeAutoAimOpenToggle = m_tran.Find("KnifeAutoAim/OpenKnifeAutoAim").GetComponent<Toggle>();
        m_KnifeAutoAimCloseToggle = m_tran.Find("KnifeAutoAim/CloseKnifeAutoAim").GetComponent<Toggle>();

        // Both toggles share one handler, which tells them apart by GameObject name.
        EventTrigger.Get(m_KnifeAutoAimOpenToggle.gameObject).AddListener(OnclickToggle);
        EventTrigger.Get(m_KnifeAutoAimCloseToggle.gameObject).AddListener(OnclickToggle);

        // Every row registers these, so one dispatched event acts on each row's own hero key.
        GameDispatcher.AddEventListener("UI_BATTLEPARAM_SETTING_OPEN_AUTOAIM", AutoAimOpen);
        GameDispatcher.AddEventListener("UI_BATTLEPARAM_SETTING_CLOSE_AUTOAIM", AutoAimClose);
        GameDispatcher.AddEventListener("UI_BATTLEPARAM_SETTING_RESTORE_DEFAULT_SETTING", RestoreDefaultSetting);
    }

    protected override void OnSetData(object data)
    {
        cfg = data as ConfigHeroLine;

        // Reloads from GlobalBattleParams so the row shows the current global values, not those
        // read in Awake.
        UpdateSetting();

        txt_heroName.text = cfg.DispName;
        // For a hero with ID 1001 the key is "1001_AutoAim".
        heroAutoAim = cfg.ID.ToString() + "_AutoAim";

        UpdateSettingRender(m_userParamSetting, heroAutoAim);
    }

    private void AutoAimOpen()
    {
        // Opening from a global event leaves no hero closed, so the closed count restarts at 0.
        PanelAutoAimSetting.count = 0;
        SetTargetBattleParam(heroAutoAim, 1);
        GameDispatcher.Dispatch("ONCLICK_AUTOAIM_TOGGLE");
        GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_REFRESH");
        // Auto-aim is enabled only when the stored value is exactly 1.
        AutoAim.Enable = (GlobalBattleParams.singleton.GetBattleParam(heroAutoAim) == 1f) ? true : false;
    }

    private void AutoAimClose()
    {
        PanelAutoAimSetting.count = PanelAutoAimSetting.heroNumber;
        SetTargetBattleParam(heroAutoAim, 0);
        GameDispatcher.Dispatch("ONCLICK_AUTOAIM_TOGGLE");
        GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_REFRESH");
        AutoAim.Enable = (GlobalBattleParams.singleton.GetBattleParam(heroAutoAim) == 1f) ? true : false;
    }

    private void RestoreDefaultSetting()
    {
        // Before OnSetData the row has no hero key, so there is nothing to restore.
        if (ExtendFuncHelper.IsNullOrEmpty(heroAutoAim))
            return;

        // Overwrites the user copy with the defaults, then sets the toggles and the global value
        // from this hero's default.
        m_userParamSetting.Load(m_defaultParamSetting);
        if (GetSetting(m_userParamSetting, heroAutoAim).value == 0)
        {
            m_KnifeAutoAimCloseToggle.isOn = true;
            m_KnifeAutoAimOpenToggle.isOn = false;
        }
        else
        {
            m_KnifeAutoAimOpenToggle.isOn = true;
            m_KnifeAutoAimCloseToggle.isOn = false;
        }
        GlobalBattleParams.singleton.SetBattleParam(heroAutoAim, GetSetting(m_userParamSetting, heroAutoAim).value);
    }

    private void UpdateSetting()
    {
        m_userParamSetting.Load(m_defaultParamSetting);
        m_userParamSetting.m_dataArr = GlobalBattleParams.singleton.SaveArray();
    }

    /// <summary>
    /// The row of setting with the key, null when it has none.
    /// </summary>
    private ConfigBattleParamSettingLine GetSetting(ConfigBattleParamSetting setting, string find_key)
    {
        int index;
        // The index always comes from the user key map, whatever setting is passed; a missing key
        // or an index past the array end gives null.
        return m_dicUserKeyToIndex.TryGetValue(find_key, out index) && index < setting.m_dataArr.Length ? setting.m_dataArr[index] : null;
    }

    private void BuildKeyToIndex(ConfigBattleParamSetting setting, Dictionary<string, int> dic)
    {
        for (int i = 0; i < setting.m_dataArr.Length; i++)
        {
            dic[setting.m_dataArr[i].Key] = i;
        }
    }

    private void UpdateSettingRender(ConfigBattleParamSetting setting, string find_key)
    {
        if (GetSetting(setting, find_key) == null)
            return;

        // A value of 0 means closed, and each closed row adds one to the shared count as it
        // renders. For example, with 3 heroes, the third closed row brings count to 3 and sets
        // "AutoAim" to 0.
        if (GetSetting(setting, find_key).value == 0)
        {
            m_KnifeAutoAimCloseToggle.isOn = true;
            PanelAutoAimSetting.count += 1;
            if (PanelAutoAimSetting.count == PanelAutoAimSetting.heroNumber)
            {
                SetTargetBattleParam("AutoAim", 0);
                GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_ALL_CLOSE_AUTOAIM");
            }
        }
        else
        {
            // One open hero is enough to set the shared "AutoAim" to 1.
            m_KnifeAutoAimOpenToggle.isOn = true;
            SetTargetBattleParam("AutoAim", 1);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_ATLEASTONE_OPEN_AUTOAIM");
        }
        GlobalBattleParams.singleton.SetBattleParam(find_key, GetSetting(setting, find_key).value);
    }

    private void SetTargetBattleParam(string find_key, float param)
    {
        if (ExtendFuncHelper.IsNullOrEmpty(find_key))
            return;

        // The key must be in the user map, because the dictionary indexer throws
        // KeyNotFoundException otherwise.
        int index = m_dicUserKeyToIndex[find_key];

        if (index >= m_userParamSetting.m_dataArr.Length)
            return;

        ConfigBattleParamSettingLine line = m_userParamSetting.m_dataArr[index];
        // Updates the user copy as well as the global value, so a later SaveSetting exports it.
        line.value = param;

        GlobalBattleParams.singleton.SetBattleParam(find_key, param);
    }

    private void SaveSetting()
    {
        string value = m_userParamSetting.Export();
        PlayerPrefs.SetString(PREF_USER_BATTLE_SETTING, WWW.EscapeURL(value));
        GameDispatcher.Dispatch("ui_setting_update");
    }

    private void OnclickToggle(GameObject target, PointerEventData eventData)
    {
        // Clicks before OnSetData have no hero and are ignored.
        if (cfg == null) return;
        // The previous value keeps the count from changing when the toggle already chosen is
        // clicked again. For example, closing a hero already at 0 leaves count as it was.
        float previous = GlobalBattleParams.singleton.GetBattleParam(heroAutoAim);
        if (target.name == "OpenKnifeAutoAim")
        {
            SetTargetBattleParam(heroAutoAim, 1);
            GameDispatcher.Dispatch<float>("UI_BATTLEPARAM_SETTING_AUTOAIM", GlobalBattleParams.singleton.GetBattleParam(heroAutoAim));
            if (previous != 1f)
                PanelAutoAimSetting.count -= 1;
            SetTargetBattleParam("AutoAim", 1);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_ATLEASTONE_OPEN_AUTOAIM");
        }
        else if (target.name == "CloseKnifeAutoAim")
        {
            SetTargetBattleParam(heroAutoAim, 0);
            GameDispatcher.Dispatch<float>("UI_BATTLEPARAM_SETTING_AUTOAIM", GlobalBattleParams.singleton.GetBattleParam(heroAutoAim));
            if (previous != 0f)
                PanelAutoAimSetting.count += 1;
            // Checked on every close click, so the all-closed event fires when the last open hero
            // is closed.
            if (PanelAutoAimSetting.count == PanelAutoAimSetting.heroNumber)
            {
                SetTargetBattleParam("AutoAim", 0);
                GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_ALL_CLOSE_AUTOAIM");
            }
        }
        SaveSetting();
        GameDispatcher.Dispatch("ONCLICK_AUTOAIM_TOGGLE");
        GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_REFRESH");
    }
}
