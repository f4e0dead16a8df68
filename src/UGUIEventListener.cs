using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer listener of one UI object (click, down, up); it works as UGUIClickHandler.
/// </summary>
public class UGUIEventListener : UGUIClickHandler
{
    public static new UGUIEventListener Get(GameObject go, string sound = null)
    {
        // Finds only a UGUIEventListener, so an object with another UGUIClickHandler gets a second
        // component with its own callbacks.
        UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UGUIEventListener>();
        }
        if (sound != null)
        {
            listener.m_sound = sound;
        }
        return listener;
    }

    public static new UGUIEventListener Get(Component component, string sound = null)
    {
        return Get(component.gameObject, sound);
    }

    public void SetOnPointerDown(PointerEventCallback callBack)
    {
        // Replaces every pointer-down listener instead of appending.
        onPointerDown = callBack;
    }

    public void SetOnPointerUp(PointerEventCallback callBack)
    {
        onPointerUp = callBack;
    }
}
