using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Long press on one UI object: onPress fires with true once the press has lasted pressTime,
/// and with false when that long press ends.
/// </summary>
public class UILongPressedHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public delegate void LongPressDelegate(GameObject go, PointerEventData eventData, bool longPressed);

    public event LongPressDelegate onPress;

    public float pressTime = 0.5f;

    private PointerEventData m_pressData;
    private float m_pressStart;
    private bool m_longPressed;

    public static UILongPressedHandler Get(GameObject go)
    {
        UILongPressedHandler handler = go.GetComponent<UILongPressedHandler>();
        if (handler == null)
        {
            handler = go.AddComponent<UILongPressedHandler>();
        }
        return handler;
    }

    private void Update()
    {
        if (m_pressData != null && !m_longPressed && Time.time - m_pressStart >= pressTime)
        {
            m_longPressed = true;
            if (onPress != null)
            {
                onPress(gameObject, m_pressData, true);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressData = eventData;
        m_pressStart = Time.time;
        m_longPressed = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Release(eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Release(eventData);
    }

    private void Release(PointerEventData eventData)
    {
        if (m_longPressed && onPress != null)
        {
            onPress(gameObject, eventData, false);
        }
        m_pressData = null;
        m_longPressed = false;
    }
}
