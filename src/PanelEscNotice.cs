/*
 * Serves as the escape-menu host during a match. Showing it pops PanelGameExit. Hiding it closes
 * the tip dialog and the exit and settings panels, then restores the cursor lock. A
 * battle_input_esc event hides the tip and this panel, which runs the same hide cleanup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelEscNotice : BasePanel
{
    public PanelEscNotice()
    {
        this.SetPanelPrefabPath("UI/EscNotice/PanelEscNotice");
        this.AddPreLoadRes("UI/EscNotice/PanelEscNotice", EResType.UI);
    }

    public override void Init()
    {
       
    }

    public override void InitEvent()
    {
        this.AddEventListener("battle_input_esc", () =>
        {
            UIManager.HideTipPanel();
            UIManager.HidePanel<PanelEscNotice>();
        });
    }

    void OnClickQuitBattle(GameObject target, PointerEventData eventData)
    {
        // Asks for confirmation: confirm sends a leave-match request and hides this panel, and
        // cancel does nothing.
        string strTip = "Confirm to leave the match?";
        string btn_ok = "Confirm";
        string btn_cancel = "Cancel";
        Action ok = () =>
        {
            NetClient.Send(new tos_fight_leave());
            HidePanel();
        };
        Action cancel = () => { };
        UIManager.ShowTipPanel(strTip, ok, cancel, false, true, btn_ok, btn_cancel);
    }

    public override void OnShow()
    {
        UIManager.PopPanel<PanelGameExit>();
    }

    public override void OnHide()
    {
        UIManager.HideTipPanel();
        UIManager.HidePanel<PanelGameExit>();
        UIManager.HidePanel<PanelGameSetting>();
        HideEscAction();
    }

    public static void HideEscAction()
    {
        // The cursor is relocked only on PC and web, and only while the battle panel exists and is
        // open.
        if (Driver.m_platform == EnumPlatform.pc || Driver.m_platform == EnumPlatform.web)
        {
            BasePanel panel = UIManager.GetBattlePanel();
            if (panel != null && panel.IsOpen())
            {
                //恢复鼠标锁定
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }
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
