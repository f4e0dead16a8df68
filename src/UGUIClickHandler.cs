using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer listeners of one UI object (added on first Get). A click calls onPointerClick and
/// onClick and plays the object's click sound, if it was given one.
/// </summary>
public class UGUIClickHandler : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public delegate void PointerEventCallback(GameObject target, PointerEventData eventData);

    public PointerEventCallback onPointerClick;
    public PointerEventCallback onClick;
    public PointerEventCallback onPointerDown;
    public PointerEventCallback onPointerUp;

    /// <summary>
    /// UI sound played on each click; empty for none.
    /// </summary>
    public string m_sound = "";

    public static UGUIClickHandler Get(GameObject go, string sound = null)
    {
        // GetComponent also finds subclasses such as PressListener or UGUIEventListener, so Get
        // returns one of those if present.
        UGUIClickHandler handler = go.GetComponent<UGUIClickHandler>();
        if (handler == null)
        {
            handler = go.AddComponent<UGUIClickHandler>();
        }
        // null keeps the sound set earlier, and "" turns it off.
        if (sound != null)
        {
            handler.m_sound = sound;
        }
        return handler;
    }

    public static UGUIClickHandler Get(Component component, string sound = null)
    {
        return Get(component.gameObject, sound);
    }

    /// <summary>
    /// Replaces every click listener; the Add-style methods below append instead.
    /// </summary>
    public void SetOnClickListener(PointerEventCallback callBack)
    {
        onPointerClick = callBack;
    }

    public void SetClick(PointerEventCallback callBack)
    {
        onPointerClick = callBack;
    }

    public void AddPointerClick(PointerEventCallback callBack)
    {
        // Appends, so the same callback added twice runs twice.
        onPointerClick += callBack;
    }

    public void AddListener(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    public void AddClick(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    public void AddClickListener(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    public void RegisterClick(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    public void AddEvent(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    public void SetOnClick(PointerEventCallback callBack)
    {
        onPointerClick = callBack;
    }

    public void Click(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    /// <summary>
    /// This overload takes a callback and appends. The overload taking PointerEventData is the
    /// event entry.
    /// </summary>
    public void OnPointerClick(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    public void Add(PointerEventCallback callBack)
    {
        onPointerClick += callBack;
    }

    /// <summary>
    /// Makes callBack the long press listener of the object (UIClickListener); null removes it.
    /// </summary>
    internal void onLongPress(LongPressButton.LongPressDelegate callBack)
    {
        LongPressButton.Get(gameObject).SetLongPressListener(callBack);
    }

    public void RemoveListener(PointerEventCallback callBack)
    {
        // Removes the last added occurrence from onPointerClick only; onClick is untouched.
        onPointerClick -= callBack;
    }

    public void RemoveAllHandlers()
    {
        // m_sound stays set.
        onPointerClick = null;
        onClick = null;
        onPointerDown = null;
        onPointerUp = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The sound plays before any listener, and onPointerClick runs before onClick.
        if (!string.IsNullOrEmpty(m_sound))
        {
            AudioManager.PlayUISound(m_sound, false);
        }
        if (onPointerClick != null)
        {
            onPointerClick(gameObject, eventData);
        }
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
