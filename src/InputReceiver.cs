/*
 * Base key handler polled each frame through Update. It records key input on HeroMain and routes
 * selected key presses to empty virtual hooks, which subclasses override to dispatch their own
 * events.
 */
using UnityEngine;

public class InputReceiver : EventDispatcher
{
    public void Update()
    {
        // Any held key marks the last action as key input, not only the keys handled below.
        if (Input.anyKey && HeroMain.singleton != null)
        {
            HeroMain.singleton.SetLastAction(ActionType.INPUT_KEY);
        }
        // This is an else-if chain, so at most one hook fires per frame and Escape takes priority
        // over the others. A Tab press and release in the same frame reports only the press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnKey_ESC();
        }
        else if (Input.GetKeyDown(KeyCode.Tab))
        {
            OnKey_TabDown();
        }
        else if (Input.GetKeyUp(KeyCode.Tab))
        {
            OnKey_TabUp();
        }
        else if (Input.GetKeyDown(KeyCode.H))
        {
            OnKey_H();
        }
        else if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            // Both the keypad Enter and the Return key map to OnKey_Enter.
            OnKey_Enter();
        }
        else if (Input.GetKeyDown(KeyCode.Z))
        {
            OnKey_Z();
        }
    }

    protected virtual void OnKey_ESC()
    {
    }

    protected virtual void OnKey_TabDown()
    {
    }

    protected virtual void OnKey_TabUp()
    {
    }

    protected virtual void OnKey_H()
    {
    }

    protected virtual void OnKey_Enter()
    {
    }

    protected virtual void OnKey_Z()
    {
    }
}
