/*
 * Shows a purchase dialog for a hero skin (item type "ROLE") or a weapon skin, from the
 * HeroMallData passed as the first show parameter. OnShow fills the icon, rarity badge, price,
 * property list and suit info, and decides which of the buy, get-hero and send buttons appear.
 * While a discount is inside its time window, the price shows as an original and discounted pair.
 * Button handlers open the gifting panel or the shop, or run buyItem, which asks for confirmation
 * and sends the buy request. CheckDiscountInTime decides discount validity both for the price
 * shown and for the amount charged in buyItem.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelBuySkin : BasePanel
{

	Image m_heroIcon;
	Text m_heroName;
    Text m_moneyName;
    Image m_moneyIcon;
	Text Cost;
	GameObject discount;
	Text oriCost;
	Text disCost;

	GameObject m_send;
	GameObject m_buy;
	GameObject m_gethero;
	DataGrid infoGrid;
	/// <summary>
	/// Set in OnShow and read by every button handler, so the handlers rely on OnShow having run
	/// with a parameter.
	/// </summary>
	HeroMallData data;
	Text suitProp;
	Text suitItems;
	GameObject suitGo;
	Text m_title;
	Text m_title2;


    Image m_rareType;

	public PanelBuySkin()
	{
		SetPanelPrefabPath("UI/Mall/PanelBuySkin");
		AddPreLoadRes("UI/Mall/PanelBuySkin", EResType.UI);
		
	}
	
	public override void Init()
	{
		m_heroIcon = m_tran.Find ("headbg/icon").GetComponent<Image>();
		m_heroName = m_tran.Find ("headbg/name").GetComponent<Text>();
        m_rareType = m_tran.Find("headbg/raretype").GetComponent<Image>();
        m_moneyName = m_tran.Find ("ItemCost/moneyName").GetComponent<Text>();
        m_moneyIcon = m_tran.Find ("ItemCost/moneyIcon").GetComponent<Image>();
		Cost = m_tran.Find ("ItemCost/cost").GetComponent<Text>();
		discount = m_tran.Find ("ItemCost/discount").gameObject;
		oriCost = m_tran.Find ("ItemCost/discount/oricost").GetComponent<Text>();
		disCost = m_tran.Find ("ItemCost/discount/cost").GetComponent<Text>();
		m_send = m_tran.Find ("btnGrid/content/itemSend").gameObject;
		m_buy = m_tran.Find ("btnGrid/content/itemBuy").gameObject;
		m_gethero = m_tran.Find ("btnGrid/content/itemGetHero").gameObject;
		// DataGrid renders each PropList string through ItemInfo, using the iteminfo child as the
		// row template.
		infoGrid = m_tran.Find ("infobg/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
		infoGrid.SetItemRender (m_tran.Find ("infobg/ScrollDataGrid/content/iteminfo").gameObject, typeof(PanelBuySkin.ItemInfo));
		suitProp = m_tran.Find ("infobg/suitInfo/suitprop").GetComponent<Text>();
		suitItems = m_tran.Find ("infobg/suitInfo/suitpart").GetComponent<Text>();
		suitGo = m_tran.Find ("infobg/suitInfo").gameObject;
		m_title = m_tran.Find ("bg/Text").GetComponent<Text>();
		m_title2 = m_tran.Find ("infobg/Text").GetComponent<Text>();
	}
	
	
	public override void InitEvent()
	{
		m_tran.Find ("close").gameObject.BindEvent((_go, _ped) =>
		{
			HidePanel ();
		});
		
		m_send.gameObject.BindEvent((_go, _ped) =>
		{
			// Opens the gifting panel with the same mall data, then hides this one.
			UIManager.PopPanel<PanelSendSkin>(new object[]{data}, true, null, false, LayerType.POP, true);
			HidePanel ();
		});
		m_buy.gameObject.BindEvent((_go, _ped) =>
		{
			buyItem();
		});

		m_gethero.gameObject.BindEvent((_go, _ped) =>
			{
				GoToGetHero();
			});
	}

	void buyItem()
	{
		PriceData info = new PriceData();
		info.costdata = data.malldata.CostGroup [0];
		// The discount is kept only when its currency matches the first cost entry.
		if(data.malldata.DiscountGroup.Length>0 && data.malldata.DiscountGroup[0].moneytype == data.malldata.CostGroup[0].moneytype)
		{
			info.disdata = data.malldata.DiscountGroup [0];
		}
        // Visits every cost entry that shares the first entry's currency. Each match gets its own
        // confirmation dialog and sends its one-based position as money_type_index.
        for (int i = 0; i < data.malldata.CostGroup.Length; i++)
        {
            if (info.costdata.moneytype == data.malldata.CostGroup[i].moneytype)
            {
                int paycount = 0;
                paycount = info.costdata.price;
                // A later in-window discount in the same currency overrides an earlier one, so the
                // last match sets paycount.
                for (int j = 0; j < data.malldata.DiscountGroup.Length; j++)
                {
                    if (info.costdata.moneytype == data.malldata.DiscountGroup[j].moneytype && CheckDiscountInTime(data.malldata.DiscountGroup[j]) > 0)
                    {
                        paycount = data.malldata.DiscountGroup[j].price;
                    }
                }
                // The lambdas capture this copy of i; without it every dialog would share the loop
                // variable and send its final value.
                int index = i;
                // For vouchers the balance is checked before asking; other currencies are checked
                // by CheckMoney after confirmation. The continue skips the generic dialog below.
                if(info.costdata.moneytype == EnumMoneyType.VOUNCH){
					if(DataCenter.MyInfo.vounch < paycount)
					{
						UIManager.ShowTipPanel(string.Format("Not enough Vouchers. Top up now?"),()=>{
							UIManager.PopPanel<PanelRecharge>(null,false);
						},null,false,true,"Confirm","Cancel");
					}
					else
					{
						UIManager.ShowTipPanel (string.Format ("Spend {0}{1} to buy <color=cyan>{2}</color>",
							paycount.ToString (), ItemDataManager.GetMoneyIconNameZN (info.costdata.moneytype), data.malldata.Name),
							() => {
								NetClient.Send (new tos_player_buy_mall_item (){
									cnt = 1,
									mall_id = data.malldata.ID,
                            		money_type_index = index + 1
								});
							}, null, false, true,"Confirm","Cancel");
					}
					continue;
				}
                UIManager.ShowTipPanel (string.Format ("Spend {0}{1} to buy <color=cyan>{2}</color>",
                    paycount.ToString (), ItemDataManager.GetMoneyIconNameZN (info.costdata.moneytype), data.malldata.Name),
                    () => {
                        if (Game.PlayerProxy.CheckMoney(paycount, info.costdata.moneytype, null)) {
                            NetClient.Send (new tos_player_buy_mall_item (){
                                cnt = 1,
                                mall_id = data.malldata.ID,
                                money_type_index = index + 1
                            });
                        }
                    }, null, false, true,"Confirm","Cancel");
            }
        }
	}

	void GoToGetHero()
	{
		// Opens the shop on the hero, together with the mall's current tab.
		UIManager.ShowPanel<PanelShop>(new object[]{ data.herodata ,PanelMall.nowtab});
		HidePanel ();
	}
	
	public override void OnBack()
	{
		
	}
	
	public override void OnDestroy()
	{
		
	}

	public class ItemInfo : ItemRender
	{
		Text m_info;
		Image m_icon;
		public override void Awake()
		{
			m_info = m_tran.Find ("Text").GetComponent<Text>();
			m_icon = m_tran.Find ("Image").GetComponent<Image>();
		}

		protected override void OnSetData(object data)
		{
			string tips = data as string;
			// Entries have the form "icon#text". One with fewer than two parts leaves the row's
			// previous text and sprite in place.
			string[] detail = tips.Split('#');
			if(detail.Length>=2)
			{
				m_info.text = detail[1];
				m_icon.SetSprite( ResourceManager.LoadSprite("Icon", detail[0]));
			}
		}
	}
	
	public override void OnHide()
	{
		
	}
	
	public override void OnShow()
	{
		if (HasParams(1))
		{
			// Resets to the plain price first; the discount branch below switches to the pair.
			Cost.gameObject.TrySetActive(true);
			discount.gameObject.TrySetActive(false);
			data = m_params[0] as HeroMallData;
			Sprite heroIcon = ResourceManager.LoadSprite("Icon",(ItemDataManager.GetItem(data.malldata.ItemId)).BigIcon);
			m_heroIcon.SetSprite(heroIcon);
			if ((ItemDataManager.GetItem(data.malldata.ItemId)).Type =="ROLE") {
				m_heroName.text = " <color=cyan>" + data.malldata.Name+ "</color>";
				m_title.text = "Buy Skin";
				m_title2.text = "Skin Intro";
			} else {
				m_heroName.text = " <color=cyan>" + data.malldata.Name+ "</color>";
				m_title.text = "Buy Weapon";
				m_title2.text = "Weapon Introduction";
			}
				
			m_moneyIcon.SetSprite( ResourceManager.LoadMoneyIcon( data.malldata.CostGroup[0].moneytype));
			
			m_moneyName.text = PanelBuyHero.GetMoneyIconNameZN(data.malldata.CostGroup[0].moneytype) ;
			if(data.malldata.DiscountGroup.Length>0){
				// The discount is shown only while CheckDiscountInTime is positive, that is,
				// between its start and end times.
				if (CheckDiscountInTime(data.malldata.DiscountGroup[0]) > 0) {
					Cost.gameObject.TrySetActive(false);
					discount.gameObject.TrySetActive(true);
					oriCost.text = data.malldata.CostGroup [0].price.ToString ();
					disCost.text = data.malldata.DiscountGroup [0].price.ToString ();
				} else {
					Cost.gameObject.TrySetActive(true);
					discount.gameObject.TrySetActive(false);
					Cost.text = data.malldata.CostGroup [0].price.ToString ();
				}
			}else{
				Cost.gameObject.TrySetActive(true);
				discount.gameObject.TrySetActive(false);
				Cost.text = data.malldata.CostGroup [0].price.ToString ();
			}
			// Buying needs the hero owned with time_limit 0; otherwise the get-hero button takes
			// its place.
			if (ItemDataManager.GetItemHeroByID (data.herodata.ID) != null && ItemDataManager.GetItemHeroByID (data.herodata.ID).time_limit == 0) {
				m_buy.TrySetActive(true);
				m_gethero.TrySetActive(false);
			} else {
				m_buy.TrySetActive(false);
				m_gethero.TrySetActive(true);
			}
			if ((ItemDataManager.GetItem(data.malldata.ItemId)).Type =="ROLE") {
				ConfigItemHeroSkinLine item = ConfigManager.GetConfig<ConfigItemHeroSkin> ().GetLine (data.malldata.ItemId);
				if(item!=null){
					infoGrid.Data = item.PropList;
				}
			} else {
				ConfigItemWeaponSkinLine item = ConfigManager.GetConfig<ConfigItemWeaponSkin> ().GetLine (data.malldata.ItemId);
				if(item!=null){
					infoGrid.Data = item.PropList;
				}
			}
            // The sprite name is "rarelvl_" plus the item's RareType. When it fails to load, the
            // rarity badge is hidden.
            Sprite rareIcon = ResourceManager.LoadSprite("Common2", "rarelvl_" + (ItemDataManager.GetItem(data.malldata.ItemId)).RareType);
            if (rareIcon != null)
            {
                m_rareType.SetSprite(rareIcon);
                m_rareType.gameObject.TrySetActive(true);
            }
            else
                m_rareType.gameObject.TrySetActive(false);
			CheckSuit (data.malldata.ItemId);
			// Already owning the skin with time_limit 0 hides both buy and get-hero, overriding
			// the choice above.
			p_item item2 = ItemDataManager.GetDepotItem (data.malldata.ItemId);
			if (item2 != null && item2.time_limit == 0) {
				m_buy.TrySetActive(false);
				m_gethero.TrySetActive(false);
			}
			// Gifting is offered only from player level 10.
			m_send.TrySetActive(DataCenter.MyInfo.level >= 10);
		}
	}

	/// <summary>
	/// Shows the suit box when the item belongs to a suit, listing its attack effects and parts;
	/// otherwise the box is hidden.
	/// </summary>
	public void CheckSuit(int itemId)
	{
		ConfigSuitSkinLine line = ConfigSuitSkin.FindSuitBuyItem (itemId);
		if (line != null) {
			suitGo.TrySetActive(true);

			// Collects only entries of the form "atk#value" and joins their values with commas.
			string prop = "";
			for (int i = 0; i < line.propDesc.Length; i++)
			{
				if(!string.IsNullOrEmpty(prop))
					prop += ",";
				string[] props = line.propDesc[i].Split('#');
				if(props[0] == "atk")
				{
					prop += props[1];
				}
			}
			if(!string.IsNullOrEmpty(prop))
				suitProp.text = string.Format("Suit Effect: {0}", prop);
			else
				suitProp.text = "";
			string items = "";
			for(int i = 0; i < line.Items.Length; i++)
			{
				if(!string.IsNullOrEmpty(items))
					items += ",";
				// Parts found in the depot are shown in white and the others in silver.
				string itemDisplayName = ItemDataManager.GetItem(line.Items [i]).DispName;
				if (ItemDataManager.GetDepotItem (line.Items [i]) != null) {
					itemDisplayName = string.Format ("<color=white>{0}</color>", itemDisplayName);
				} else {
					itemDisplayName = string.Format ("<color=silver>{0}</color>", itemDisplayName);
				}
				items += itemDisplayName;
			}
			suitItems.text = string.Format("Suit Parts: {0}", items);

		} else {
			suitGo.TrySetActive(false);			
		}
	}
	
	public override void Update()
	{
		
	}


	/// <summary>
	/// Returns -1 outside the start–end window, else the days left rounded up. With 1.2 days left
	/// it gives 2; at exactly the end time it gives 0, which the callers' "&gt; 0" tests treat as
	/// no discount.
	/// </summary>
	int CheckDiscountInTime(MallDiscountData data) {
		DateTime stime = TimeUtil.GetTime ((int)data.startTime);
		DateTime etime = TimeUtil.GetTime ((int)data.endTime);
		DateTime now = TimeUtil.GetNowTime ();
		if (now < stime || now > etime) {
			return -1;
		} else {
			return (int)Math.Ceiling((etime - now).TotalDays);
		}
	}
	
	/// <summary>
	/// Returns an empty string for currencies other than the three listed.
	/// </summary>
	public static string GetMoneyIconNameZN(EnumMoneyType type)
	{
		string moneyName = "";
		switch (type)
		{
		case EnumMoneyType.COIN:
			moneyName = "Gold";
			break;
		case EnumMoneyType.DIAMOND:
			moneyName = "Diamond";
			break;
        case EnumMoneyType.VOUNCH:
            moneyName = "Voucher";
            break;
        }
		return moneyName;
	}

	/// <summary>
	/// Handles the purchase response by showing a success tip and closing the panel.
	/// </summary>
	void Toc_player_buy_mall_item (toc_player_buy_mall_item data)
	{
		TipsManager.Instance.ShowTips ("Successfully bought", default(Vector4), default(Vector2), 3, 1f);
		HidePanel ();
	}
}
