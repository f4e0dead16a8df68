/*
 * Presents the three-button exit menu that PanelEscNotice opens: leave the match, open settings,
 * or return to play. Every button closes this menu. Leave and return also lead to hiding
 * PanelEscNotice, whose own hide logic restores the cursor lock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 退出
/// </summary>
public class PanelGameExit : BasePanel
{
    private RectTransform rt_leave;
    private RectTransform rt_select;
    private RectTransform rt_return;

    public PanelGameExit()
    {
        this.SetPanelPrefabPath("UI/GameExit/PanelGameExit");
        this.AddPreLoadRes("UI/GameExit/PanelGameExit", EResType.UI);
    }

    public override void Init()
    {
        rt_leave = m_tran.Find("background/btnlist/leaveBtn").GetComponent<RectTransform>();
        rt_select = m_tran.Find("background/btnlist/selectBtn").GetComponent<RectTransform>();
        rt_return = m_tran.Find("background/btnlist/returnBtn").GetComponent<RectTransform>();
    }

    public override void InitEvent()
    {
        rt_leave.gameObject.AddClick(OnLeaveClick);
        rt_select.gameObject.AddClick(OnSelectClick);
        rt_return.gameObject.AddClick(OnReturnClick);
    }

    void OnLeaveClick(GameObject target, PointerEventData eventData)
    {
        // This menu closes at once and leaves a confirm dialog behind. Either answer hides
        // PanelEscNotice, and only confirm sends the leave request.
        string strTip = "Confirm to leave the match?";
        string btn_ok = "Confirm";
        string btn_cancel = "Cancel";
        Action ok = () =>
        {
            NetClient.Send(new tos_fight_leave());
            UIManager.HidePanel<PanelEscNotice>();
        };
        Action cancel = () => { UIManager.HidePanel<PanelEscNotice>(); };
        UIManager.ShowTipPanel(strTip, ok, cancel, false, true, btn_ok, btn_cancel);
        HidePanel();

    }

    void OnSelectClick( GameObject target, PointerEventData eventData)
    {
        // Swaps this menu for the settings panel while PanelEscNotice stays open; hiding
        // PanelEscNotice later also closes PanelGameSetting.
        UIManager.PopPanel<PanelGameSetting>();
        HidePanel();
    }

    void OnReturnClick( GameObject target, PointerEventData eventData )
    {
        // Closes the whole escape menu.
        UIManager.HidePanel<PanelEscNotice>();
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
