using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The iOS top-up guide opened from PanelRecharge's guide button: a fixed page of the prefab that
/// its close button hides.
/// </summary>
public class PanelIOSRechargeGuide : BasePanel
{
    public PanelIOSRechargeGuide()
    {
        SetPanelPrefabPath("UI/Member/PanelIOSRechargeGuide");
        AddPreLoadRes("UI/Member/PanelIOSRechargeGuide", EResType.UI);
    }

    public override void Init()
    {
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnClose")).onPointerClick += (GameObject target, PointerEventData eventData) =>
        {
            HidePanel();
        };
    }

    public override void OnShow()
    {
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
