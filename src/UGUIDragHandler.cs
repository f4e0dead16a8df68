using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag listeners of one UI object (added on first Get): begin, drag and end.
/// </summary>
public class UGUIDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void DragEventCallback(GameObject target, PointerEventData eventData);

    public DragEventCallback onBeginDrag;
    public DragEventCallback onDrag;
    public DragEventCallback onEndDrag;

    public static UGUIDragHandler Get(GameObject go)
    {
        UGUIDragHandler handler = go.GetComponent<UGUIDragHandler>();
        if (handler == null)
        {
            handler = go.AddComponent<UGUIDragHandler>();
        }
        return handler;
    }

    public static UGUIDragHandler Get(Component component)
    {
        return Get(component.gameObject);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
        {
            onBeginDrag(gameObject, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
        {
            onEndDrag(gameObject, eventData);
        }
    }
}
