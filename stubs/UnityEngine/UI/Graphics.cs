// Stand-in for Unity's UI (UnityEngine.UI graphics and the text engine): only the members this project calls.
// Nothing is drawn; graphics keep their state. Text is measured with a fixed metric (no font files):
// a wide (CJK) character advances fontSize, any other character half of it, and a line is fontSize * lineSpacing high.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	public sealed class Font : Object { }

	public struct UICharInfo { public Vector2 cursorPos; }
	public struct UILineInfo { public int startCharIdx; public int height; }

	public struct TextGenerationSettings
	{
		public int fontSize;
		public float lineSpacing;
		public bool richText;
		public TextAnchor textAnchor;
		public VerticalWrapMode verticalOverflow;
		public HorizontalWrapMode horizontalOverflow;
		public Vector2 generationExtents;
		public Vector2 pivot;
	}

	public sealed class TextGenerator
	{
		static readonly Regex s_Tag = new Regex(@"\G</?(b|i|size|color|material|quad)(=[^>]*)?>");
		readonly List<UICharInfo> m_Chars = new List<UICharInfo>();
		readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
		float m_Width, m_Height;


		public IList<UICharInfo> characters { get { return m_Chars; } }
		public IList<UILineInfo> lines { get { return m_Lines; } }

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			settings.horizontalOverflow = HorizontalWrapMode.Overflow;
			settings.generationExtents = Vector2.zero;
			Populate(str, settings);
			return m_Width;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			settings.verticalOverflow = VerticalWrapMode.Overflow;
			settings.generationExtents.y = 0;
			Populate(str, settings);
			return m_Height;
		}

		public bool Populate(string str, TextGenerationSettings settings)
		{
			str = str ?? "";
			m_Chars.Clear(); m_Lines.Clear();
			float size = settings.fontSize, lineHeight = size * settings.lineSpacing;
			bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && settings.generationExtents.x > 0;
			var advances = new float[str.Length];
			var lineStarts = new List<int> { 0 };
			var lineWidths = new List<float>();
			float x = 0; int lastSpace = -1;
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				if (c == '\n') { lineWidths.Add(x); lineStarts.Add(i + 1); x = 0; lastSpace = -1; continue; }
				Match m = settings.richText ? s_Tag.Match(str, i) : Match.Empty;
				if (m.Success) { i += m.Length - 1; continue; }
				float adv = (c >= 0x2E80 ? 1f : 0.5f) * size;
				if (wrap && x + adv > settings.generationExtents.x && i > lineStarts[lineStarts.Count - 1])
				{
					int start = lastSpace >= 0 && c != ' ' ? lastSpace + 1 : i;
					float before = 0;
					for (int j = lineStarts[lineStarts.Count - 1]; j < start; j++) before += advances[j];
					lineWidths.Add(before); lineStarts.Add(start);
					x -= before; lastSpace = -1;
				}
				advances[i] = adv; x += adv;
				if (c == ' ') lastSpace = i;
			}
			lineWidths.Add(x);
			m_Width = 0;
			foreach (float w in lineWidths) m_Width = Mathf.Max(m_Width, w);
			m_Height = lineStarts.Count * lineHeight;
			// Place the lines in the rect (pivot at the origin) by the anchor.
			Vector2 ext = settings.generationExtents;
			int anchor = (int)settings.textAnchor;
			float top = (1f - settings.pivot.y) * ext.y - (ext.y - m_Height) * (anchor / 3) * 0.5f;
			for (int l = 0; l < lineStarts.Count; l++)
			{
				float y = top - l * lineHeight;
				m_Lines.Add(new UILineInfo { startCharIdx = lineStarts[l], height = Mathf.RoundToInt(size) });
				float cx = -settings.pivot.x * ext.x + (ext.x - lineWidths[l]) * (anchor % 3) * 0.5f;
				int end = l + 1 < lineStarts.Count ? lineStarts[l + 1] : str.Length + 1;
				for (int i = lineStarts[l]; i < end; i++)
				{
					m_Chars.Add(new UICharInfo { cursorPos = new Vector2(cx, y) });
					if (i < str.Length) cx += advances[i];
				}
			}
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(CanvasRenderer)), RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		private static Material s_DefaultUI;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private Material m_Material;
		[SerializeField] private bool m_RaycastTarget = true;
		private RectTransform m_RectTransform;
		private CanvasRenderer m_CanvasRenderer;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		// Unity's default UI material (shader "UI/Default") stands in when none is set.
		public virtual Material material
		{
			get { return m_Material != null ? m_Material : (s_DefaultUI ?? (s_DefaultUI = new Material(Shader.Find("UI/Default")))); }
			set { m_Material = value; }
		}
		public virtual Material materialForRendering { get { return material; } }
		static Texture2D s_WhiteTexture;
		// Unity falls back to its white texture when a graphic has none.
		public virtual Texture mainTexture { get { return s_WhiteTexture ?? (s_WhiteTexture = new Texture2D(4, 4) { name = "UnityWhite" }); } }
		public RectTransform rectTransform { get { return m_RectTransform ?? (m_RectTransform = GetComponent<RectTransform>()); } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public CanvasRenderer canvasRenderer { get { return m_CanvasRenderer ?? (m_CanvasRenderer = GetComponent<CanvasRenderer>()); } }

		public virtual void SetNativeSize() { }
		// No tween runs: the alpha is reached at once.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] private string m_Text = "";
		private TextGenerator m_TextCacheForLayout;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1f;
		public TextAnchor alignment { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }

		public TextGenerator cachedTextGeneratorForLayout { get { return m_TextCacheForLayout ?? (m_TextCacheForLayout = new TextGenerator()); } }
		// Canvases are not scaled (nothing is rendered), so one text pixel is one unit.
		public float pixelsPerUnit { get { return 1f; } }

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			return new TextGenerationSettings
			{
				generationExtents = extents, fontSize = fontSize, lineSpacing = lineSpacing, richText = true,
				textAnchor = alignment, verticalOverflow = verticalOverflow, horizontalOverflow = horizontalOverflow,
				pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f)
			};
		}

		public virtual float preferredWidth
		{
			get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
		}
		public virtual float preferredHeight
		{
			get
			{
				float width = rectTransform != null ? rectTransform.rect.width : 0f;
				return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(width, 0f))) / pixelsPerUnit;
			}
		}
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public FillMethod fillMethod { get; set; }
		public int fillOrigin { get; set; }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public override Texture mainTexture { get { return sprite != null && sprite.texture != null ? sprite.texture : base.mainTexture; } }

		/// <summary>
		/// Sizes the rect to the sprite's pixel rect as it is. Unity's divides by the sprite's
		/// pixels per unit over the canvas reference pixels per unit.
		/// </summary>
		public override void SetNativeSize()
		{
			if (sprite == null || rectTransform == null) return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public override Texture mainTexture { get { return texture != null ? texture : base.mainTexture; } }

		/// <summary>
		/// Uses the whole texture size. Unity's scales the width and height by uvRect, which this
		/// stub does not have.
		/// </summary>
		public override void SetNativeSize()
		{
			if (texture == null || rectTransform == null) return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour { }

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Outline : Shadow { }

	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour { }
}
