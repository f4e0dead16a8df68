/*
 * Turns markup in a UGUI Text into inline images and clickable links. Create rewrites the text so
 * that each "#digits" token with a loadable sprite becomes a run of hidden underscores as wide as
 * the sprite, and each <a=key>label</a> becomes "[label]". It then re-runs the layout generator
 * several times. Runs that would wrap are moved onto the next line, blank lines are added above
 * lines that hold images, and character positions are read to place one Image object per run and
 * transparent hit areas over each link. Sprite ids and link keys are collected in text order, and
 * the k-th placeholder or bracket match is paired with the k-th entry.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MotionText : MonoBehaviour
{
	/// <summary>
	/// One underscore is measured in Create and repeated to reserve horizontal room for an image.
	/// </summary>
	private const string PLACE_HOLDER = "_";
	private const string CV_MOTIONS_HIDE_START = "<color='#00000000'>";
	private const string CV_MOTIONS_HIDE_END = "</color>";
	private const string CV_LINK_TAG = "\\[.*?\\]";
	/// <summary>
	/// Matches only the underscores of a hidden run. The lookbehind and lookahead require the start
	/// and end tags and allow newlines in between, so Index and Length cover just the reserved
	/// characters.
	/// </summary>
	private const string CV_MOTIONS_HIDE_CONTENT = "(?<="+CV_MOTIONS_HIDE_START+"\n*)"+PLACE_HOLDER+"+"+"(?=\n*"+CV_MOTIONS_HIDE_END+")";


	/// <summary>
	/// Image objects made by CreateMotion and destroyed at the start of the next Create.
	/// </summary>
	private readonly List<GameObject> _curMotions = new List<GameObject>();
	/// <summary>
	/// One entry per link in text order, even when the key is empty. The list holds the hit-area
	/// objects built for that link, one per text line it spans.
	/// </summary>
	private readonly List<KeyValue<string, List<GameObject>>> _curLinks = new List<KeyValue<string, List<GameObject>>>();

	/// <summary>
	/// Static, so shared by every instance; GetSprite overwrites tmpSprite on each card lookup and
	/// returns it.
	/// </summary>
	private static Sprite tmpSpritePlaceHolder;
	private static Sprite tmpSprite;
    private static ConfigMiscLine _chatMotionInfo;
    
    private Text cv_text;
	/// <summary>
	/// Width of one underscore as reported by the layout generator, not yet divided by
	/// pixelsPerUnit.
	/// </summary>
	private float cv_placeHolderWidth;
	/// <summary>
	/// A positive value caps the drawn image size in CreateMotion and the room reserved for it by
	/// GetOccupyByWidth and GetTagString.
	/// </summary>
	private int cv_maxImageSize;
	/// <summary>
	/// Sprite ids in the order their placeholder runs appear; the k-th run is paired with the k-th
	/// id.
	/// </summary>
	private readonly List<string> cached_spriteNames = new List<string>();
	private System.Action<string> cached_linkHandler;
    private string _userName = null;
    
	public int MaxImageSize
	{
		get { return this.cv_maxImageSize; }
		set { this.cv_maxImageSize = value; }
	}

	public void Create(System.Action<string> link_callback = null, string userName = null)
	{
        this._userName = userName;
		// Destroys the link and image objects left by an earlier call before the text is
		// rewritten.
		this.RemoveDynamicObject();
		this.RemoveAllMotions();
		this.cached_spriteNames.Clear();
		// Assigned after RemoveDynamicObject because that method nulls the handler; the reverse
		// order would drop the callback and skip building link areas.
		this.cached_linkHandler = link_callback;
		this.cv_text = this.GetComponent<Text>();
		var generator = this.cv_text.cachedTextGeneratorForLayout;
		// Layout uses the rect's current sizeDelta, so every line and character position below
		// depends on the rect size at this moment.
		var settings = this.cv_text.GetGenerationSettings(this.cv_text.rectTransform.sizeDelta);
		var placeHolderWidth = generator.GetPreferredWidth(PLACE_HOLDER, settings);  //这里通过生成一个_来算占位符的宽度
		this.cv_placeHolderWidth = placeHolderWidth;

		// The '#' must be followed by digits and not preceded by an apostrophe, which keeps the
		// quoted color code inside a hide tag from being read as a sprite id.
		var filterText = this.cv_text.text; //原文本

		//处理role图片标签
		filterText = Regex.Replace(filterText, @"(?<!')#(\d+)", this.ConvertEquipName);
		//处理link
		filterText = Regex.Replace(filterText, "<a=?(.*?)>(.*?)</a>", this.ProcessLink);
		this.cv_text.text = filterText;
		generator.Populate(this.cv_text.text, settings);    //重算模版
		var match_hold = Regex.Match(this.cv_text.text, CV_MOTIONS_HIDE_CONTENT);   //匹配所有占位符

		// Match positions come from the string as it was before any insertion, so offset, the
		// count of newlines inserted so far, shifts each later index.
		int offset = 0;
		IList<UILineInfo> lines;
		while (match_hold.Success)  //遍历所有占位符
		{
			var index = match_hold.Index + offset;
			lines = this.cv_text.cachedTextGeneratorForLayout.lines;    //分行情况
			for (int i = 0; i < lines.Count; ++i)
			{
				var startIndex = lines[i].startCharIdx; //i行对应的首个字符在字符串中的序数
				// A line starting inside the run means the run would wrap, so a newline goes
				// before the start tag and the whole run moves down. Example: a run at 40 of
				// length 5 with a line starting at 43 gets a newline at 40 minus the tag length.
				if (startIndex > index && startIndex <= index + match_hold.Value.Length)    //index所在行
				{
					this.cv_text.text = this.cv_text.text.Insert(index - CV_MOTIONS_HIDE_START.Length, "\n");
					++offset;
					generator.Populate(this.cv_text.text, settings);    //再次生成
				}
			}
			match_hold = match_hold.NextMatch();
		}

		// Maps a line index to the tallest sprite height on that line.
		var lineTags = new Dictionary<int, float>();
		int k = 0;
		match_hold = Regex.Match(this.cv_text.text, CV_MOTIONS_HIDE_CONTENT);   //重新匹配所有占位符
		lines = this.cv_text.cachedTextGeneratorForLayout.lines;
		while (match_hold.Success)
		{
			var lineIndex = this.GetIndexByLine(lines, match_hold.Index);  //本次占位符所在链表中的序数
			if (!lineTags.ContainsKey(lineIndex))
				lineTags[lineIndex] = 0f;

			var spr = this.GetSprite(this.cached_spriteNames[k]);   //本次占位符对应的图片
			if (spr != null)
			{
				if (spr.rect.height > lineTags[lineIndex])
					lineTags[lineIndex] = spr.rect.height;
			}
			++k;
			match_hold = match_hold.NextMatch();
		}
		// Lines go last to first because newlines inserted at one line's start shift the indices
		// of later lines but not earlier ones.
		for (int i = lines.Count - 1; i >= 0; --i)
		{
			if (lineTags.ContainsKey(i))
			{
				var startIndex = lines[i].startCharIdx; //i行对应的首个字符在字符串中的序数
				// One fewer newline is inserted when the line already starts a paragraph. In a
				// wrapped line the first newline only replaces the wrap, so both cases gain the
				// same number of blank lines.
				int addEnter = (startIndex == 0 || this.cv_text.text[startIndex - 1] == '\n') ? -1 : 0;
				this.cv_text.text = this.cv_text.text.Insert(startIndex, this.GetTagString(lineTags[i], addEnter));    //给i行前面插入图片
			}
		}
		generator.Populate(this.cv_text.text, settings);

		// Each image is centered between the first underscore's left edge and the last
		// underscore's right edge, which is its cursor plus one underscore width. Start 10, last
		// 40 and width 10 give 30; y is one font size below the run's cursor.
		match_hold = Regex.Match(this.cv_text.text, CV_MOTIONS_HIDE_CONTENT);
		k = 0;
		while (match_hold.Success)  //再次匹配占位符
		{
            // 图片起始位置
			var motionPos = generator.characters[match_hold.Index].cursorPos / this.cv_text.pixelsPerUnit;
            // 图片结束位置
			var motionEndPos = generator.characters[match_hold.Index + match_hold.Value.Length - 1].cursorPos / this.cv_text.pixelsPerUnit;
            // 本次占位符对应的角色id对应的图片创建出来，并放置到起始位置
            this.CreateMotion(this.cached_spriteNames[k], new Vector2(0.5f * (motionPos.x + motionEndPos.x + placeHolderWidth), motionPos.y - this.cv_text.fontSize));

			match_hold = match_hold.NextMatch();
			++k;
		}

		if (this.cached_linkHandler != null)
		{
			// Bracketed spans are paired with _curLinks by order, and the loop stops when either
			// runs out.
			match_hold = Regex.Match(this.cv_text.text, CV_LINK_TAG);
			lines = generator.lines;
			int index_link = 0;
			float width_text = this.cv_text.rectTransform.sizeDelta.x;
			// Distance from the rect's left edge to its pivot, used to turn a cursor x into room
			// to the left edge.
			float offsetX = width_text * this.cv_text.rectTransform.pivot.x;
			while (match_hold.Success && index_link < this._curLinks.Count)
			{
				var link = this._curLinks[index_link];
				if (!string.IsNullOrEmpty(link.key))
				{
					var lineStart = this.GetIndexByLine(lines, match_hold.Index);
					var lineEnd = this.GetIndexByLine(lines, match_hold.Index + match_hold.Value.Length - 1);
					var linkPos = generator.characters[match_hold.Index].cursorPos / this.cv_text.pixelsPerUnit;
					var linkPosEnd = generator.characters[match_hold.Index + match_hold.Value.Length - 1].cursorPos / this.cv_text.pixelsPerUnit;

					for (int i = lineStart; i <= lineEnd; ++i)
					{
						// OnLinkClicked parses the number after "link_" back into the _curLinks
						// index.
						var linkGo = new GameObject("link_" + index_link).AddComponent<Image>();
						link.value.Add(linkGo.gameObject);

						linkGo.color = new Color(0, 0, 0, 0);
						linkGo.rectTransform.SetParent(this.transform, false);
						linkGo.rectTransform.anchorMin = new Vector2(0.5f, 1);
						linkGo.rectTransform.anchorMax = new Vector2(0.5f, 1);
						linkGo.rectTransform.pivot = new Vector2(0, 1);
						// The full width is trimmed on the first line by the part left of the link
						// and on the last line by the part right of its last character. With width
						// 400, pivot 0.5 and a link from x -50 to 30, this gives 400-150-170=80.
						var tmpWidth = width_text;
						if (i == lineStart)
							tmpWidth -= (offsetX + linkPos.x);
						if (i == lineEnd)
							tmpWidth -= width_text - (offsetX + linkPosEnd.x);
						// Clamped to at least 38 wide and at least one font size high.
						linkGo.rectTransform.sizeDelta = new Vector2(Mathf.Max(tmpWidth, 38), Mathf.Max(lines[i].height, this.cv_text.fontSize));
						linkGo.rectTransform.localPosition = linkPos;
						UGUIClickHandler.Get(linkGo.gameObject).AddClick(this.OnLinkClicked);
						// Following lines start at the rect's left edge, one line height lower.
						linkPos = new Vector2(-offsetX, linkPos.y - lines[i].height);
					}
				}
				match_hold = match_hold.NextMatch();
				++index_link;
			}
		}
	}

	/// <summary>
	/// Reads the digits after the last underscore of the object name as the link index and passes
	/// that link's key to the handler. Out-of-range indices and empty keys are ignored.
	/// </summary>
	private void OnLinkClicked(GameObject go, PointerEventData data)
	{
		Logger.Log("点击文本超链接：{0}", go.name);
		if (this.cached_linkHandler != null)
		{
			var index = int.Parse(go.name.Substring(go.name.LastIndexOf("_") + 1));
			if (index < this._curLinks.Count && !string.IsNullOrEmpty(this._curLinks[index].key))
			{
				this.cached_linkHandler(this._curLinks[index].key);
			}
		}
	}

	/// <summary>
	/// Destroys every link hit area and forgets both the links and the handler.
	/// </summary>
	private void RemoveDynamicObject()
	{
		foreach (var item in this._curLinks)
		{
			foreach(var o in item.value)
			{
				Object.Destroy(o.gameObject);
			}
			item.value.Clear();
		}
		this._curLinks.Clear();
		this.cached_linkHandler = null;
	}

	/// <summary>
	/// Group 1 is the text after '=' (empty for a bare &lt;a&gt;) and group 2 is the label. An
	/// entry is recorded even for an empty key so bracket order stays aligned, but such entries get
	/// no hit area.
	/// </summary>
	private string ProcessLink(Match match)
	{
		var linkKey = match.Groups[1].Value;
		this._curLinks.Add(new KeyValue<string, List<GameObject>>(linkKey, new List<GameObject>()));
		return "[" + match.Groups[2].Value + "]";
	}

	/// <summary>
	/// Records the id and returns a hidden run sized to the sprite. When no sprite loads, the token
	/// stays as written and no id is recorded.
	/// </summary>
	private string ConvertEquipName(Match match)
	{
		var index = match.Groups[1].Value;
		var spr = this.GetSprite(index);
		if (spr != null)
		{
			this.cached_spriteNames.Add(index);
			return this.GetOccupyByWidth(spr.rect.width);
		}
		return match.Groups[0].Value;
	}

	/// <summary>
	/// The card name joins id/10 and id%10, so 23 gives motion_hero_card23, 5 gives
	/// motion_hero_card05 and 123 gives motion_hero_card123. An index that is not numeric parses as
	/// 0.
	/// </summary>
	private Sprite GetSprite(string index)
	{
		if (tmpSpritePlaceHolder == null)
		{
			tmpSpritePlaceHolder = ResourceManager.LoadSprite("Common", "motion");
		}
        if(_chatMotionInfo==null)
        {
            _chatMotionInfo = ConfigManager.GetConfig<ConfigMisc>().GetLine("chat_motion");
        }
        var id = 0;
        int.TryParse(index, out id);
        // Id 98 returns voice_0 directly and leaves tmpSprite untouched.
        if (id==98) 
        {
            return ResourceManager.LoadSprite("Common", "voice_0");
        }
        else
        {
            {
                //此处适用于图片均能一一对应：如果图片不对应只能改code

                int first = id / 10;
                int second = id % 10;
                tmpSprite = ResourceManager.LoadSprite("Common", "motion_hero_card" + first.ToString() + second.ToString());
            }
        }
        return tmpSprite;
    }

	/// <summary>
	/// The bottom-center pivot sets the image's base on the given point, which is then lowered by 2
	/// more units.
	/// </summary>
	private void CreateMotion(string name, Vector2 position)	//在pos位置产生一个名为name的图片
	{
		var go = new GameObject("motion" + name);
		var rectTran = go.AddComponent<RectTransform>();
		rectTran.SetParent(this.transform, false);
		rectTran.pivot = new Vector2(0.5f, 0);
		rectTran.localPosition = position - 2 * Vector2.up;
		var img = go.AddComponent<Image>();
		img.SetSprite(this.GetSprite(name));
		if (this.cv_maxImageSize > 0)   //表情静态图不应该走到这里
		{
			//使用原始尺寸 但是限制宽高应小于MaxImageSize
			var height = img.sprite.rect.height;
			var width = img.sprite.rect.width;
			// The larger side is scaled down to the cap and the other side keeps the ratio, so
			// 200x100 with a cap of 64 becomes 64x32. Images within the cap keep their native
			// size.
			if (height > width)		//高缩小
			{
                if (height > this.cv_maxImageSize)  //高度大于限制
                {
				    img.rectTransform.sizeDelta = new Vector2(width * cv_maxImageSize / height, cv_maxImageSize);  
                }
				else
				{
					img.SetNativeSize();
				}
			}
			else
			{
				if (width > this.cv_maxImageSize)
				{
					img.rectTransform.sizeDelta = new Vector2(cv_maxImageSize, height * cv_maxImageSize / width);
				}
				else
				{
					img.SetNativeSize();
				}
			}
		}
		else
		{
			img.SetNativeSize();  //视频show出的人物头像是按照图片原始尺寸定义的，但出现在表情包中需要缩小
		}
		this._curMotions.Add(go);
	}

	/// <summary>
	/// The underscore count is the sprite width over one underscore's width in units, rounded up:
	/// width 50 and underscore 12 at pixelsPerUnit 1 give 5. A count of zero returns an empty
	/// string, so no run appears.
	/// </summary>
	public string GetOccupyByWidth(float spriteWidth)
	{
		if (this.cv_maxImageSize != 0)
			spriteWidth = Mathf.Min(spriteWidth, this.cv_maxImageSize);
		var number = Mathf.CeilToInt(spriteWidth / (this.cv_placeHolderWidth / this.cv_text.pixelsPerUnit));     //在spriteWidth长度内塞入number个_
		if (number > 0)
		{
			var content = CV_MOTIONS_HIDE_START;
			for (int i = 0; i < number; ++i)
				content += PLACE_HOLDER;
			content += CV_MOTIONS_HIDE_END;
			return content;
		}
		return "";
	}

	/// <summary>
	/// Newlines number the height over the font size, rounded, plus offsit. Height 72 at size 24
	/// gives 3, or 2 for a line that starts a paragraph; a rounded count of zero returns empty.
	/// </summary>
	private string GetTagString(float spriteHeight, int offsit)	//增加空行 让图片容得下
	{
		if (this.cv_maxImageSize != 0)
			spriteHeight = Mathf.Min(spriteHeight, this.cv_maxImageSize);
		var number = Mathf.RoundToInt(spriteHeight / this.cv_text.fontSize);
		if (number > 0)
		{
			var text = "";
			for (int i = 0; i < number + offsit; ++i)
				text += "\n";
			return text;
		}
		return "";
	}

	/// <summary>
	/// Returns the line whose start is at or before strIndex and whose next line starts after it.
	/// Positions from the last line's start onward map to the last line, and an empty list gives 0.
	/// </summary>
	private int GetIndexByLine(IList<UILineInfo> lines, int strIndex)	//找到当前位置对应文本中的行数	一段文本分多行
	{
		if (lines.Count == 0)
			return 0;
		for (int i = 0; i < lines.Count - 1; ++i)
		{
			if (strIndex >= lines[i].startCharIdx && strIndex < lines[i + 1].startCharIdx)
				return i;
		}
		return lines.Count - 1;
	}

	private void RemoveAllMotions()
	{
		for (int i = 0; i < this._curMotions.Count; ++i)
			Object.Destroy(this._curMotions[i]);
	}
}
