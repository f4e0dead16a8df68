using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener of one UI object used by the setting panels; it works as UGUIClickHandler.
/// </summary>
public class UIEventListenerCustom : UGUIClickHandler
{
    public static new UIEventListenerCustom Get(GameObject go, string sound = null)
    {
        UIEventListenerCustom listener = go.GetComponent<UIEventListenerCustom>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListenerCustom>();
        }
        if (sound != null)
        {
            listener.m_sound = sound;
        }
        return listener;
    }

    public static new UIEventListenerCustom Get(Component component, string sound = null)
    {
        return Get(component.gameObject, sound);
    }
}
