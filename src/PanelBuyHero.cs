/*
 * Shows the purchase options for a hero: one price row and one buy button per currency in the mall
 * line's cost group. Each option is paired with a discount for the same currency when one exists.
 * OnShow builds the PriceData list, drops the third entry, and feeds the same entries to both
 * grids. Selecting a buy button runs buyItem, which works out the effective price, checks the
 * balance and, after confirmation, sends the purchase with a 1-based currency index. The server's
 * purchase reply shows a success tip and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Pairs a cost with the discount of the same currency; disdata stays null when none matches.
/// </summary>
public class PriceData{
	public MallCostData costdata;
	public MallDiscountData disdata;
}
public class ItemCost : ItemRender
{
	private Text moneyName;
	private Image moneyIcon;
	private GameObject discount;
	private Text cost;
	private Text disCost;
	private Text oriCost;

	public override void Awake ()
	{
		moneyName = m_tran.Find ("moneyName").GetComponent<Text> ();
		moneyIcon = m_tran.Find ("moneyIcon").GetComponent<Image> ();
		discount = m_tran.Find ("discount").gameObject;
		cost = m_tran.Find ("cost").GetComponent<Text> ();
		disCost = m_tran.Find ("discount/cost").GetComponent<Text> ();
		oriCost = m_tran.Find ("discount/oricost").GetComponent<Text> ();
	}

	protected override void OnSetData (object data)
	{
		var info = data as PriceData;
		moneyIcon.SetSprite (ResourceManager.LoadMoneyIcon (info.costdata.moneytype));
		moneyName.text = GetMoneyIconNameZN(info.costdata.moneytype);
		// The discount block shows only when a discount exists and the current time lies within
		// its window; otherwise only the plain price shows.
		if (info.disdata == null || CheckDiscountInTime(info.disdata ) < 0) {
			discount.TrySetActive (false);
			cost.gameObject.TrySetActive (true);
			cost.text = info.costdata.price.ToString ();
		} else {
			discount.TrySetActive (true);
			cost.gameObject.TrySetActive (false);
			oriCost.text = info.costdata.price.ToString ();
			disCost.text = info.disdata.price.ToString ();
		}
	}

	/// <summary>
	/// Maps the three known currencies to display names; any other type gives an empty string.
	/// </summary>
	public string GetMoneyIconNameZN(EnumMoneyType type){
		if (type == EnumMoneyType.COIN) {
			return "Gold";
		} else if (type == EnumMoneyType.DIAMOND) {
			return "Diamond";
		} else if (type == EnumMoneyType.VOUNCH) {
			return "Voucher";
		}
		return "";
	}

	//返回时间数据
	private int CheckDiscountInTime(MallDiscountData a)
	{
		// Returns -1 outside the start-to-end window, otherwise the remaining days rounded up. For
		// example, 1.2 days left gives 2, and exactly at the end time gives 0.
		System.DateTime discountStart = TimeUtil.GetTime((int)a.startTime);
		System.DateTime discountEnd = TimeUtil.GetTime((int)a.endTime);
		if(TimeUtil.GetNowTime() < discountStart || TimeUtil.GetNowTime() > discountEnd)
		{
			return -1;
		}
		return (int)Math.Ceiling((discountEnd - TimeUtil.GetNowTime()).TotalDays);
	}
}

public class ItemBuy : ItemRender{
	private Text buyText;

	public override void Awake ()
	{
		buyText = m_tran.Find ("Text").GetComponent<Text> ();
	}

	protected override void OnSetData (object data)
	{
		var info = data as PriceData;
		// The label is the currency name followed by Buy, so coin gives GoldBuy.
		buyText.text = GetMoneyIconNameZN(info.costdata.moneytype)+"Buy";
	}

	public string GetMoneyIconNameZN(EnumMoneyType type){
		if (type == EnumMoneyType.COIN) {
			return "Gold";
		} else if (type == EnumMoneyType.DIAMOND) {
			return "Diamond";
		} else if (type == EnumMoneyType.VOUNCH) {
			return "Voucher";
		}
		return "";
	}

}

public class PanelBuyHero : BasePanel
{
    /// <summary>
    /// The logged-in player (Game.PlayerProxy's role data).
    /// </summary>
    private RoleData player { get { return Game.PlayerProxy.roleData; } }

    public PanelBuyHero()
    {
        SetPanelPrefabPath("UI/Mall/PanelBuyHero");
        AddPreLoadRes("UI/Mall/PanelBuyHero", EResType.UI);
    }

    private Text m_heroName;
    private Image m_heroImg;
    private DataGrid m_costGrid;
    private DataGrid m_buyGrid;
    private HeroMallData data;
    public override void Init()
    {
        m_heroName = m_tran.Find("headbg/name").GetComponent<Text>();
        m_heroImg = m_tran.Find("headbg/icon").GetComponent<Image>();
        m_costGrid = m_tran.Find("costGrid/content").gameObject.AddComponent<DataGrid>();
		m_costGrid.SetItemRender (m_tran.Find ("costGrid/content/ItemCost").gameObject, typeof(ItemCost));
		// Automatic first selection is off on both grids; the buy grid's selection event drives
		// buyItem.
		m_costGrid.autoSelectFirst = false;
        m_buyGrid = m_tran.Find("btnGrid/content").gameObject.AddComponent<DataGrid>();
		m_buyGrid.SetItemRender (m_tran.Find ("btnGrid/content/itemBuy").gameObject, typeof(ItemBuy));
		m_buyGrid.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
        m_buyGrid.onItemSelected += buyItem;

        // 关闭当前面板
        m_tran.Find("close").gameObject.Get().AddPointerClick(delegate
        {
            HidePanel();
        });

    }

    private void buyItem(object renderData)
    {
		PriceData info = renderData as PriceData;
		if (info == null) {
			return;
		}
		// Finds the cost group index whose currency matches the chosen entry; that index plus one
		// becomes money_type_index.
		for (int j = 0; j < data.malldata.CostGroup.Length; j++) {
			if (info.costdata.moneytype == data.malldata.CostGroup [j].moneytype) {
				int cost = 0;
				cost = info.costdata.price;
				// An in-time discount for the same currency replaces the cost; with several
				// matches the last one wins.
				for (var i = 0; i < data.malldata.DiscountGroup.Length; i++) {
					if (info.costdata.moneytype == data.malldata.DiscountGroup[i].moneytype &&CheckDiscountInTime(data.malldata.DiscountGroup[i]) > 0) {
						cost = data.malldata.DiscountGroup[i].price;
					}
				}
				// Copies j so the confirm callback, which runs after the loop has finished, sends
				// this entry's index rather than the loop's final value.
				var index = j;
				if (info.costdata.moneytype == EnumMoneyType.VOUNCH) {
					// Vouchers are checked before the prompt, and a shortfall offers recharge
					// instead of a purchase.
					if (player.vounch < cost) {
						string msg = string.Format ("Not enough Vouchers. Top up now?");
						string butConfirm = "Confirm";
						string butCancel = "Cancel";
						UIManager.ShowTipPanel (msg, () => {
							/* 打开充值界面 */
							UIManager.PopPanel<PanelRecharge>();
						}, null,false, true, butConfirm, butCancel);
					} else {
						string msg = string.Format ("Spend {0}{1} to buy the hero <color=cyan>{2}</color>?", cost.ToString (), ItemDataManager.GetMoneyIconNameZN (info.costdata.moneytype), data.herodata.DispName);
						string butConfirm = "Confirm";
						string butCancel = "Cancel";
						UIManager.ShowTipPanel (msg, () => {
							// 购买英雄
							NetClient.Send (new tos_player_buy_mall_item () {
								cnt = 1,
								mall_id = data.malldata.ID,
								money_type_index=index+1
							});
						}, null,false, true, butConfirm, butCancel);
					}
				}else{
					string msg = string.Format ("Spend {0}{1} to buy the hero <color=cyan>{2}</color>?", cost.ToString (), ItemDataManager.GetMoneyIconNameZN (info.costdata.moneytype), data.herodata.DispName);
					string butConfirm = "Confirm";
					string butCancel = "Cancel";
					UIManager.ShowTipPanel (msg, () => {
							// For other currencies the balance is checked through CheckMoney only
							// when the player confirms, using the cost group price.
							if (Game.PlayerProxy.CheckMoney(info.costdata.price, info.costdata.moneytype, null)) {
								NetClient.Send (new tos_player_buy_mall_item () {
									cnt = 1,
									mall_id = data.malldata.ID,
									money_type_index=index+1
								});
							}
					}, null,false, true, butConfirm, butCancel);
				}
			}
		}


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
        if (HasParams(1))
        {
            data = m_params[0] as HeroMallData;

			// One PriceData per cost entry, in cost group order, so list positions match the
			// indices buyItem looks up.
			List<PriceData> temp = new List<PriceData> ();
			for (int i = 0; i < data.malldata.CostGroup.Length; i++) {
				temp.Add (new PriceData () {
					costdata = data.malldata.CostGroup [i]
				});
			}
			for (int i = 0; i < data.malldata.DiscountGroup.Length; i++) {
				for (int j = 0; j < temp.Count; j++) {
					// Every discount with a matching currency is attached, so a later one
					// overwrites an earlier one.
					if (temp [j].costdata.moneytype == data.malldata.DiscountGroup [i].moneytype) {
						temp [j].disdata = data.malldata.DiscountGroup [i];
					}
				}
			}
			// Only the third entry is removed, so three entries become two and four become three.
			if (temp.Count >= 3) {
				temp.RemoveAt (2);
			}
			m_costGrid.Data = temp.ToArray ();
			m_buyGrid.Data = temp.ToArray ();
            
            // The hero icon sprite is named mall followed by the mall item ID.
            m_heroImg.SetSprite(ResourceManager.LoadSprite("Icon", "mall"+data.malldata.ItemId.ToString()));
            m_heroName.text = data.herodata.DispName;
        }

    }

    public override void Update()
    {

    }
		
	#region 年月日时分秒装换
	private int CheckDiscountInTime(MallDiscountData data)
	{
		System.DateTime discountStart = TimeUtil.GetTime((int)data.startTime);
		System.DateTime discountEnd = TimeUtil.GetTime((int)data.endTime);
		if(TimeUtil.GetNowTime() < discountStart || TimeUtil.GetNowTime() > discountEnd)
		{
			return -1;
		}
		return (int)Math.Ceiling((discountEnd - TimeUtil.GetNowTime()).TotalDays);
	}
	#endregion
	#region 转换为对于货币的汉语
	public static string GetMoneyIconNameZN(EnumMoneyType type){
		if (type == EnumMoneyType.COIN) {
			return "Gold";
		} else if (type == EnumMoneyType.DIAMOND) {
			return "Diamond";
		} else if (type == EnumMoneyType.VOUNCH) {
			return "Voucher";
		}
		return "";
	}
	#endregion

    #region 购买成功

    /// <summary>
    /// Server reply to a purchase: shows a success tip and closes the panel.
    /// </summary>
    void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        TipsManager.Instance.ShowTips("Successfully bought");
        HidePanel();
    }
    #endregion
}
