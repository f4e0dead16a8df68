using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hover events of one UI object: onHover when the pointer enters, onHoverOut when it leaves.
/// </summary>
public class UICustomUIEventListener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

    public event PointerDelegate onHover;
    public event PointerDelegate onHoverOut;

    /// <summary>
    /// Returns the listener already on go or adds one, so every caller shares one component and its
    /// subscribers.
    /// </summary>
    public static UICustomUIEventListener Get(GameObject go)
    {
        UICustomUIEventListener listener = go.GetComponent<UICustomUIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UICustomUIEventListener>();
        }
        return listener;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // An event with no subscribers is null, and invoking it unchecked would throw.
        if (onHover != null)
        {
            onHover(gameObject, eventData);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onHoverOut != null)
        {
            onHoverOut(gameObject, eventData);
        }
    }
}
