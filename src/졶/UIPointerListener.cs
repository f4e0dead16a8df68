/*
 * Forwards pointer down and up events on its object to onDown and onUp subscribers, passing the
 * object and event data. Get reuses an existing component on the object, adding one only when none
 * is present, so repeated calls share one set of events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	internal class UIPointerListener : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler
	{
		public delegate void PointerDelegate(GameObject target, PointerEventData eventData);

		public event PointerDelegate onDown;

		public event PointerDelegate onUp;

		public void OnPointerDown(PointerEventData a)
		{
			if (onDown != null)
			{
				onDown(base.gameObject, a);
			}
		}

		public void OnPointerUp(PointerEventData a)
		{
			if (onUp != null)
			{
				onUp(base.gameObject, a);
			}
		}

		public static UIPointerListener Get(GameObject go)
		{
			UIPointerListener listener = go.GetComponent<UIPointerListener>();
			if (listener == null)
			{
				listener = go.AddComponent<UIPointerListener>();
			}
			return listener;
		}

		public static UIPointerListener Get(Transform tran)
		{
			return Get(tran.gameObject);
		}
	}
}
