/*
 * Shows a simple iOS recharge panel whose only button, wired in InitEvent, closes it; its other
 * lifecycle overrides do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelRechargeiOS : BasePanel
{
    public const int loginID = -1;

    /// <summary>
    /// Registers the prefab and the Member atlas so they load before Init runs.
    /// </summary>
    public PanelRechargeiOS()
    {
        SetPanelPrefabPath("UI/Member/PanelRechargeiOS");

        AddPreLoadRes("Atlas/Member", EResType.Atlas);

        AddPreLoadRes("UI/Member/PanelRechargeiOS", EResType.UI);
    }

    public override void Init()
    {
    }

    public override void InitEvent()
    {
        m_tran.Find("btn").Get().onClick += (go, evt) => { OnClick(go, evt); };
    }

    void OnClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    public override void OnShow()
    {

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
}
