using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer listeners of one UI object, added on the first Get.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

    public PointerDelegate onClick;
    public PointerDelegate onPointerDown;
    public PointerDelegate onPointerUp;

    /// <summary>
    /// Reuses the object's existing listener, so repeated Get calls share one set of delegates.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public static EventTriggerListener Get(Transform tran)
    {
        return Get(tran.gameObject);
    }

    public void AddClickListener(PointerDelegate callBack)
    {
        // Adds to any listeners already set. Adding the same callback twice makes it run twice per
        // click.
        onClick += callBack;
    }

    /// <summary>
    /// Makes callBack the only click listener.
    /// </summary>
    public void SetOnClick(PointerDelegate callBack)
    {
        // Passing null removes all click listeners.
        onClick = callBack;
    }

    /// <summary>
    /// These run only when an EventSystem sends pointer events to this object.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // A delegate with no listeners is null, hence the check.
        if (onClick != null)
        {
            onClick(gameObject, eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointerDown != null)
        {
            onPointerDown(gameObject, eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onPointerUp != null)
        {
            onPointerUp(gameObject, eventData);
        }
    }
}
