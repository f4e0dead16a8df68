/*
 * Shows one item slot in the UI: a background image, an optional icon image, an optional row of
 * stars and an optional count label. SetItemId, SetItem, SetUid and SetPitem store the item's
 * config, count, player item and chip color, and each then calls UpdateView, which redraws every
 * part from that stored state. The icon, stars and count label are created on first use when none
 * were supplied. Awake runs Init, which binds the background to this object's Image. InitChip can
 * switch the slot to SpecialPanelChip mode, where an empty slot shows a placeholder chip instead
 * of going blank.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Item : UIBehaviour
{
	/// <summary>
	/// Lets the argument-free Init call from Awake skip rebinding when Init or InitChip has already
	/// set up the slot.
	/// </summary>
	bool bInited = false;
	/// <summary>
	/// Set only by SetPitem; the other setters clear it, so a player's chip color is used only for
	/// slots filled through SetPitem or SetUid.
	/// </summary>
	p_item v_pitem;
	ConfigItemLine v_config;
	int v_count = 0;
	
	private Image v_imgChipBg;
	private Text v_txtCount;

	private ItemType v_itemType = ItemType.Normal;
	/// <summary>
	/// Icon sprite captured in InitChip and restored on the icon whenever a SpecialPanelChip slot
	/// is emptied.
	/// </summary>
	private Sprite v_spChipIcon;
	private Image v_imgChipIcon;
	private GameObject[] v_arrstar;
	/// <summary>
	/// Chip color passed to SetItem; 0 means none was given.
	/// </summary>
	private int v_iColorInex;

	public p_item Pitem
	{
		get { return v_pitem; }
	}

	public ConfigItemLine ItemConfig
	{
		get { return v_config; }
	}

	public int Count
	{
		get { return v_count; }
	}

	public bool HasContent
	{
		get { return v_config != null; }
	}

	/// <returns>the specified type hold on the item instance for convenient</returns>
	public T GetItem<T>() where T : ConfigItemLine
	{
		return v_config as T;
	}

	protected override void Awake()
	{
		Init();
	}

	/// <summary>
	/// Returns early only when called with no images after setup already ran. Otherwise it rebinds
	/// the background to this object's Image, takes the given icon, and replaces the star list with
	/// the children of stars, or clears it.
	/// </summary>
	public void Init(Image chipIcon = null, Transform stars = null, ItemType itemType = ItemType.Normal)
	{
		if (chipIcon == null && stars == null && bInited)
			return;

		bInited = true;

		v_imgChipBg = GetComponent<Image>();
		v_imgChipIcon = chipIcon;


		if (stars != null)
		{
			// One star per child, in child order, so the number of stars equals stars.childCount.
			v_arrstar = new GameObject[stars.childCount];
			for (var i = 0; i < v_arrstar.Length; i++)
			{
				v_arrstar[i] = stars.GetChild(i).gameObject;
			}
		}
		else
		{
			v_arrstar = null;
		}

		// Drops any earlier label reference; UpdateView creates a new one when the count next
		// exceeds 1.
		v_txtCount = null;
		v_itemType = itemType;
	}

	/// <summary>
	/// Reads chipIcon.sprite here, so chipIcon must not be null.
	/// </summary>
	public void InitChip(Image chipBg , Image chipIcon)
	{
		bInited = true;

		v_imgChipBg = chipBg;
		v_imgChipIcon = chipIcon;
		v_spChipIcon = v_imgChipIcon.sprite;
		v_itemType = ItemType.SpecialPanelChip;
	}

	public void SetItemId(int itemId, int count = 1 , int chipColor = 0)
	{
		// An unknown id gives a null config, and SetItem then empties the slot.
		v_config = ItemDataManager.GetItem(itemId);
		SetItem(v_config, count , chipColor);
	}

	public void SetItem(ItemInfo info)
	{
		v_config = ItemDataManager.GetItem(info.ID);
		SetItem(v_config, info.cnt, 0);
	}

	public void SetItem(ConfigItemLine item, int count = 1 , int chipColor = 0)
	{
		if (item == null)
		{
			ClearItem();
			return;
		}
		v_iColorInex = chipColor;
		// Clears the player item so an earlier SetPitem cannot set this item's chip color.
		v_pitem = null;
		v_config = item;
		v_count = count;
		UpdateView();
	}

	public void SetUid(int uid, int count = 0)
	{
		var pitem = ItemDataManager.GetDepotItemByUid(uid);
		SetPitem(pitem, count);
	}
	
	//使用玩家的item,因为需要记录chip卡片是哪种颜色的
	public void SetPitem(p_item pitem, int count = 0)
	{
		if (pitem == null)
		{
			ClearItem();
			return;
		}

		v_pitem = pitem;
		// A count of 0 means using the stack size of the player item, so SetUid(uid) shows
		// pitem.item_cnt.
		if (count == 0)
			v_count = pitem.item_cnt;
		else
			v_count = count;
		v_config = ItemDataManager.GetItem(v_pitem.item_id);
		UpdateView();
	}

	public void ClearItem()
	{
		v_iColorInex = 0;
		v_pitem = null;
		v_config = null;
		v_count = 0;
		UpdateView();
	}

	private void UpdateView()
	{
		var config = v_config;

		// Empty slot: hides every part, except that SpecialPanelChip shows the placeholder
		// background and the cached icon.
		if (config == null)
		{
			// 处理chip特殊显示
			if (v_itemType == ItemType.SpecialPanelChip)
			{
				v_imgChipBg.enabled = true;
				v_imgChipBg.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "chipBg1"), "");
			}
			else
			{
				v_imgChipBg.enabled = false;
			}

			if (v_txtCount != null)
			{
				v_txtCount.enabled = false;
			}
        		
			if (v_imgChipIcon != null)
			{
				if (v_itemType == ItemType.SpecialPanelChip)
				{
					v_imgChipIcon.enabled = true;
					v_imgChipIcon.SetSprite(v_spChipIcon, "");
					v_imgChipIcon.SetNativeSize();
				}
				else
				{
					v_imgChipIcon.enabled = false;
				}
			}
			for (var i = 0; v_arrstar != null && i < v_arrstar.Length; i++)
			{
				ExtendFuncHelper.TrySetActive(v_arrstar[i], false);
			}
			return;
		}

		var isChip = config is ConfigItemChipLine;
		var chip = config as ConfigItemChipLine;

		v_imgChipBg.enabled = true;
		// For chips, the characters at index 4 and 5 of SubType are parsed as a slot index. The
		// background is rotated by (idx - 1) * -60 degrees, so idx 3 gives -120.
		if (isChip)
		{
			var idx = int.Parse(config.SubType.Substring(4, 2));
			// Color comes first from the player's first chip, then from the config if it lists
			// exactly one color, then from the chipColor argument if it is nonzero. It falls back
			// to 1 and is appended to the "chipBg" sprite key.
			var color = 1;

			if (v_pitem != null)
			{
				color = v_pitem.chip[0].color;
			}
			else
			{
				if ( chip.Color.Length == 1 )
				{
					color = chip.Color[0].id;
				}
				else if( v_iColorInex != 0)
				{
					color = v_iColorInex;
				}
			}
			v_imgChipBg.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "chipBg" + color), "");
			v_imgChipBg.SetNativeSize();
			v_imgChipBg.rectTransform.localRotation = Quaternion.Euler(0, 0, (idx - 1) * -60);
			// Only Normal slots are shrunk to half size; other modes keep the scale they already
			// have.
			if (v_itemType == ItemType.Normal)
				v_imgChipBg.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1);
		}
		else
		{
			v_imgChipBg.SetSprite(ResourceManager.LoadIcon(config.Icon), "");
			v_imgChipBg.SetNativeSize();
			// Resets rotation and scale left over from a chip shown earlier in this slot.
			v_imgChipBg.rectTransform.localRotation = Quaternion.Euler(Vector3.zero);
			if (v_itemType == ItemType.Normal)
				v_imgChipBg.rectTransform.localScale = Vector3.one;
		}

		if (isChip)
		{
			if (v_imgChipIcon == null)
				v_imgChipIcon = createChipIcon();

			var idx = int.Parse(config.SubType.Substring(4, 2));
			v_imgChipIcon.enabled = true;
			v_imgChipIcon.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "chipType" + chip.ChipType), "");
			v_imgChipIcon.SetNativeSize();
			// The icon is rotated the opposite way. When the icon is a child of the background's
			// object, as createChipIcon makes it, the two rotations cancel, so idx 3 gives -120 +
			// 120 = 0.
			v_imgChipIcon.rectTransform.localRotation = Quaternion.Euler(0, 0, (idx - 1) * 60);
		}
		else
		{
			if (v_imgChipIcon != null)
			{
				v_imgChipIcon.enabled = false;
			}
		}

		if (isChip)
		{
			// SpecialPanelChip slots never show stars.
			if (v_itemType != ItemType.SpecialPanelChip)
			{
				if (v_arrstar == null)
					v_arrstar = createStars();

				for (var i = 0; i < v_arrstar.Length; i++)
				{
					// Activates the first Star entries; with Star 4 and six stars, entries 0 to 3
					// show and 4 and 5 hide.
					ExtendFuncHelper.TrySetActive(v_arrstar[i], i < (v_config as ConfigItemChipLine).Star);
				}
			}
		}
		else
		{
			for (var i = 0; v_arrstar != null && i < v_arrstar.Length; i++)
			{
				ExtendFuncHelper.TrySetActive(v_arrstar[i], false);
			}
		}

		// The label appears only for counts above 1, so a count of 5 reads "x5" and a count of 1
		// shows nothing.
		if (v_count > 1)
		{
			if (v_txtCount == null)
				v_txtCount = createTxtCount();
			v_txtCount.enabled = true;
			v_txtCount.text = 'x' + v_count.ToString();
		}
		else
		{
			if (v_txtCount != null)
			{
				v_txtCount.enabled = false;
			}
		}
	}

	private Text createTxtCount()
	{
		// Right-aligned 108 by 20 child placed 24 units below the slot center, with overflow
		// allowed so long counts are not clipped.
		var rt = new GameObject("txtCount").AddComponent<RectTransform>();
		var txt = rt.gameObject.AddComponent<Text>();
		txt.fontSize = 18;
		txt.alignment = TextAnchor.UpperRight;
		txt.horizontalOverflow = HorizontalWrapMode.Overflow;
		txt.verticalOverflow = VerticalWrapMode.Overflow;
		txt.font = ResourceManager.LoadFont("Normal");
		rt.SetParent(transform, false);
		rt.anchoredPosition = new Vector2(0, -24);
		rt.sizeDelta = new Vector2(108, 20);
		return txt;
	}

	private Image createChipIcon()
	{
		// Child added after the background's own Image, so it draws over it, placed 8 units above
		// the center.
		var rt = new GameObject("imgChipIcon").AddComponent<RectTransform>();
		rt.SetParent(transform, false);
		rt.anchoredPosition = new Vector2(0, 8);
		return rt.gameObject.AddComponent<Image>();
	}

	/// <summary>
	/// it should be initialized when item is a chip
	/// </summary>
	private GameObject[] createStars()
	{
		var rt = new GameObject("stars").AddComponent<RectTransform>();
		// The stars are parented to the slot's parent, just after the slot in sibling order, so
		// they don't inherit this transform's chip rotation or scale. They are positioned at the
		// slot's anchored position plus (20, -25).
		rt.SetParent(transform.parent, false);
		rt.SetSiblingIndex(transform.GetSiblingIndex() + 1);
		rt.anchoredPosition = new Vector2(20, -25) + GetComponent<RectTransform>().anchoredPosition;
		rt.sizeDelta = new Vector2(120, 30);
		rt.localScale = new Vector3(0.6f, 0.6f, 1);
		var grid = rt.gameObject.AddComponent<GridLayoutGroup>();
		grid.cellSize = new Vector2(29, 27);
		grid.spacing = new Vector2(-8, 0);
		grid.childAlignment = TextAnchor.MiddleRight;
		grid.constraint = GridLayoutGroup.Constraint.FixedRowCount;
		grid.constraintCount = 1;

		// Always six stars, so a Star value above 6 still shows only six.
		var stars = new GameObject[6];
		for (var i = 0; i < 6; i++)
		{
			var img = new GameObject("Image").AddComponent<Image>();
			img.rectTransform.SetParent(rt, false);
			img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star2"), "");
			stars[i] = img.gameObject;
		}
		return stars;
	}
}
