using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press (pointer down and up) listener of one UI object; it works as UGUIClickHandler.
/// </summary>
public class PressListener : UGUIClickHandler
{
    public static new PressListener Get(GameObject go, string sound = null)
    {
        // Looks only for a PressListener. An object with a plain UGUIClickHandler gets a second
        // component, and each keeps its own callbacks.
        PressListener listener = go.GetComponent<PressListener>();
        if (listener == null)
        {
            listener = go.AddComponent<PressListener>();
        }
        if (sound != null)
        {
            listener.m_sound = sound;
        }
        return listener;
    }

    public static new PressListener Get(Component component, string sound = null)
    {
        return Get(component.gameObject, sound);
    }

    public void AddPointerDown(PointerEventCallback callBack)
    {
        // Appends, so a callback added twice runs twice.
        onPointerDown += callBack;
    }

    public void AddPointerUp(PointerEventCallback callBack)
    {
        onPointerUp += callBack;
    }
}
