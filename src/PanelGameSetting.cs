/*
 * Settings panel for mouse sensitivity. The slider shows a value, and the game setting stores that
 * value times 0.2. OnShow divides the stored X sensitivity by 0.2 to set the slider, and each
 * slider change writes both X and Y back and copies the value into the input field. Typing a
 * number and ending the edit sets the slider, which runs the same change handler. The return
 * button saves to PlayerPrefs, then closes this panel and the Esc notice.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelGameSetting : BasePanel
{
    private Slider sd_Sensitive;

    private InputField ipt_Sensitive;

    private GameObject go_SenIptBorder;

    private GameObject go_SenIptBg;

    private GameObject go_ReturnBtn;

    /// <summary>
    /// Scale between the slider and the stored sensitivity: slider 5 stores 1.0, and a stored 0.4
    /// shows as 2.
    /// </summary>
    private const float SensitiveMulti = 0.2f;

    public PanelGameSetting()
    {
        SetPanelPrefabPath("UI/GameSetting/PanelGameSetting");
        AddPreLoadRes("UI/GameSetting/PanelGameSetting", EResType.UI);
    }

    public override void Init()
    {
        sd_Sensitive = m_tran.Find("Setting/SettingContent/Sensitive/Slider").GetComponent<Slider>();
        ipt_Sensitive = m_tran.Find("Setting/SettingContent/Sensitive/Slider/InputField").GetComponent<InputField>();
        go_SenIptBorder = m_tran.Find("Setting/SettingContent/Sensitive/Slider/InputField/Border").gameObject;
        go_SenIptBg = m_tran.Find("Setting/SettingContent/Sensitive/Slider/Bg").gameObject;

        go_ReturnBtn = m_tran.Find("Setting/ReturnBtn").gameObject;
    }

    public override void InitEvent()
    {
        sd_Sensitive.onValueChanged.AddListener(OnSensitiveChange);

        go_ReturnBtn.Get().AddClick((go, pedata) => {
            SavePlayerPrefs();
            HidePanel();
            UIManager.HidePanel<PanelEscNotice>();
        });

        // Focus styling: selecting the field shows its background and hides its border, and
        // deselecting hides the background.
        졶.UISelectListener.Get(ipt_Sensitive.gameObject).onSelected += (go, data) => {
            ExtendFuncHelper.TrySetActive(go_SenIptBg, true);
            ExtendFuncHelper.TrySetActive(go_SenIptBorder, false);
        };
        졶.UISelectListener.Get(ipt_Sensitive.gameObject).onDeselected += (go, data) => {
            ExtendFuncHelper.TrySetActive(go_SenIptBg, false);
        };
        ipt_Sensitive.onEndEdit.AddListener((value) =>
        {
            float parsed;
            // Text that does not parse is ignored, so the slider keeps its value. A parsed value
            // goes through the Slider, which clamps it to its range and raises onValueChanged.
            if (float.TryParse(value, out parsed))
                sd_Sensitive.value = parsed;
        });
    }

    public override void OnShow()
    {
        sd_Sensitive.value = SGlobalConfig.gameSetting.DefaultMouseSensitivityX / SensitiveMulti;
        // The "###.##" format shows at most two decimals, e.g. 1.234 shows as 1.23.
        ipt_Sensitive.text = sd_Sensitive.value.ToString("###.##");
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

    void OnSensitiveChange(float value)
    {
        ipt_Sensitive.text = value.ToString("###.##");
        SGlobalConfig.gameSetting.DefaultMouseSensitivityX = value * SensitiveMulti;
        SGlobalConfig.gameSetting.DefaultMouseSensitivityY = value * SensitiveMulti;
    }

    void SavePlayerPrefs()
    {
        // The saved value uses the same 0.2 scale as the live setting. RefreshMouseSty is called
        // only after the save.
        PlayerPrefs.SetFloat("MouseSensitivity", sd_Sensitive.value * SensitiveMulti);
        PlayerPrefs.Save();

        SGlobalConfig.RefreshMouseSty();
    }
}
