using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener of one UI object; it works as UGUIClickHandler.
/// </summary>
public class CUIEventScript : UGUIClickHandler
{
    /// <summary>
    /// Reuses the object's existing listener. A null sound keeps the sound it already had.
    /// </summary>
    public static new CUIEventScript Get(GameObject go, string sound = null)
    {
        CUIEventScript listener = go.GetComponent<CUIEventScript>();
        if (listener == null)
        {
            listener = go.AddComponent<CUIEventScript>();
        }
        if (sound != null)
        {
            listener.m_sound = sound;
        }
        return listener;
    }

    public static new CUIEventScript Get(Component component, string sound = null)
    {
        return Get(component.gameObject, sound);
    }
}
