/*
 * Turns pointer events on its object into down, up, click and long-press callbacks, and the global
 * aliases let the same component be used under two other names. While the pointer is pressed,
 * Update counts durationT down and raises the long press with true once it reaches zero; release
 * or exit then raises it with false. A click is ignored after a long press, plays a button sound
 * resolved on the first click, and is wrapped in before and after hook calls.
 */
global using LongPressButton = 졶.UIClickListener;
global using UILongPressedHandler = 졶.UIClickListener;
using UnityEngine;
using UnityEngine.EventSystems;

namespace 졶
{
	internal class UIClickListener : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
	{
		public delegate void LongPressDelegate(GameObject target, PointerEventData eventData, bool isLongPressed);

		public delegate void PointerDelegate(GameObject target, PointerEventData eventData);

		/// <summary>
		/// Seconds left before a press becomes long; OnPointerDown resets it to 0.5.
		/// </summary>
		public float durationT = 0.5f;

		public string m_sound = "fps1/2D/btnClick";

		private bool m_soundResolved;

		public event PointerDelegate onDown;

		public event PointerDelegate onUp;

		public event PointerDelegate onClick;

		public event LongPressDelegate onLongPress;

		private bool m_isPressed;

		private bool m_isLongPressed;

		/// <summary>
		/// Kept from the down event so both long-press calls report the press that started them.
		/// </summary>
		private PointerEventData m_pressEventData;

		private void Update()
		{
			if (m_isPressed && !m_isLongPressed)
			{
				durationT -= Time.deltaTime;
				if (durationT <= 0f)
				{
					m_isLongPressed = true;
					if (onLongPress != null)
					{
						onLongPress(base.gameObject, m_pressEventData, true);
					}
				}
			}
		}

		public void OnPointerDown(PointerEventData a)
		{
			m_isPressed = true;
			m_isLongPressed = false;
			durationT = 0.5f;
			m_pressEventData = a;
			if (onDown != null)
			{
				onDown(base.gameObject, a);
			}
		}

		public void OnPointerUp(PointerEventData a)
		{
			m_isPressed = false;
			if (onUp != null)
			{
				onUp(base.gameObject, a);
			}
			if (m_isLongPressed && onLongPress != null)
			{
				onLongPress(base.gameObject, m_pressEventData, false);
			}
			m_isLongPressed = false;
		}

		/// <summary>
		/// Leaving the object ends the press without raising onUp, so a long press still gets its
		/// closing call.
		/// </summary>
		public void OnPointerExit(PointerEventData a)
		{
			m_isPressed = false;
			if (m_isLongPressed && onLongPress != null)
			{
				onLongPress(base.gameObject, m_pressEventData, false);
			}
			m_isLongPressed = false;
		}

		public void OnPointerClick(PointerEventData a)
		{
			if (onClick == null)
			{
				return;
			}
			if (base.gameObject == null)
			{
				return;
			}
			// A press held 0.5 seconds or more leaves durationT at or below zero, so the click
			// after a long press is dropped.
			if (!(durationT > 0f))
			{
				return;
			}
			// Only the first click asks the config; with no match, lowercased names containing
			// close or back pick their own sound, else the default stays, and later clicks replay
			// the cached m_sound.
			if (!m_soundResolved)
			{
				m_soundResolved = true;
				bool result;
				string music = ConfigManager.GetConfig<ConfigMusicBtnClick>().GetMusic(base.transform, out result);
				if (result)
				{
					m_sound = music;
					if (!string.IsNullOrEmpty(m_sound))
					{
						AudioManager.PlayUISound(music, false);
					}
				}
				else
				{
					string objectName = base.gameObject.name.ToLower();
					if (objectName.Contains("close"))
					{
						m_sound = "WeakChoose";
					}
					else if (objectName.Contains("back"))
					{
						m_sound = "fps1/2D/backBtnClick";
					}
					if (!string.IsNullOrEmpty(m_sound))
					{
						AudioManager.PlayUISound(m_sound, false);
					}
				}
			}
			else if (!string.IsNullOrEmpty(m_sound))
			{
				AudioManager.PlayUISound(m_sound, false);
			}
			// When this call returns true the click handlers are skipped, though the sound has
			// already played.
			if (졏.졶(HookType.UI_Click_Before, 0, base.gameObject, a))
			{
				return;
			}
			if (onClick != null)
			{
				onClick(base.gameObject, a);
			}
			try
			{
				if (졏.졶(HookType.UI_Click_After, 0, base.gameObject, a))
				{
					return;
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// The long press handlers under the name the mini tips use.
		/// </summary>
		public event LongPressDelegate onPress
		{
			add { onLongPress += value; }
			remove { onLongPress -= value; }
		}

		public void SetLongPressListener(LongPressDelegate callBack)
		{
			onLongPress = callBack;
		}

		public void SetClickListener(PointerDelegate callBack)
		{
			onClick = callBack;
		}

		public void ClearAllHandlers()
		{
			onDown = null;
			onUp = null;
			onClick = null;
			onLongPress = null;
		}

		public void ClearClickHandler()
		{
			onClick = null;
		}

		public static UIClickListener Get(GameObject go)
		{
			UIClickListener listener = go.GetComponent<UIClickListener>();
			if (listener == null)
			{
				listener = go.AddComponent<UIClickListener>();
			}
			return listener;
		}

		public static UIClickListener Get(Transform tran)
		{
			return Get(tran.gameObject);
		}
	}
}
