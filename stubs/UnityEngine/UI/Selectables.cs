// Stand-in for Unity's UI (UnityEngine.UI selectables): only the members this project calls.
// Components keep their state and fire their events as Unity's do; nothing is drawn and no transition plays.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color disabledColor { get; set; }
	}

	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
	{
		private bool m_Interactable = true;

		public ColorBlock colors { get; set; } = new ColorBlock { normalColor = new Color32(255, 255, 255, 255), disabledColor = new Color32(200, 200, 200, 128) };

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				if (!m_Interactable && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
					EventSystem.current.SetSelectedGameObject(null);
			}
		}

		// Interactable unless switched off here or by an enclosing CanvasGroup.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
					if (g.enabled && !g.interactable) return false;
			return true;
		}

		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		private void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			Press();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		private ToggleGroup m_Group;
		private bool m_IsOn;

		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();

		/// <summary>
		/// m_Group is set before SetToggleGroup runs, so the old group keeps this toggle, and a
		/// toggle that is already on does not switch the group's others off. Unity's setter passes
		/// the new group without storing it first.
		/// </summary>
		public ToggleGroup group { get { return m_Group; } set { m_Group = value; SetToggleGroup(m_Group, true); PlayEffect(); } }
		public bool isOn { get { return m_IsOn; } set { Set(value); } }

		protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); PlayEffect(); }
		protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }

		private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			ToggleGroup oldGroup = m_Group;
			if (m_Group != null) m_Group.UnregisterToggle(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
			if (newGroup != null && newGroup != oldGroup && isOn && IsActive()) newGroup.NotifyToggleOn(this);
		}

		private void Set(bool value)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && IsActive())
			{
				if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
			}
			PlayEffect();
			onValueChanged.Invoke(m_IsOn);
		}

		// The checkmark graphic is faded in or out (at once: no tween runs).
		private void PlayEffect()
		{
			if (graphic == null) return;
			graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, 0f, true);
		}

		private void InternalToggle()
		{
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			InternalToggle();
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		private readonly List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff { get; set; }

		public void NotifyToggleOn(Toggle toggle)
		{
			if (toggle == null || !m_Toggles.Contains(toggle))
				throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", new object[] { toggle, this }));
			for (int i = 0; i < m_Toggles.Count; i++)
			{
				if (m_Toggles[i] == toggle) continue;
				m_Toggles[i].isOn = false;
			}
		}

		public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
		public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
		public bool AnyTogglesOn() { return m_Toggles.Find(x => x.isOn) != null; }

		public void SetAllTogglesOff()
		{
			bool oldAllowSwitchOff = allowSwitchOff;
			allowSwitchOff = true;
			for (int i = 0; i < m_Toggles.Count; i++) m_Toggles[i].isOn = false;
			allowSwitchOff = oldAllowSwitchOff;
		}
	}

	// Focused when selected; the edit ends (onEndEdit) when it loses the selection or is deactivated.
	// Unlike Unity, ending the edit does not need a text component. A blank prefab's field shows its text on a
	// child "Text", as the prefab would hold it.
	public class InputField : Selectable, IPointerClickHandler
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		private enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }

		private string m_Text = "";
		private ContentType m_ContentType;
		private CharacterValidation m_CharacterValidation;
		private bool m_SingleLine = true, m_Password, m_AllowInput;

		private Text m_TextComponent;
		public Text textComponent
		{
			get { if (m_TextComponent == null && gameObject.m_Blank) m_TextComponent = transform.Find("Text").GetComponent<Text>(); return m_TextComponent; }
			set { m_TextComponent = value; }
		}
		public int characterLimit { get; set; }
		public TouchScreenKeyboardType keyboardType { get; set; }
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		[Obsolete("onValueChange has been renamed to onValueChanged")]
		public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
		public bool isFocused { get { return m_AllowInput; } }

		public ContentType contentType
		{
			get { return m_ContentType; }
			set { m_ContentType = value; EnforceContentType(); }
		}

		public string text
		{
			get { return m_Text; }
			set
			{
				if (m_Text == value) return;
				if (value == null) value = "";
				value = value.Replace("\0", string.Empty);
				if (m_SingleLine) value = value.Replace("\n", "").Replace("\t", "");
				if (m_CharacterValidation != CharacterValidation.None)
				{
					m_Text = "";
					int count = characterLimit > 0 ? Math.Min(characterLimit, value.Length) : value.Length;
					for (int i = 0; i < count; i++)
					{
						char c = Validate(m_Text, m_Text.Length, value[i]);
						if (c != 0) m_Text += c;
					}
				}
				else
					m_Text = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
				onValueChanged.Invoke(m_Text);
				if (textComponent != null) textComponent.text = m_Password ? new string('*', m_Text.Length) : m_Text;
			}
		}

		private void EnforceContentType()
		{
			m_Password = m_ContentType == ContentType.Password || m_ContentType == ContentType.Pin;
			switch (m_ContentType)
			{
				case ContentType.Standard: case ContentType.Autocorrected: keyboardType = TouchScreenKeyboardType.Default; m_CharacterValidation = CharacterValidation.None; return;
				case ContentType.IntegerNumber: keyboardType = TouchScreenKeyboardType.NumberPad; m_CharacterValidation = CharacterValidation.Integer; break;
				case ContentType.DecimalNumber: keyboardType = TouchScreenKeyboardType.NumbersAndPunctuation; m_CharacterValidation = CharacterValidation.Decimal; break;
				case ContentType.Alphanumeric: keyboardType = TouchScreenKeyboardType.ASCIICapable; m_CharacterValidation = CharacterValidation.Alphanumeric; break;
				case ContentType.Name: keyboardType = TouchScreenKeyboardType.Default; m_CharacterValidation = CharacterValidation.Name; break;
				case ContentType.EmailAddress: keyboardType = TouchScreenKeyboardType.EmailAddress; m_CharacterValidation = CharacterValidation.EmailAddress; break;
				case ContentType.Password: keyboardType = TouchScreenKeyboardType.Default; m_CharacterValidation = CharacterValidation.None; break;
				case ContentType.Pin: keyboardType = TouchScreenKeyboardType.NumberPad; m_CharacterValidation = CharacterValidation.Integer; break;
				default: return;
			}
			m_SingleLine = true;
		}

		private char Validate(string text, int pos, char ch)
		{
			switch (m_CharacterValidation)
			{
				case CharacterValidation.Integer:
				case CharacterValidation.Decimal:
					if (ch >= '0' && ch <= '9') return ch;
					if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
					if (ch == '.' && m_CharacterValidation == CharacterValidation.Decimal && !text.Contains(".")) return ch;
					break;
				case CharacterValidation.Alphanumeric:
					if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
					break;
				case CharacterValidation.Name:
					char prev = pos > 0 ? text[pos - 1] : ' ';
					if (char.IsLetter(ch))
					{
						if (char.IsLower(ch) && prev == ' ') return char.ToUpper(ch);
						if (char.IsUpper(ch) && prev != ' ' && prev != '\'') return char.ToLower(ch);
						return ch;
					}
					if (ch == '\'' && prev != ' ' && prev != '\'' && !text.Contains("'")) return ch;
					if (ch == ' ' && prev != ' ' && prev != '\'') return ch;
					break;
				case CharacterValidation.EmailAddress:
					if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
					if (ch == '@' && text.IndexOf('@') == -1) return ch;
					if ("!#$%&'*+-/=?^_`{|}~".IndexOf(ch) != -1) return ch;
					if (ch == '.' && (pos > 0 ? text[pos - 1] : 'x') != '.') return ch;
					break;
			}
			return (char)0;
		}

		/// <summary>
		/// Focus takes effect at once. Unity's sets it in the next LateUpdate, so there isFocused
		/// turns true a frame later.
		/// </summary>
		public void ActivateInputField()
		{
			if (!IsActive() || !IsInteractable()) return;
			m_AllowInput = true;
		}

		public void DeactivateInputField()
		{
			if (!m_AllowInput) return;
			m_AllowInput = false;
			onEndEdit.Invoke(m_Text);
		}

		public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField(); }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		private float m_MinValue, m_MaxValue = 1f, m_Value;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } } }
		public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } } }
		public virtual float value { get { return m_Value; } set { Set(value); } }

		protected virtual void Set(float input, bool sendCallback = true)
		{
			float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_Value == newValue) return;
			m_Value = newValue;
			if (sendCallback) onValueChanged.Invoke(newValue);
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		private float m_Value;

		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
		public float value { get { return m_Value; } set { Set(value); } }

		private void Set(float input, bool sendCallback = true)
		{
			float currentValue = m_Value;
			m_Value = Mathf.Clamp01(input);
			if (currentValue == m_Value) return;
			if (sendCallback) onValueChanged.Invoke(m_Value);
		}
	}

	// Content is not laid out: the normalized positions are kept as set and reported once per frame (LateUpdate) when they change.
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		private Vector2 m_NormalizedPosition = new Vector2(0f, 1f), m_PrevPosition = new Vector2(0f, 1f);

		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public float elasticity { get; set; } = 0.1f;
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
		}
		public float horizontalNormalizedPosition { get { return m_NormalizedPosition.x; } set { SetNormalizedPosition(value, 0); } }
		public float verticalNormalizedPosition { get { return m_NormalizedPosition.y; } set { SetNormalizedPosition(value, 1); } }

		protected virtual void SetNormalizedPosition(float value, int axis)
		{
			if (axis == 0) m_NormalizedPosition.x = value; else m_NormalizedPosition.y = value;
		}

		// The scrolled content (a prefab sets it; a blank one gets it from assets/Views.txt). As with Unity's default
		// Elastic movement, content that leaves part of the view uncovered eases back (a shorter one to its pivot's place).
		public RectTransform content { get; set; }
		private Vector2 m_Velocity;

		protected virtual void LateUpdate()
		{
			if (content != null) EaseBack();
			if (m_NormalizedPosition == m_PrevPosition) return;
			m_PrevPosition = m_NormalizedPosition;
			onValueChanged.Invoke(m_NormalizedPosition);
		}

		void EaseBack()
		{
			RectTransform view = (RectTransform)transform;
			Rect v = view.rect, c = content.rect;
			Vector3 at = view.InverseTransformPoint(content.position);
			Vector2 pos = content.anchoredPosition;
			for (int axis = 0; axis < 2; axis++)
			{
				if (axis == 0 ? !horizontal : !vertical) continue;
				float size = c.size[axis], centre = at[axis] + c.center[axis];
				if (size < v.size[axis]) { centre -= (v.size[axis] - size) * (content.pivot[axis] - 0.5f); size = v.size[axis]; }
				float min = centre - size / 2, max = centre + size / 2;
				// vertically the top edge is matched first, horizontally the left one
				float offset = axis == 1 && max < v.max[axis] ? v.max[axis] - max : min > v.min[axis] ? v.min[axis] - min : max < v.max[axis] ? v.max[axis] - max : 0;
				float vel = offset == 0 ? 0 : m_Velocity[axis];
				if (offset != 0) pos[axis] = Mathf.SmoothDamp(pos[axis], pos[axis] + offset, ref vel, elasticity, Mathf.Infinity, Time.unscaledDeltaTime);
				m_Velocity[axis] = Mathf.Abs(vel) < 1 ? 0 : vel;
			}
			if (pos != content.anchoredPosition) content.anchoredPosition = pos;
		}
	}

	// A click opens the list (not drawn) as the child "Dropdown List", a Toggle "Item N: text" for each option; a
	// tap on an item picks it and closes the list. A blank prefab's dropdown shows its caption on a child "Label",
	// as the prefab would hold it. Clearing the options keeps the value, so a list rebuilt (ClearOptions, then
	// AddOptions) shows the same pick again.
	public class Dropdown : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public string text { get; set; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] private List<OptionData> m_Options = new List<OptionData>();
		private int m_Value;

		private Text m_CaptionText;
		public Text captionText
		{
			get { if (m_CaptionText == null && gameObject.m_Blank) m_CaptionText = transform.Find("Label").GetComponent<Text>(); return m_CaptionText; }
			set { m_CaptionText = value; }
		}
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }

		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value || options.Count == 0) return;
				m_Value = Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(m_Value);
			}
		}

		private void RefreshShownValue()
		{
			OptionData data = options.Count > 0 ? options[Mathf.Clamp(m_Value, 0, options.Count - 1)] : new OptionData();
			if (captionText != null) captionText.text = data.text ?? "";
		}

		private GameObject m_List;

		public void OnPointerClick(PointerEventData eventData) { Show(); }

		public void Show()
		{
			if (!IsActive() || !IsInteractable() || m_List != null) return;
			m_List = new GameObject("Dropdown List");
			m_List.transform.SetParent(transform, false);
			for (int i = 0; i < options.Count; i++)
			{
				int index = i;
				Toggle item = new GameObject("Item " + i + ": " + options[i].text).AddComponent<Toggle>();
				item.transform.SetParent(m_List.transform, false);
				item.isOn = i == m_Value;
				item.onValueChanged.AddListener(on => { value = index; Hide(); });
			}
		}

		/// <summary>
		/// Destroy is called at once. Unity's fades the list out and destroys it after a short
		/// delay.
		/// </summary>
		public void Hide() { if (m_List != null) Destroy(m_List); m_List = null; }

		public void AddOptions(List<OptionData> options) { this.options.AddRange(options); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); RefreshShownValue(); }
	}
}
