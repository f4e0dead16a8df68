// Stand-in for Unity's UI (immediate-mode GUI, GUILayout, GUIStyle, GUISkin, GUIUtility, TextEditor): only the members this project calls.
// Nothing is drawn and no text is edited: controls return the value they were given; a window draws its controls by
// calling its window function; a button returns true, and a toggle its other value, once when the host presses the
// label it draws (EngineHost.ClickGui).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; }
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
	}

	public class GUIContent
	{
		public string text { get; set; } = "";
	}

	public sealed class GUISkin : ScriptableObject
	{
		private readonly System.Collections.Generic.Dictionary<string, GUIStyle> m_Styles = new System.Collections.Generic.Dictionary<string, GUIStyle>(System.StringComparer.OrdinalIgnoreCase);
		public GUIStyle button { get { return GetStyle("button"); } set { m_Styles["button"] = value; } }
		/// <summary>
		/// An unknown name here adds a new empty style. Unity's warns and returns its error style.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!m_Styles.TryGetValue(styleName, out s)) m_Styles[styleName] = s = new GUIStyle();
			return s;
		}
	}

	public class GUIUtility
	{
		/// <summary>
		/// Held in memory only. Unity's reads and writes the system clipboard.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
	}

	public class TextEditor
	{
		private bool m_Selected;
		public GUIContent content = new GUIContent();
		public void OnFocus() { m_Selected = true; }
		/// <summary>
		/// Copies the whole content once focused. Unity's copies only the selected text.
		/// </summary>
		public void Copy() { if (m_Selected) GUIUtility.systemCopyBuffer = content.text; }
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool changed { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		// The label the host presses during the next OnGUI pass; the first button drawn with it takes the press.
		internal static string s_Press;
		internal static bool Pressed(string text) { if (s_Press == null || text == null || s_Press != text.Trim()) return false; s_Press = null; return true; }
		public static GUISkin skin { get; } = ScriptableObject.CreateInstance<GUISkin>();

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static void DragWindow(Rect position) { }
	}

	public class GUILayout
	{
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { func(id); return screenRect; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Pressed(text) ? !value : value; }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed(text) ? !value : value; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
	}
}
