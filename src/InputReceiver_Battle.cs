/*
 * Battle key handling. Escape, Tab press, Tab release, H, Enter and Z each raise their own
 * GameDispatcher event after the empty base hook runs. H raises the event that shows hero
 * selection.
 */
using UnityEngine;

public class InputReceiver_Battle : InputReceiver
{
    protected override void OnKey_ESC()
    {
        base.OnKey_ESC();
        GameDispatcher.Dispatch("battle_input_esc");
    }
    protected override void OnKey_H()
    {
        base.OnKey_H();
        GameDispatcher.Dispatch("ui_show_select_hero");
    }
    protected override void OnKey_TabDown()
    {
        base.OnKey_TabDown();
        GameDispatcher.Dispatch("battle_input_tab_down");
    }
    protected override void OnKey_TabUp()
    {
        base.OnKey_TabUp();
        GameDispatcher.Dispatch("battle_input_tab_up");
    }
    protected override void OnKey_Enter()
    {
        base.OnKey_Enter();
        GameDispatcher.Dispatch("battle_input_enter");
    }
    protected override void OnKey_Z()
    {
        base.OnKey_Z();
        GameDispatcher.Dispatch("battle_input_z");
    }
}
