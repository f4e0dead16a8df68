using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown after a paid recharge that grants a membership. The first show parameter is the pack's
/// TDRecharge.Associator (1 member, 2 premium member); the button closes it.
/// </summary>
public class PanelMemberEffect : BasePanel
{
    private Text m_txtType;

    public PanelMemberEffect()
    {
        SetPanelPrefabPath("UI/Member/PanelMemberEffect");
        AddPreLoadRes("UI/Member/PanelMemberEffect", EResType.UI);
    }

    public override void Init()
    {
        m_txtType = m_tran.Find("txtType").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnOk").gameObject).onPointerClick += (go, evd) => HidePanel();
    }

    public override void OnShow()
    {
        int type = HasParams(1) ? (int)m_params[0] : 1;
        m_txtType.text = type == 2 ? "Premium member activated" : "Member activated";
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
