using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	/// <summary>
	/// Pointer listeners of one UI object, added on the first Get. onPointerClick hears every
	/// click, onMouseClick only clicks of the left button.
	/// </summary>
	internal class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
	{
		public delegate void PointerDelegate(GameObject target, PointerEventData eventData);

		/// <summary>
		/// These are public delegate fields, not events. Assigning with = drops every listener
		/// added before, including those from AddListener.
		/// </summary>
		public PointerDelegate onPointerClick;

		public PointerDelegate onMouseClick;

		public PointerDelegate onPointerDown;

		public PointerDelegate onPointerUp;

		public void AddListener(PointerDelegate callBack)
		{
			onPointerClick += callBack;
		}

		/// <summary>
		/// A left click runs onPointerClick first, then onMouseClick; any other button runs only
		/// onPointerClick.
		/// </summary>
		public void OnPointerClick(PointerEventData a)
		{
			if (onPointerClick != null)
			{
				onPointerClick(base.gameObject, a);
			}
			if (onMouseClick != null && a.button == PointerEventData.InputButton.Left)
			{
				onMouseClick(base.gameObject, a);
			}
		}

		public void OnPointerDown(PointerEventData a)
		{
			if (onPointerDown != null)
			{
				onPointerDown(base.gameObject, a);
			}
		}

		public void OnPointerUp(PointerEventData a)
		{
			if (onPointerUp != null)
			{
				onPointerUp(base.gameObject, a);
			}
		}

		public static EventTrigger Get(GameObject go)
		{
			// Returns the trigger already on go or adds one, so listeners from earlier calls are
			// kept.
			EventTrigger trigger = go.GetComponent<EventTrigger>();
			if (trigger == null)
			{
				trigger = go.AddComponent<EventTrigger>();
			}
			return trigger;
		}

		public static EventTrigger Get(Transform tran)
		{
			return Get(tran.gameObject);
		}
	}
}
