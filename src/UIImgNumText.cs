/*
 * Draws a non-negative integer as a row of digit images under its own RectTransform, using ten
 * sprites named prefix plus 0 to 9 from one atlas. setStyle loads those sprites and flags a
 * pending redraw; assigning value redraws when the number changes or that flag is set. The redraw
 * reuses or creates one child Image per digit, hides leftovers and places the digits by align and
 * gap.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIImgNumText
{
	private Sprite[] num_sprits;
	public string atlas_name;
	public string sprite_prefix;
	public RectTransform transform;
	public GameObject gameObject;

	private bool is_need_update = false;
	private bool _is_countdown = false;

	public int gap;
	public int align;
	public int fixed_bit;

	/// <summary>
	/// With no name or atlas, setStyle does nothing, and later redraws return early until a style
	/// is set.
	/// </summary>
	public UIImgNumText(Transform parent,
	                    string name = null, string atlas=null, int align = 0, int gap = 0,
	                    Vector2 pos = default(Vector2), int fixed_bit = 0)
    {
		gameObject = new GameObject("UIImgNumText");
		transform = gameObject.AddComponent<RectTransform>();
		transform.sizeDelta = new Vector2(30, 30);
		if (parent != null)
		{
			transform.SetParent(parent, false);
			transform.localScale = Vector3.one;
		}
		setStyle(name, atlas, align, gap, pos, fixed_bit);
	}

	/// <summary>
	/// Starting at -1 lets the first assignment, even 0, trigger a redraw.
	/// </summary>
	private int _value = -1;
	private List<Image> chipList = new List<Image>();
	public int value
	{
		get { return _value; }
		set
		{
			// Negative numbers are ignored and the previous value stays shown.
			if (value < 0)
			{ return; }
			if (_value != value || is_need_update)
			{
				_value = value;
				Update();
			}
		}
	}

	public bool isCountDown
	{
		get { return _is_countdown; }
		set { _is_countdown = value; }
	}

	public void Show(bool isShow = true)
	{
		gameObject.TrySetActive(isShow);
	}

	public void setStyle(string name = null, string atlas = null, int align = 0, int gap = 0,
	                     Vector2 pos = default(Vector2), int fixed_bit = 0)
	{

		if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(atlas))
		{
			return;
		}

		transform.anchoredPosition = pos;

		string last_prefix = sprite_prefix;
		string last_atlas_name = atlas_name;

		sprite_prefix = string.IsNullOrEmpty(name) ? sprite_prefix : name;
		atlas_name = string.IsNullOrEmpty(atlas) ? atlas_name : atlas;
		this.align = align;
		this.gap = gap;
		this.fixed_bit = fixed_bit;
		// Sprites are reloaded only when the prefix or atlas changes, or on the first call.
		if (sprite_prefix != last_prefix ||
		   atlas_name != last_atlas_name || num_sprits == null)
		{
			num_sprits = new Sprite[10] {
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "0"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "1"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "2"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "3"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "4"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "5"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "6"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "7"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "8"),
				ResourceManager.LoadSprite(atlas_name, sprite_prefix + "9")
			};
		}
		// This does not redraw by itself; it makes the next value assignment redraw even if the
		// number is the same.
		is_need_update = true;

	}

	private void Update()
	{ 
		is_need_update = false;
		if (string.IsNullOrEmpty(atlas_name) || string.IsNullOrEmpty(sprite_prefix))
		{
			return;
		}

		string value_str = value.ToString();

		int chip_count = chipList.Count;
		// fixed_bit sets a minimum digit count; extra positions before the digits get the zero
		// sprite, so 7 with fixed_bit 3 draws "007", not "700".
		int maxIdx = Mathf.Max(value_str.Length, fixed_bit); 
		for (int i = 0; i < maxIdx; i++)
		{ 
			// Child images persist by index, so shorter numbers reuse the first ones and the rest
			// are hidden below.
			Image chip = i >= chip_count ? null : chipList[i];
			if (chip == null)
			{
				GameObject go = new GameObject("bit_" + i);
				chip = go.AddComponent<Image>();
				chip.rectTransform.SetParent(transform, false);
				chip.rectTransform.localScale = Vector3.one;
				chipList.Add(chip);
			}
			chip.gameObject.TrySetActive(true);
			int pad = maxIdx - value_str.Length;
			int num = i < pad ? 0 : int.Parse(value_str[i - pad].ToString());
			chip.SetSprite(num_sprits[num], "");
			chip.SetNativeSize();
		}

		chip_count = chipList.Count;
		for (int i = maxIdx; i < chip_count; i++)
		{
			chipList[i].gameObject.TrySetActive(false);
		}

		// Spacing uses the first digit's native width plus gap for every digit.
		float w = chipList[0].rectTransform.sizeDelta.x + gap;
		Vector2 pos = Vector2.zero;
		// An align of 0 centres the row on the origin, 2 ends it at the origin, and any other
		// value starts it there: three digits with w of 22 and align 0 sit at -22, 0 and 22.
		if (align == 0)
		{
			pos.x = -w * (maxIdx - 1) / 2;
		}
		else if (align == 2)
		{
			pos.x = -w * (maxIdx - 1);
		}

		for (int i = 0; i < maxIdx; i++)
		{
			chipList[i].rectTransform.anchoredPosition = pos;
			pos.x += w;
		}

	}

}
