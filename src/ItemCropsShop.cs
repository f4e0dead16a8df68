/*
 * Renders one corps shop slot from an ItemCropsShopIonf. OnSetData resolves the mall line and item
 * line, sets icon, name and price, and records whether the slot can be bought and whether a
 * permanent hero is already owned. A long press reads those flags to show a tip, or a confirmation
 * that sends the purchase and a page refresh. Pressing the icon also pulls the item's name and
 * description through GetMiniTipsMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// 公会商店的Item
public class ItemCropsShop : ItemRender
{
	private Image imgIcon;
	private Text textName;
	private Text textHasNum;
	private Text textPrice;
	private Text textSell;

	public ConfigMallLine m_mall;
	public ItemCropsShopIonf m_data;
	// 是否冷却中
	private bool m_bCooling;

	private int m_iPrice;
	private EnumMoneyType m_eMoneyType;
	private bool m_bExpCard;
	/// <summary>
	/// True when the item is a hero or hero skin whose depot copy is permanent; it blocks buying.
	/// </summary>
	private bool m_bHead;

	public override void Awake()
	{
		imgIcon = transform.Find("icon").GetComponent<Image>();
		textName = transform.Find("name").GetComponent<Text>();
		textHasNum = transform.Find("hasNum").GetComponent<Text>();
		textPrice = transform.Find("price").GetComponent<Text>();
		textSell = transform.Find("textSell").GetComponent<Text>();

		졶.UIClickListener.Get(this.gameObject).onLongPress += (go, e, isLong) => { if (isLong) OnLongPressed(go, e); };
		MiniTipsManager.@get(this.imgIcon.gameObject).miniTipsLongPressedDataFunc = this.GetMiniTipsMessage;
	}

	private void OnLongPressed(GameObject target, PointerEventData eventData)
	{
        if (m_bHead)
        {
            TipsManager.GetInstance().ShowTips("Already had the hero", default(Vector4), default(Vector2), 3, 1f);
            return;
        }

		// Buying is offered only while remain_time was above zero at the last OnSetData.
		if (m_bCooling)
		{
			string msg = string.Format("Spend {0} Corps Coins to buy {1}?", m_iPrice, m_mall.Name);
			UIManager.ShowTipPanel(msg, () =>
			{
				tos_corps_shop_buy req = new tos_corps_shop_buy();
				req.mall_id = m_data.item.mall_id;
				req.page_id = m_data.pageId;
				// The slot index sent is one-based: index 0 goes out as 1.
				req.idx = m_data.index + 1;
				NetLayer.Send(req);
				// The page info request goes out right after the buy without waiting for a reply,
				// so the shop page is fetched again.
				NetLayer.Send(new tos_corps_shop_info() { page_id = m_data.pageId });
			});
		}
	}

	protected override void OnSetData(object data)
	{
		m_data = data as ItemCropsShopIonf;

		m_mall = ConfigManager.GetConfig<ConfigMall>().GetLine(m_data.item.mall_id);

		// A missing mall or item line returns early, leaving widgets and flags from the previous
		// binding.
		if (m_mall == null)
		{
			return;
		}

		ConfigItemLine cline = ItemDataManager.GetItem(m_mall.ItemId);

		if (cline == null)
		{
			return;
		}

        p_item pitem = ItemDataManager.GetDepotItem(m_mall.ItemId);
        if (cline is ConfigItemHeroLine || cline is ConfigItemHeroSkinLine)
        {
            if (pitem != null && ItemDataManager.IsForever(pitem))
            {
                m_bHead = true;
            }
            else
            {
                m_bHead = false;
            }
        }
        else
        {
            m_bHead = false;
        }

		ItemDataManager.SetItemIcon(imgIcon, cline, true);

		// 检查是不是体验卡
		Transform t = imgIcon.transform.Find("experienceCard");
		// Checked after SetItemIcon, so any experienceCard child on the icon is enlarged 1.5 times
		// and repositioned.
		if (t != null)
		{
			t.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			t.localPosition = new Vector3(-19F, 26F, 0F);
		}
		
		textName.text = cline.DispName;

		// Price comes from the first cost group only; the text turns red when the player cannot
		// afford it in that currency.
		m_iPrice = ItemDataManager.GetPrice(m_mall, m_mall.CostGroup[0].price);
		int remainTime = m_data.item.remain_time;


		m_eMoneyType = m_mall.CostGroup[0].moneytype;
		bool hasEnough = Game.PlayerProxy.HasEnoughMoney(m_iPrice, m_eMoneyType);
		textPrice.text = m_iPrice.ToString();
		textPrice.color = hasEnough ? Color.white : Color.red;
        

        if (remainTime > 0)
        {
            m_bCooling = true;
            Util.SetGoGrayShader(this.gameObject, false);
			textPrice.gameObject.TrySetActive(true);
			textSell.gameObject.TrySetActive(false);
        }
        else
        {
            m_bCooling = false;
            Util.SetGoGrayShader(this.gameObject, true);
			textPrice.gameObject.TrySetActive(false);
			textSell.gameObject.TrySetActive(true);
        }
	}

	private MiniTipsData GetMiniTipsMessage(GameObject go)
	{
		if (m_mall != null)
		{
			ConfigItemLine cline = ItemDataManager.GetItem(m_mall.ItemId);

			if (cline != null)
			{
				return new MiniTipsData()
				{
					name = cline.DispName,
					dec = cline.Desc,
				};
			}
		}

		return null;
	}
}
