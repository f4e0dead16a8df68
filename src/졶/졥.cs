using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	/// <summary>
	/// Drag listener on one UI object: Get adds it once, 정(handler) adds a handler called on each
	/// drag event.
	/// </summary>
	internal class 졥 : MonoBehaviour, IDragHandler
	{
		private event 젒.ep m_onDrag;

		public static 졥 Get(GameObject go)
		{
			졥 listener = go.GetComponent<졥>();
			if (listener == null)
			{
				listener = go.AddComponent<졥>();
			}
			return listener;
		}

		public void 정(젒.ep handler)
		{
			m_onDrag += handler;
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (m_onDrag != null)
			{
				m_onDrag(gameObject, eventData);
			}
		}
	}
}
