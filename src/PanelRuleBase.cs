using UnityEngine.UI;

/// <summary>
/// Shows the rules of a game feature. Params: [0] the rule's name in ConfigRuleTips.
/// </summary>
public class PanelRuleBase : BasePanel
{
    private Text m_txtRule;

    public PanelRuleBase()
    {
        SetPanelPrefabPath("UI/Common/PanelRuleBase");
        AddPreLoadRes("UI/Common/PanelRuleBase", EResType.UI);
    }

    public override void Init()
    {
        m_txtRule = m_tran.Find("frame/ScrollView/content/Text").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        m_tran.Find("frame/btnClose").SetOnClickListener((target, eventData) => HidePanel());
    }

    public override void OnShow()
    {
        ConfigRuleTipeLine line = null;
        if (HasParams(1) && m_params[0] != null)
        {
            line = ConfigManager.GetConfig<ConfigRuleTips>().GetLine(m_params[0].ToString());
        }
        // The config text holds line breaks as the two characters backslash and n, and they become
        // real newlines here. A missing param or rule shows empty text.
        m_txtRule.text = line != null ? line.ruleTips.Replace("\\n", "\n") : "";
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
