using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	/// <summary>
	/// Pointer-down listener on one UI object: Get adds it once, 졶(handler) and 졟(handler) add
	/// and remove handlers.
	/// </summary>
	internal class 젱 : MonoBehaviour, IPointerDownHandler
	{
		private event 젒.ep m_onDown;

		public static 젱 Get(GameObject go)
		{
			젱 listener = go.GetComponent<젱>();
			if (listener == null)
			{
				listener = go.AddComponent<젱>();
			}
			return listener;
		}

		public static 젱 Get(Transform tran)
		{
			return Get(tran.gameObject);
		}

		public void 졶(젒.ep handler)
		{
			m_onDown += handler;
		}

		public void 졟(젒.ep handler)
		{
			m_onDown -= handler;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (m_onDown != null)
			{
				m_onDown(gameObject, eventData);
			}
		}
	}
}
