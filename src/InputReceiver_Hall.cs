/*
 * Hall key handling. Enter raises hall_input_enter, while Escape does nothing beyond the empty
 * base hook.
 */
using UnityEngine;

public class InputReceiver_Hall : InputReceiver
{
    protected override void OnKey_ESC()
    {
        base.OnKey_ESC();
    }
    protected override void OnKey_Enter()
    {
        base.OnKey_Enter();
        GameDispatcher.Dispatch("hall_input_enter");
    }
}
