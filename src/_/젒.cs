using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	/// <summary>
	/// Click listener on one UI object: Get adds it once, 졶(handler) and 졟(handler) add and remove
	/// click handlers, 졶() tells whether none is left and 졟() takes the listener off.
	/// </summary>
	public class 젒 : MonoBehaviour, IPointerClickHandler
	{
		public delegate void ep(GameObject target, PointerEventData eventData);

		private event ep m_onClick;

		public static 젒 Get(GameObject go)
		{
			젒 listener = go.GetComponent<젒>();
			if (listener == null)
			{
				listener = go.AddComponent<젒>();
			}
			return listener;
		}

		public static 젒 Get(Component component)
		{
			return Get(component.gameObject);
		}

		public void 졶(ep handler)
		{
			m_onClick += handler;
		}

		public void 졟(ep handler)
		{
			m_onClick -= handler;
		}

		public bool 졶()
		{
			return m_onClick == null;
		}

		public void 졟()
		{
			m_onClick = null;
			Destroy(this);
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
