/*
 * Shows a mall gift bag: its description, a grid of reward items, and a quantity picker whose
 * upper bound comes from the player's balance and any purchase limit. OnShow reads the mall line
 * passed as the first parameter, fills the grid, flags rewards already owned permanently, and asks
 * the server for the real price. The reply handler stores that per-unit price in priceCal and
 * reprices. The plus, minus and max buttons change num and call UpdatePrice, which sets price and
 * the buy label to num times priceCal. Buying shows a confirm tip and, on confirm, hides the panel
 * and sends the purchase with the chosen count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyGiftBag : BasePanel {
    /// <summary>
    /// The logged-in player (Game.PlayerProxy's role data).
    /// </summary>
    private RoleData player { get { return Game.PlayerProxy.roleData; } }

    public PanelBuyGiftBag() {
        SetPanelPrefabPath("UI/Mall/PanelMallGift");
        AddPreLoadRes("UI/Mall/PanelMallGift", EResType.UI);
    }

    private Text m_desc;
    private DataGrid m_rewardGrid;
    private Text m_buyNum;
    /// <summary>
    /// Chosen quantity; the minus button keeps it at 1 or more and the plus button at max or less.
    /// </summary>
    private int num;
    private int limit;
    private int amount;
    /// <summary>
    /// Highest quantity allowed, set by updateLimit from the wallet balance and the remaining
    /// purchase allowance.
    /// </summary>
    private int max;
    private ConfigMallLine data;
    private ConfigItemGiftbagLine itemother;
    private ConfigRewardLine itemdata;
	private string coinName;
	private Text Limit;
	private Text LimitNum;
	private Image Icon;
	private Text BuyTxt;
	/// <summary>
	/// Total for the current quantity; it is shown in the confirm message and compared with the
	/// voucher balance in buy.
	/// </summary>
	private int price;
	/// <summary>
	/// Per-unit price from the server's real-money reply. It is zero until that reply sets it, and
	/// every displayed total is num times this value.
	/// </summary>
	private int priceCal;
	private Text tips;
    public override void Init() {
        m_desc = m_tran.Find("desc").GetComponent<Text>();
        m_buyNum = m_tran.Find("num/Text").GetComponent<Text>();
        // The reward grid gets a DataGrid added at runtime and uses the ItemGift child as the
        // template, rendered by ItemReward.
        m_rewardGrid = m_tran.Find("itemGrid/content").gameObject.AddComponent<DataGrid>();
        m_rewardGrid.SetItemRender(m_tran.Find("itemGrid/content/ItemGift").gameObject, typeof(ItemReward));
		Limit = m_tran.Find ("Limit").GetComponent<Text>();
		LimitNum = m_tran.Find ("Limit/Amount").GetComponent<Text>();
		Icon = m_tran.Find ("buybtn/icon").GetComponent<Image>();
		BuyTxt = m_tran.Find ("buybtn/Text").GetComponent<Text>();
		tips = m_tran.Find ("Text").GetComponent<Text>();
    }

    public override void InitEvent() {
        m_tran.Find("close").gameObject.Get().AddPointerClick(delegate {
            HidePanel();
        });
		m_tran.Find("plus").gameObject.Get().AddPointerClick(delegate {
			plusNum();
		});
		m_tran.Find("minus").gameObject.Get().AddPointerClick(delegate {
			minusNum();
		});
		m_tran.Find("buybtn").gameObject.Get().AddPointerClick(delegate {
			buy();
		});
		m_tran.Find("max").gameObject.Get().AddPointerClick(delegate {
			MaxNum();
		});
    }
	/* 获取真实货币购买礼包需要的钱数 */
	void Toc_player_gift_bag_get_real_money(toc_player_gift_bag_get_real_money datas){
		priceCal = datas.need_money_number;
		tips.text += "change pack price to"+ priceCal.ToString() + ItemDataManager.GetMoneyIconNameZN (data.CostGroup[0].moneytype);
		UpdatePrice ();
	}

    public override void OnBack() {
        
    }

    public override void OnDestroy() {
        
    }

    public override void OnHide() {
        
    }

    public override void OnShow() {
        if (HasParams(1)) {
			data = m_params[0] as ConfigMallLine;
			itemother = ItemDataManager.GetItem(data.ItemId) as ConfigItemGiftbagLine;
			itemdata = ConfigManager.GetConfig<ConfigReward> ().GetLine (itemother.RewardId);
            m_desc.text = itemother.Desc;
            m_rewardGrid.Data = itemdata.ItemList;
			num = 1;
			// CheckHas resets the tips text before the price request goes out, so the text
			// appended by the reply lands after it.
			CheckHas (itemdata.ItemList);
			//获取真实金额
			NetClient.Send(new tos_player_gift_bag_get_real_money(){mall_id = data.ID ,money_type_index = 1});
		}
		// Computes max and the limit label before the first price refresh.
		updateLimit ();
		UpdatePrice ();
    }

	void CheckHas(ItemInfo[] items){
		// Starts the tips text with a fixed prefix and hides it. A reward appends its name and
		// shows the tips when it is a hero owned with time_limit 0, or a hero or weapon skin in
		// the depot with time_limit 0. Comparing against the bare prefix decides whether a comma
		// is needed: two owned items A and B give the prefix followed by A,B.
		tips.text = "You already have permanent";
		tips.gameObject.TrySetActive (false);
		for (var i = 0; i < items.Length; i++) {
			var item = ItemDataManager.GetItem (items [i].ID);
			if (item is ConfigItemHeroLine) {
				if (ItemDataManager.GetItemHeroByID ((item as ConfigItemHeroLine).HeroId) != null&&ItemDataManager.GetItemHeroByID ((item as ConfigItemHeroLine).HeroId).time_limit==0) {
					if(tips.text != "You already have permanent"){
						tips.text += ","+item.DispName;
					}else{
						tips.text += item.DispName;
					}
					tips.gameObject.TrySetActive (true);
				}
			}
			if (item is ConfigItemHeroSkinLine) {
				if (ItemDataManager.GetDepotItem (item.ID) != null&&ItemDataManager.GetDepotItem (item.ID).time_limit==0) {
					if(tips.text != "You already have permanent"){
						tips.text += ","+item.DispName;
					}else{
						tips.text += item.DispName;
					}
					tips.gameObject.TrySetActive (true);
				}
			}
			if (item is ConfigItemWeaponSkinLine) {
				if (ItemDataManager.GetDepotItem (item.ID) != null&&ItemDataManager.GetDepotItem (item.ID).time_limit==0) {
					if(tips.text != "You already have permanent"){
						tips.text += ","+item.DispName;
					}else{
						tips.text += item.DispName;
					}
					tips.gameObject.TrySetActive (true);
				}
			}
		}
	}

	#region 物品数量增加

	void plusNum(){
		// Stops at max; the label refreshes either way.
		if (num < max) {
			num++;
		}
		UpdatePrice ();
	}

	#endregion


	#region 物品数量减少

	void minusNum(){
		// Never goes below 1; the label refreshes either way.
		if (num > 1) {
			num--;
		}
		UpdatePrice ();
	}

	#endregion

	void MaxNum(){
		num = max;
		UpdatePrice ();
	}

	#region 更新价格

	void UpdatePrice(){
		// With a discount, the currency name comes from the first discount entry, otherwise from
		// the first cost entry. The icon below always uses the first cost entry's currency.
		if (data.DiscountGroup.Length > 0) {
			if (priceCal == 0) {
				price = data.DiscountGroup[0].price;
			}
			// With num 3 and priceCal 60, the button reads Buy 180 and price becomes 180.
			BuyTxt.text = string.Format("Buy {0}", num*priceCal);
			price = num*priceCal;
			coinName = ItemDataManager.GetMoneyIconNameZN(data.DiscountGroup[0].moneytype);
		} else {
			if (priceCal == 0) {
				price = data.CostGroup[0].price;
			}
			BuyTxt.text = string.Format ("Buy {0}", num*priceCal);
			coinName = ItemDataManager.GetMoneyIconNameZN(data.CostGroup [0].moneytype);
			price = num*priceCal;
		}
		Icon.SetSprite (ResourceManager.LoadMoneyIcon (data.CostGroup [0].moneytype));
		m_buyNum.text = num.ToString ();
	}

	#endregion

	#region 物品上限
	void updateLimit(){
		// 999 stays the cap for currencies other than coin, diamond or voucher. For coin, 250
		// coins at price 100 give 2 by integer division.
		max = 999;
		if (data.CostGroup[0].moneytype == EnumMoneyType.COIN) {
			max = (player.coin) / (data.CostGroup[0].price);
		}
		if (data.CostGroup[0].moneytype == EnumMoneyType.DIAMOND) {
			max = (player.diamond)/(data.CostGroup[0].price);
		}
		if (data.CostGroup[0].moneytype == EnumMoneyType.VOUNCH) {
			max = (player.vounch)/(data.CostGroup[0].price);
		}
		// A nonzero LimitAmount marks a limited item; amount is how many were already bought per
		// the mall record, or 0 with no record.
		if (data.LimitAmount != 0) {
			
			Limit.gameObject.TrySetActive (true);
			limit = data.LimitAmount;
			if (ItemDataManager.GetMallRecordByMallId(data.ID) != null) {
				amount = ItemDataManager.GetMallRecordByMallId (data.ID).amount;
			} else {
				amount = 0;
			}
			// LimitTime values 0, 1, 7 and 30 choose the permanent, daily, weekly or monthly
			// label; any other value leaves the text as it was.
			if (data.LimitTime == 0) {
				Limit.text = string.Format("Permanent");
			}
			if (data.LimitTime == 1) {
				Limit.text = string.Format("Daily Limited Purchase");
			}
			if (data.LimitTime == 7) {
				Limit.text = string.Format("Weekly Limited Purchase");
			}
			if (data.LimitTime == 30) {
				Limit.text = string.Format("Monthly Limited Purchase");
			}
			LimitNum.text =string.Format( "{0}/{1}",amount , limit);
			// max becomes the smaller of the balance bound and the remaining allowance: limit 5,
			// bought 3 and a balance bound of 10 give 2.
			max = ((limit - amount) < max) ? (limit - amount) : max ;
		}else{
			Limit.gameObject.TrySetActive (false);
		}
	}
	#endregion

	public override void Update() {
        
    }

	void buy(){
		// Only vouchers are checked against price here, and a shortfall offers recharge instead of
		// a purchase. Other currencies go straight to the confirm tip.
		if (data.CostGroup[0].moneytype == EnumMoneyType.VOUNCH) {
			if (price > player.vounch) {
				string msg = string.Format ("Not enough Vouchers. Top up now?");
				string butConfirm = "Confirm";
				string butCancel = "Cancel";
				UIManager.ShowTipPanel (msg, () => {
					/* 打开充值界面 */
					UIManager.PopPanel<PanelRecharge>();
				}, null,false, true, butConfirm, butCancel);

			} else {
				string msg = string.Format ("Spend {0}{1} to buy {2}X{3}", price, ItemDataManager.GetMoneyIconNameZN (data.CostGroup[0].moneytype), data.Name,num.ToString());
				string butConfirm = "Confirm";
				string butCancel = "Cancel";
				UIManager.ShowTipPanel (msg, () => {
					HidePanel();
					// Requests money_type_index 1, the same index used for the price query.
					NetClient.Send (new tos_player_buy_mall_item () {
						cnt = num,
						mall_id = data.ID,
						money_type_index=1
					});
				}, null,false, true, butConfirm, butCancel);
			}
		} else {
			string msg = string.Format ("Spend {0}{1} to buy {2}X{3}", price, ItemDataManager.GetMoneyIconNameZN (data.CostGroup[0].moneytype), data.Name,num.ToString());
			string butConfirm = "Confirm";
			string butCancel = "Cancel";
			UIManager.ShowTipPanel (msg, () => {
				HidePanel();
				NetClient.Send (new tos_player_buy_mall_item () {
					cnt = num,
					mall_id = data.ID,
					money_type_index=1
				});
			}, null,false, true, butConfirm, butCancel);
		}
	}

    public class ItemReward : ItemRender {
		private Text name;
		private Image Icon;
		private Text tips;
        /// <summary>
        /// Renders one reward entry. Heroes use a sprite named mall plus the item ID, hero skins
        /// show the hero's name before the skin name, weapon skins show their own name, and other
        /// items show name X count with their own icon. The tips badge shows only for heroes or
        /// skins already owned with time_limit 0.
        /// </summary>
        public override void Awake() {
			name = m_tran.Find ("Text").GetComponent<Text> ();
			Icon = m_tran.Find ("icon").GetComponent<Image>();
			tips = m_tran.Find ("tips").GetComponent<Text> ();
        }
            
        protected override void OnSetData(object data) {
			var info = data as ItemInfo;
			var item = ItemDataManager.GetItem (info.ID);
			tips.gameObject.TrySetActive (false);
			if (item is ConfigItemHeroLine) {
				name.text = item.DispName;
				Icon.SetSprite (ResourceManager.LoadSprite ("Icon", "mall"+item.ID.ToString()));
				if (ItemDataManager.GetItemHeroByID ((item as ConfigItemHeroLine).HeroId) != null&&ItemDataManager.GetItemHeroByID ((item as ConfigItemHeroLine).HeroId).time_limit==0) {
					tips.gameObject.TrySetActive (true);
				} else {
					tips.gameObject.TrySetActive (false);
				}
			} else if (item is ConfigItemHeroSkinLine) {
				// Looks up the owning hero by HeroId to put its display name before the skin name.
				name.text = string.Format ("{0}  {1}",ConfigManager .GetConfig <ConfigItemHero>().GetCfgByHeroId((item as ConfigItemHeroSkinLine).HeroId).DispName, item.DispName);
				Icon.SetSprite (ResourceManager.LoadSprite ("Icon", (item as ConfigItemHeroSkinLine).BigIcon));
				if (ItemDataManager.GetDepotItem (item.ID) != null&&ItemDataManager.GetDepotItem (item.ID).time_limit==0) {
					tips.gameObject.TrySetActive (true);
				} else {
					tips.gameObject.TrySetActive (false);
				}
			} else if (item is ConfigItemWeaponSkinLine) {
				name.text = string.Format ("{0}", item.DispName);
				Icon.SetSprite (ResourceManager.LoadSprite ("Icon", (item as ConfigItemWeaponSkinLine).BigIcon));
				if (ItemDataManager.GetDepotItem (item.ID) != null&&ItemDataManager.GetDepotItem (item.ID).time_limit==0) {
					tips.gameObject.TrySetActive (true);
				} else {
					tips.gameObject.TrySetActive (false);
				}
			} else {
				name.text = string.Format("{0}X{1}", item.DispName, info.cnt.ToString());
				Icon.SetSprite (ResourceManager.LoadSprite ("Icon", item.Icon));
				Icon.SetNativeSize ();
			}
			Icon.SetNativeSize ();
        }
		
    }
}
