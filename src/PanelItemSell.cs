/*
 * Sell dialog for one bag item, passed as the first panel parameter. OnShow reads the item's
 * config to fill name, icon and unit price. The minus, plus and max buttons adjust the chosen
 * count through NumChange, which clamps it and recomputes the payout, and OK sends a sell request
 * for that count before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameCore;

public class PanelItemSell : BasePanel
{
	Text name_txt;
	Text ownNum_txt;
	Text selectNum_txt;
	Image icon_img;
	Text price_txt;
	Text getMoney_txt;

	/// <summary>
	/// Number of items chosen to sell; reset to 1 on every OnShow.
	/// </summary>
	int currentNum;
	p_item m_item;
	ConfigItemLine cfg;

	public PanelItemSell()
	{
		SetPanelPrefabPath("UI/Bag/PanelItemSell");

		AddPreLoadRes("Atlas/Icon", EResType.Atlas);
		AddPreLoadRes("UI/Bag/PanelItemSell", EResType.UI);
	}

	public override void Init()
	{
		name_txt = m_tran.Find("name_txt").GetComponent<Text>();
		ownNum_txt = m_tran.Find("ownNum_txt").GetComponent<Text>();
		selectNum_txt = m_tran.Find("selectNum_txt").GetComponent<Text>();
		icon_img = m_tran.Find("icon_img").GetComponent<Image>();
		price_txt = m_tran.Find("price_txt").GetComponent<Text>();
		getMoney_txt = m_tran.Find("getMoney_txt").GetComponent<Text>();
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
			HidePanel();
		};

		UGUIClickHandler.Get(m_tran.Find("okBtn").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
			// Sends the item's uid and the chosen count, then closes without waiting for a reply.
			NetClient.Send(new tos_player_sell_item() {
				uid=m_item.uid,
				number=currentNum
			});
			HidePanel();
		};

		UGUIClickHandler.Get(m_tran.Find("cancleBtn").gameObject).onPointerClick += delegate (GameObject arg1, PointerEventData arg2)
		{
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
			// Adds the full owned count, which NumChange then clamps back down to item_cnt.
			NumChange(m_item.item_cnt);
		};
	}

	/// <summary>
	/// Keeps currentNum between 1 and item_cnt; with item_cnt 5, current 4 plus 5 gives 9, clamped
	/// to 5. If item_cnt is 0, Min(1, 0) leaves 0.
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

		// Payout is count times the second SellGet entry; for example 3 items at "20" show 60.
		getMoney_txt.text = (currentNum * int.Parse (cfg.SellGet [1])).ToString ();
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

		// The first panel parameter must be the p_item being sold.
		m_item = m_params [0] as p_item;

		cfg = ItemDataManager.GetItem (m_item.item_id);

		name_txt.text = cfg.DispName;

		ownNum_txt.text = "1/" + m_item.item_cnt;
		selectNum_txt.text = "1/" + m_item.item_cnt;

		// For experience cards the icon comes from the hero table; the second ';'-separated field
		// of UseParam is the hero id.
		if (cfg is ConfigItemOtherLine && cfg.SubType == ConfigItemLine.SUBTYPE_EXPERIENCE_CARD) 
		{
			ConfigItemOtherLine tempCfg = cfg as ConfigItemOtherLine;
			string[] ary = tempCfg.UseParam.Split (';');
			ConfigHeroLine hero = ConfigManager.GetConfig<ConfigHero> ().GetLine (int.Parse (ary [1]));
			if (hero != null) {
				icon_img.SetSprite (ResourceManager.LoadSprite (AtlasName.Role, hero.Icon));
			} else {
				Logger.Error (string.Format ("体验卡UseParam 配置错误:ID={0},UseParam={1}", tempCfg.ID, tempCfg.UseParam));
			}
		} else {
			icon_img.SetSprite (ResourceManager.LoadSprite (AtlasName.Icon, cfg.Icon));
		}
		// Price and initial payout match because the selected count starts at 1.
		price_txt.text = cfg.SellGet[1];
		getMoney_txt.text = cfg.SellGet [1];
	}

	public override void Update()
	{
	}
}
