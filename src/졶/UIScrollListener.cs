/*
 * Forwards scroll events on its object to onScroll subscribers; Get returns the existing component
 * or adds one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	internal class UIScrollListener : MonoBehaviour, IScrollHandler, IEventSystemHandler
	{
		public delegate void ScrollDelegate(GameObject target, PointerEventData eventData);

		public event ScrollDelegate onScroll;

		public void OnScroll(PointerEventData a)
		{
			if (onScroll != null)
			{
				onScroll(base.gameObject, a);
			}
		}

		/// <summary>
		/// Clears subscribers before removing the component at once, so a later Get on the object
		/// adds a fresh, empty one.
		/// </summary>
		public void ClearAndDestroy()
		{
			onScroll = null;
			Object.DestroyImmediate(this);
		}

		public static UIScrollListener Get(GameObject go)
		{
			UIScrollListener listener = go.GetComponent<UIScrollListener>();
			if (listener == null)
			{
				listener = go.AddComponent<UIScrollListener>();
			}
			return listener;
		}

		public static UIScrollListener Get(Transform tran)
		{
			return Get(tran.gameObject);
		}
	}
}
