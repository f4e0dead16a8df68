using UnityEngine;
using UnityEngine.EventSystems;

namespace game
{
    /// <summary>
    /// Click listener of one UI object (added on first Get).
    /// </summary>
    public class EventSystemListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void PointerEventHandle(GameObject target, PointerEventData eventData);

        private PointerEventHandle m_onClick;

        public static EventSystemListener Get(GameObject go)
        {
            EventSystemListener listener = go.GetComponent<EventSystemListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventSystemListener>();
            }
            return listener;
        }

        public static EventSystemListener Get(Component component)
        {
            return Get(component.gameObject);
        }

        /// <summary>
        /// Adds handle to the click listeners (after those set before).
        /// </summary>
        public void SetPointerClickHandle(PointerEventHandle handle)
        {
            m_onClick += handle;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (m_onClick != null)
            {
                m_onClick(gameObject, eventData);
            }
        }
    }
}
