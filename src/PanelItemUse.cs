/*
 * Use dialog for one bag item, passed as the first panel parameter. OnShow fills name, owned count
 * and icon from the item config, and experience cards resolve their icon through another table
 * named in UseParam. The count buttons adjust the chosen amount through NumChange, and OK passes
 * the item and count to ItemDataManager.UseItem before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameCore;

public class PanelItemUse : BasePanel
{
	Text name_txt;
	Text ownNum_txt;
	Text selectNum_txt;
	Image icon_img;

	/// <summary>
	/// Number of items chosen to use; reset to 1 on every OnShow.
	/// </summary>
	int currentNum;
	p_item m_item;
	ConfigItemLine cfg;

	public PanelItemUse()
	{
		SetPanelPrefabPath("UI/Bag/PanelItemUse");

		AddPreLoadRes("Atlas/Icon", EResType.Atlas);
		AddPreLoadRes("UI/Bag/PanelItemUse", EResType.UI);
	}

	public override void Init()
	{
		name_txt = m_tran.Find("name_txt").GetComponent<Text>();
		ownNum_txt = m_tran.Find("ownNum_txt").GetComponent<Text>();
		selectNum_txt = m_tran.Find("selectNum_txt").GetComponent<Text>();
		icon_img = m_tran.Find("icon_img").GetComponent<Image>();
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
			HidePanel();
		};

		UGUIClickHandler.Get(m_tran.Find("okBtn").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
			// The item and the clamped count are handed to ItemDataManager, and the panel closes
			// right away.
			ItemDataManager.UseItem (m_item, currentNum);
			HidePanel();
		};

		UGUIClickHandler.Get(m_tran.Find("reduceBtn").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
			NumChange(-1);
		};

		UGUIClickHandler.Get(m_tran.Find("addBtn").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
			NumChange(1);
		};

		UGUIClickHandler.Get(m_tran.Find("maxBtn").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
			// Adds the full owned count so the clamp in NumChange lands exactly on item_cnt.
			NumChange(m_item.item_cnt);
		};
	}

	/// <summary>
	/// Same clamp as the sell dialog: the result stays within 1..item_cnt, or 0 when item_cnt is 0;
	/// only the count label is updated.
	/// </summary>
	void NumChange(int add)
	{
		currentNum += add;

		if (currentNum > m_item.item_cnt)
		{
			currentNum = m_item.item_cnt;
		}

		if (currentNum < 1)
		{
			currentNum = System.Math.Min(1, m_item.item_cnt);
		}

		selectNum_txt.text = currentNum + "/" + m_item.item_cnt;
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
	}

	public override void OnHide()
	{
	}

	public override void OnShow()
	{
		currentNum = 1;

		// The first panel parameter must be the p_item to use.
		m_item = m_params [0] as p_item;

		cfg = ItemDataManager.GetItem (m_item.item_id);

		name_txt.text = cfg.DispName;

		ownNum_txt.text = "1/" + m_item.item_cnt;
		selectNum_txt.text = "1/" + m_item.item_cnt;
		// For experience cards UseParam is split on ';': the first field picks the table (1 hero,
		// 2 hero skin, 3 weapon skin, 4 other item) and the second is the row id.
		if (cfg is ConfigItemOtherLine && cfg.SubType == ConfigItemLine.SUBTYPE_EXPERIENCE_CARD) 
		{
			ConfigItemOtherLine tempCfg = cfg as ConfigItemOtherLine;
			string[] ary = tempCfg.UseParam.Split (';');
			if (ary [0] == "1") {
				ConfigHeroLine hero = ConfigManager.GetConfig<ConfigHero> ().GetLine (int.Parse (ary [1]));
				if (hero != null) {
					// Hero icons load from the Role atlas; the other card kinds below use the Icon
					// atlas.
					icon_img.SetSprite (ResourceManager.LoadSprite (AtlasName.Role, hero.Icon));
				} else {
					Logger.Error (string.Format ("体验卡UseParam 配置错误:ID={0},UseParam={1}", tempCfg.ID, tempCfg.UseParam));
				}
			} else if (ary [0] == "2") {
				ConfigItemHeroSkinLine skin = ConfigManager.GetConfig<ConfigItemHeroSkin> ().GetLine (int.Parse (ary [1]));
				if (skin != null) {
					icon_img.SetSprite (ResourceManager.LoadSprite (AtlasName.Icon, skin.Icon));
				} else {
					Logger.Error (string.Format ("体验卡UseParam 配置错误:ID={0},UseParam={1}", tempCfg.ID, tempCfg.UseParam));
				}
			} else if (ary [0] == "3") {
				ConfigItemWeaponSkinLine skin = ConfigManager.GetConfig<ConfigItemWeaponSkin> ().GetLine (int.Parse (ary [1]));
				if (skin != null) {
					icon_img.SetSprite (ResourceManager.LoadSprite (AtlasName.Icon, skin.Icon));
				} else {
					Logger.Error (string.Format ("体验卡UseParam 配置错误:ID={0},UseParam={1}", tempCfg.ID, tempCfg.UseParam));
				}
			} else if (ary [0] == "4") {
				// Any first field other than 1 to 4 leaves the icon image unchanged from whatever
				// it last showed.
				ConfigItemOtherLine skin = ConfigManager.GetConfig<ConfigItemOther> ().GetLine (int.Parse (ary [1]));
				if (skin != null) {
					icon_img.SetSprite (ResourceManager.LoadSprite (AtlasName.Icon, skin.Icon));
				} else {
					Logger.Error (string.Format ("体验卡UseParam 配置错误:ID={0},UseParam={1}", tempCfg.ID, tempCfg.UseParam));
				}
			}
		} else {
			// Ordinary items use the icon named directly in their config.
			icon_img.SetSprite (ResourceManager.LoadSprite (AtlasName.Icon, cfg.Icon));
		}
		
	}

	public override void Update()
	{
	}
}
