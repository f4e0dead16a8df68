using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener of one UI object under the name most panels use; it works as UGUIClickHandler.
/// </summary>
public class UIEventListener : UGUIClickHandler
{
    public static new UIEventListener Get(GameObject go, string sound = null)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        if (sound != null)
        {
            listener.m_sound = sound;
        }
        return listener;
    }

    public static new UIEventListener Get(Component component, string sound = null)
    {
        return Get(component.gameObject, sound);
    }

    public void RemoveAllListeners()
    {
        RemoveAllHandlers();
    }
}
