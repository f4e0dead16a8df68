/*
 * Forwards UI select and deselect events on its object to onSelected and onDeselected subscribers
 * with the object and event data. Get adds the component only when the object lacks one, so all
 * callers subscribe to the same instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	internal class UISelectListener : MonoBehaviour, ISelectHandler, IEventSystemHandler, IDeselectHandler
	{
		public delegate void SelectDelegate(GameObject target, BaseEventData eventData);

		public event SelectDelegate onSelected;

		public event SelectDelegate onDeselected;

		public void OnSelect(BaseEventData a)
		{
			if (onSelected != null)
			{
				onSelected(base.gameObject, a);
			}
		}

		public void OnDeselect(BaseEventData a)
		{
			if (onDeselected != null)
			{
				onDeselected(base.gameObject, a);
			}
		}

		public static UISelectListener Get(GameObject go)
		{
			UISelectListener listener = go.GetComponent<UISelectListener>();
			if (listener == null)
			{
				listener = go.AddComponent<UISelectListener>();
			}
			return listener;
		}

		public static UISelectListener Get(Transform tran)
		{
			return Get(tran.gameObject);
		}
	}
}
