/*
 * Chat key handling. Only Escape, Tab press and Enter raise chat events; Tab release, H and Z fall
 * through to the empty base hooks.
 */
using UnityEngine;

public class InputReceiver_Chat : InputReceiver
{
    protected override void OnKey_ESC()
    {
        base.OnKey_ESC();
        GameDispatcher.Dispatch("chat_input_esc");
    }
    protected override void OnKey_TabDown()
    {
        base.OnKey_TabDown();
        GameDispatcher.Dispatch("chat_input_tab");
    }
    protected override void OnKey_Enter()
    {
        base.OnKey_Enter();
        GameDispatcher.Dispatch("chat_input_enter");
    }
}
