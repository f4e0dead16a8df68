using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A press held for PRESS_TIME seconds is a long press: the long press listener hears true then,
/// and false on release. A shorter press is a click.
/// </summary>
public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    public delegate void LongPressCallback(GameObject target, PointerEventData eventData, bool isPress);

    private const float PRESS_TIME = 0.5f;

    private LongPressCallback m_onLongPress;
    private UGUIClickHandler.PointerEventCallback m_onClick;
    private bool m_isPressed;
    private bool m_isLongPressed;
    private float m_pressTime;
    private PointerEventData m_pressEventData;

    public static LongPressButton Get(GameObject go)
    {
        LongPressButton button = go.GetComponent<LongPressButton>();
        if (button == null)
        {
            button = go.AddComponent<LongPressButton>();
        }
        return button;
    }

    public void SetLongPressListener(LongPressCallback callBack)
    {
        m_onLongPress = callBack;
    }

    public void SetClickListener(UGUIClickHandler.PointerEventCallback callBack)
    {
        m_onClick = callBack;
    }

    void Update()
    {
        if (m_isPressed && !m_isLongPressed && Time.time - m_pressTime >= PRESS_TIME)
        {
            m_isLongPressed = true;
            if (m_onLongPress != null)
            {
                m_onLongPress(gameObject, m_pressEventData, true);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_isPressed = true;
        m_isLongPressed = false;
        m_pressTime = Time.time;
        m_pressEventData = eventData;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Release();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Release();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The release of a long press is not a click.
        if (m_isLongPressed || m_onClick == null)
        {
            return;
        }
        m_onClick(gameObject, eventData);
    }

    private void Release()
    {
        bool wasLong = m_isLongPressed;
        m_isPressed = false;
        if (wasLong && m_onLongPress != null)
        {
            m_onLongPress(gameObject, m_pressEventData, false);
        }
    }
}
