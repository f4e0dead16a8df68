/*
 * Shows a purchase dialog for one mall entry, passed as the first show parameter, where the player
 * picks a quantity and sends a buy request. OnShow fills the labels from the mall line and its
 * item config. Then updateLimit computes the largest allowed quantity and UpdatePrice computes the
 * total. The plus, minus and max buttons change num and recompute the total through UpdatePrice.
 * buy reads the costprice that UpdatePrice last stored, so the total must be recomputed after
 * every quantity change. Currency and base price come from the first CostGroup entry.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelBuyItem :BasePanel
{
	Image icon;
	Text	  name;
	Image moneyIcon;
	Text	  m_price;
	Text  desc;
	/// <summary>
	/// Quantity being bought; set to 1 on each show, raised only up to max by plusNum and lowered
	/// to no less than 1 by minusNum.
	/// </summary>
	int num;
	int limit;
	int amount;
	/// <summary>
	/// Largest quantity allowed: the lower of what the balance affords and the purchases left under
	/// the limit.
	/// </summary>
	int max;
	/// <summary>
	/// Total for num units, written by UpdatePrice and read by buy for the balance check and the
	/// confirmation text.
	/// </summary>
	int costprice;
	Text limitName;
	Text limitNum;
	Text buynum;
	Text cost;
	Image costIcon;
	ConfigMallLine data;
	ConfigItemLine item;
	public PanelBuyItem()
	{
		SetPanelPrefabPath("UI/Mall/PanelItemInfo");
		AddPreLoadRes("UI/Mall/PanelItemInfo", EResType.UI);
		
	}
	
	public override void Init()
	{
		icon = m_tran.Find("icon").GetComponent<Image>();
		name = m_tran.Find("name").GetComponent<Text>();
		moneyIcon = m_tran.Find("cost/Image").GetComponent<Image>();
		m_price = m_tran.Find("cost").GetComponent<Text>();
		desc = m_tran.Find("desc").GetComponent<Text>();
		limitName = m_tran.Find("Limit").GetComponent<Text>();
		limitNum = m_tran.Find("Limit/Text").GetComponent<Text>();
		buynum = m_tran.Find("num/Text").GetComponent<Text>();
		cost = m_tran.Find("buybtn/Text").GetComponent<Text>();
		costIcon = m_tran.Find("buybtn/icon").GetComponent<Image>();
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
			data = m_params[0] as ConfigMallLine;
			item = ItemDataManager.GetItem(data.ItemId);
			if(item!=null)
			{
				icon.SetSprite( ResourceManager.LoadSprite("Icon", item.Icon));
				desc.text = item.Desc;
			}
			moneyIcon.SetSprite( ResourceManager.LoadMoneyIcon( data.CostGroup[0].moneytype));
			costIcon.SetSprite( ResourceManager.LoadMoneyIcon( data.CostGroup[0].moneytype));
			name.text = data.Name;
			m_price.text = data.CostGroup[0].price.ToString();
			num = 1;
			updateLimit();
            UpdatePrice();
		}
	}

	
	void updateLimit()
	{
		// 999 stays the cap for currencies other than coin, diamond and voucher. Integer division
		// floors, so 1000 coins at price 300 gives max 3.
		max = 999;
		if(data.CostGroup[0].moneytype==EnumMoneyType.COIN)
		{
			max = DataCenter.MyInfo.coin / data.CostGroup[0].price;
        }
		if(data.CostGroup[0].moneytype==EnumMoneyType.DIAMOND)
		{
			max = DataCenter.MyInfo.diamond / data.CostGroup[0].price;
        }
        if (data.CostGroup[0].moneytype == EnumMoneyType.VOUNCH) {
            max = DataCenter.MyInfo.vounch / data.CostGroup[0].price;
        }
        // A LimitAmount of 0 means no purchase limit, and the limit label is hidden.
        if (data.LimitAmount != 0)
		{
			limitName.gameObject.TrySetActive(true);
			limit = data.LimitAmount;
			if (ItemDataManager.GetMallRecordByMallId(data.ID) != null) {
				amount = ItemDataManager.GetMallRecordByMallId(data.ID).amount;
			} 
			else
				amount = 0;

			if(data.LimitTime==0)
			{
                limitName.text = string.Format("Permanent");
            }
			if(data.LimitTime==1)
			{
                limitName.text = string.Format("Daily Limited Purchase");
            }
			if(data.LimitTime==7)
			{
                limitName.text = string.Format("Weekly Limited Purchase");
            }
			if(data.LimitTime==30)
			{
                limitName.text = string.Format("Monthly Limited Purchase");
            }
            limitNum.text = string.Format("{0}/{1}",amount,limit);
			
			// Purchases left clamp the cap: with limit 5 and 3 already bought, 2 remain, so a max
			// of 3 drops to 2.
			max = limit-amount < max ? limit-amount:max;
		}
		else
		{
			limitName.gameObject.TrySetActive(false);
        }
	}
	
	public override void Update()
	{
        
    }

    void UpdatePrice()
    {
        // Any discount entry replaces the cost price, with no time-window check here. For example,
        // 3 units at discount price 40 show "Buy 120".
        if (data.DiscountGroup.Length > 0)
        {
            cost.text = string.Format("Buy {0}", (num * data.DiscountGroup[0].price));
            costprice = num * data.DiscountGroup[0].price;
        }
        else
        {
            cost.text = string.Format("Buy {0}", (num * data.CostGroup[0].price));
            costprice = num * data.CostGroup[0].price;
        }
        buynum.text = num.ToString();
    }

    void plusNum()
    {
        if (num < max)
        {
            num++;
        }

        UpdatePrice();

    }

    void minusNum()
    {
        if (num > 1)
        {
            num--;
        }
        UpdatePrice();
    }
    
    void MaxNum()
    {
        num = max;
        UpdatePrice();
    }

public override void InitEvent()
{
	
	m_tran.Find ("close").gameObject.BindEvent((_go, _ped) =>
                {
                    HidePanel();
                 });
                
	m_tran.Find ("plus").gameObject.BindEvent((_go, _ped) =>
                 {
                     plusNum();
                 });
	m_tran.Find ("minus").gameObject.BindEvent((_go, _ped) =>
                 {
                     minusNum();
                 });
	m_tran.Find ("buybtn").gameObject.BindEvent((_go, _ped) =>
                 {
                     buy();
                 });
	m_tran.Find ("max").gameObject.BindEvent((_go, _ped) =>
                 {
                     MaxNum();
                 });
	
}


	void buy()
	{
		// For vouchers the balance is checked before confirmation, and a recharge panel is offered
		// when it is short. Other currencies are checked by CheckMoney only after the player
		// confirms.
		if(data.CostGroup[0].moneytype == EnumMoneyType.VOUNCH){
			if(costprice>DataCenter.MyInfo.vounch){
				UIManager.ShowTipPanel(string.Format("Not enough Vouchers. Top up now?"),()=>{
					UIManager.PopPanel<PanelRecharge>(null,false);
				},null,false,true,"Confirm","Cancel");
				return;
			}
			UIManager.ShowTipPanel (string.Format ("Spend {0}{1} to buy {2}X{3}",
		        costprice,ItemDataManager.GetMoneyIconNameZN( data.CostGroup[0].moneytype), data.Name,num.ToString ()), () => {
				HidePanel ();
				// money_type_index 1 is the first cost entry, matching the one-based position
				// PanelBuySkin sends.
				NetClient.Send (new tos_player_buy_mall_item (){
					cnt = num,
					mall_id = data.ID,
					money_type_index = 1,
				});
			}, null, false, true,"Confirm","Cancel");
			return;
		}
        UIManager.ShowTipPanel (string.Format ("Spend {0}{1} to buy {2}X{3}",
            costprice,ItemDataManager.GetMoneyIconNameZN( data.CostGroup[0].moneytype), data.Name,num.ToString ()), () => {
			if (Game.PlayerProxy.CheckMoney(costprice, data.CostGroup[0].moneytype, null)) {
				HidePanel ();
				NetClient.Send (new tos_player_buy_mall_item (){
					cnt = num,
					mall_id = data.ID,
					money_type_index = 1,
				});
			}
        }, null,false,true,"Confirm","Cancel");
	}
}
