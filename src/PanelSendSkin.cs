/*
 * Shows a mall hero item that can be gifted, with its icon, name and price, and lets the player
 * pick a friend to receive it. OnShow reads the HeroMallData passed as the first parameter into
 * the static data field. The nested ItemFriendSend rows read that field again when a gift button
 * is clicked, so OnShow with that parameter must run before any row is clicked. The friend grid
 * starts with the full friend list, and SearchFriend narrows it by name. A click opens a
 * confirmation tip that sends tos_player_send_mail_gift, and Toc_player_send_mail_gift closes the
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;

public class PanelSendSkin : BasePanel
{
	private Image m_heroIcon;
    private Text m_heroName;
    private Text m_moneyName;
    private Text m_money;
    private Image m_moneyIcon;
    private InputField m_friendsearch;
    private DataGrid m_friends;

    private GameObject m_dis;
    private Text discost;
    private Text disori;
    /// <summary>
    /// Static so the nested ItemFriendSend rows can read the item being gifted; it holds whichever
    /// item the last OnShow with a parameter received.
    /// </summary>
    private static HeroMallData data;
    private int trueprice;
	/// <summary>
	/// Registers the prefab and preloads it with the Common atlas, which supplies the male and
	/// female icons that the friend rows load.
	/// </summary>
	public PanelSendSkin()
	{
		SetPanelPrefabPath("UI/Mall/PanelSendSkin");
		AddPreLoadRes("UI/Mall/PanelSendSkin", EResType.UI);
		AddPreLoadRes("Atlas/Common",EResType.Atlas);
	}

	#region 模板方法
	public override void Init()
	{
        m_heroIcon = m_tran.Find("headbg/icon").GetComponent<Image>();
        m_heroName = m_tran.Find("headbg/name").GetComponent<Text>();
        m_moneyName = m_tran.Find("ItemCost/moneyName").GetComponent<Text>();
        m_moneyIcon = m_tran.Find("ItemCost/moneyIcon").GetComponent<Image>();
        m_money = m_tran.Find("ItemCost/cost").GetComponent<Text>();
        
        m_friendsearch = m_tran.Find("InputField").GetComponent<InputField>();
        m_friendsearch.gameObject.AddComponent<InputFieldFix>();
        // The grid uses the itemfriend child as its row template and fills each row through
        // ItemFriendSend from the array later assigned to Data.
        m_friends = m_tran.Find("friendgrid/content").gameObject.AddComponent<DataGrid>();
        m_friends.SetItemRender(m_tran.Find("friendgrid/content/itemfriend").gameObject, typeof(ItemFriendSend));

        // The discount block holds the original price and the discounted price; OnShow toggles it
        // against the plain cost text so that only one of the two is visible.
        m_dis = m_tran.Find("ItemCost/discount").gameObject;
        discost = m_tran.Find("ItemCost/discount/cost").GetComponent<Text>();
        disori = m_tran.Find("ItemCost/discount/oricost").GetComponent<Text>();
    }

	public override void InitEvent()
	{
        //由于已经添加了物体碰撞器，所以直接添加UGUIEventListener
        UGUIEventListener.Get(m_tran.Find("close")).onClick = (go, eventdata) =>
        {
            HidePanel();
        };

        UGUIEventListener.Get(m_tran.Find("search")).onClick = (go, eventdata) =>
        {
            SearchFriend(m_friendsearch.text);
        };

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
        // Clears any earlier search text so the query box matches the full friend list assigned
        // below.
        m_friendsearch.text = "";
        // Without a parameter nothing is refreshed, so the panel keeps the item and friend list
        // from its previous showing.
        if (HasParams(1))
        {
            ExtendFuncHelper.TrySetActive(m_money.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_dis.gameObject, false);
            data = m_params[0] as HeroMallData;
            ExtendFuncHelper.SetSprite(m_heroIcon, ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(data.malldata.ItemId).BigIcon));
            m_heroName.text = " <color=cyan>" + data.malldata.Name + "</color>";
            // The icon and currency name always come from the first cost entry, even when a
            // discount is shown.
            ExtendFuncHelper.SetSprite(m_moneyIcon, ResourceManager.LoadMoneyIcon(data.malldata.CostGroup[0].moneytype));
            m_moneyName.text = PanelBuyHero.GetMoneyIconNameZN(data.malldata.CostGroup[0].moneytype);
            if (data.malldata.DiscountGroup.Length > 0)
            {
                // Only the first discount entry decides the display. CheckDiscountInTime returns
                // -1 outside its window and 0 at its exact end, and both cases fall back to the
                // plain price.
                if (CheckDiscountInTime(data.malldata.DiscountGroup[0])>0)
                {
                    ExtendFuncHelper.TrySetActive(m_money.gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_dis.gameObject, true);
                    disori.text = data.malldata.CostGroup[0].price.ToString();
                    discost.text = data.malldata.DiscountGroup[0].price.ToString();
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_money.gameObject, true);
                    ExtendFuncHelper.TrySetActive(m_dis.gameObject, false);
                    m_money.text = data.malldata.CostGroup[0].price.ToString();
                }
               
            }
            else {
                ExtendFuncHelper.TrySetActive(m_money.gameObject, true);
                ExtendFuncHelper.TrySetActive(m_dis.gameObject, false);
                m_money.text = data.malldata.CostGroup[0].price.ToString();
            }

            m_friends.Data = FriendModel.m_friendList.ToArray();
        }
    }

	public override void Update()
	{
	}
   /// <summary>
   /// Friend row in the gift grid; each row shows one p_friend_data and gifts the panel's current
   /// item to that friend.
   /// </summary>
   private class ItemFriendSend:ItemRender
    {
        private static Action cachedAction;
        private Image Icon;
        private Image sex;
        private Text name;
        public override void Awake()
        {
            this.Icon = m_tran.Find("icon").GetComponent<Image>();
            this.sex = m_tran.Find("Image").GetComponent<Image>();
            this.name = m_tran.Find("name").GetComponent<Text>();
        }
        protected override void OnSetData(object data)
        {
            // Dropped first so that a reused row does not keep a previous friend's handler if the
            // setup below stops partway.
            UGUIEventListener.Get(m_tran.Find("Button")).onClick = null;
            var info = data as p_friend_data;
            ExtendFuncHelper.SetSprite(this.Icon, ResourceManager.LoadRoleIcon(info.icon, 0),"");
            name.text = Game.PlayerProxy.GetDisplayName(info.name,info.player_id);
            var sexr = info.sex;
            // A sex value of 0 shows the male icon; any other value shows the female one.
            if (sexr==0)
            {
                ExtendFuncHelper.SetSprite(sex, ResourceManager.LoadSprite("Common", "male"), "");
            }
            else
            {
                ExtendFuncHelper.SetSprite(sex, ResourceManager.LoadSprite("Common", "female"), "");
            }
            // Captures this row's info, so a click gifts to the friend bound by the latest
            // OnSetData.
            UGUIEventListener.Get(m_tran.Find("Button")).onClick = (go, eventdata) =>
            {
                buyItem(info);
            };
        }

        /// <summary>
        /// Works from the panel's static data, not the parameter named data in OnSetData. It
        /// settles the price, then asks for confirmation before sending the gift mail.
        /// </summary>
        private void buyItem(p_friend_data friend)
        {
            PriceData _data = new PriceData();
            // The first cost entry fixes the currency for the whole gift.
            _data.costdata = data.malldata.CostGroup[0];
            if (_data == null)
            {
                return;
            }
            if (data.malldata.DiscountGroup.Length > 0 && data.malldata.DiscountGroup[0].moneytype == data.malldata.CostGroup[0].moneytype)
            {
                _data.disdata = data.malldata.DiscountGroup[0];
            }

            // The body runs once for each cost entry whose currency matches the first entry's;
            // entry 0 always matches.
            for (int i = 0; i < data.malldata.CostGroup.Length; i++)
            {
                if (_data.costdata.moneytype == data.malldata.CostGroup[i].moneytype)
                {
                    var trueprice = 0;
                    trueprice = _data.costdata.price;
                    // Starts from the listed price and lets any in-time discount in the same
                    // currency replace it, with the last match winning. Example: cost 100 with
                    // active discounts of 80 and then 60 in that currency gives 60.
                    for (int j = 0; j < data.malldata.DiscountGroup.Length; j++)
                    {
                        if (_data.costdata.moneytype == data.malldata.DiscountGroup[j].moneytype && CheckDiscountInTime(data.malldata.DiscountGroup[j]) > 0)
                        {
                            trueprice = data.malldata.DiscountGroup[j].price;
                        }
                    }

                    // Only voucher gifts are checked against the local balance here; other
                    // currencies go straight to the confirmation.
                    if (_data.costdata.moneytype == EnumMoneyType.VOUNCH)
                    {//赠送抵价券

                        // When the player is short of vouchers, the tip offers the recharge panel
                        // instead of sending anything.
                        if (PlayerModel.Instance.vounch < trueprice)
                        {
                            string tipcontent = string.Format("Not enough Vouchers. Top up now?");
                            string confirm = "Confirm";
                            string cancel = "Cancel";
                            UIManager.ShowTipPanel(tipcontent, () =>
                            {
                                UIManager.PopPanel<PanelRecharge>();
                            }, null, false, true, confirm, cancel);
                        }
                        else
                        {
                            // The arguments fill the placeholders in order: {0} price, {1}
                            // currency name, {2} item display name, {3} friend name.
                            string tipcontent = string.Format("Confirm to gift <color=cyan>{2}</color> with {0} {1} to <color=yellow>{3}</color>", trueprice.ToString(), ItemDataManager.GetMoneyIconNameZN(_data.costdata.moneytype), ItemDataManager.GetItem(data.malldata.ItemId).DispName,friend.name);
                            string confirm = "Confirm";
                            string cancel = "Cancel";
                            UIManager.ShowTipPanel(tipcontent, () =>
                            {
                                // The mail names the item by its mall ID and the receiver by
                                // player_id; the request goes out only from this confirm callback.
                                NetLayer.Send(new tos_player_send_mail_gift()
                                {
                                    title = "Send Skin",
                                    content = "You received a gift from" + PlayerModel.Instance.name + "‘s gift",
                                    index = 1,
                                    mall_id = data.malldata.ID,
                                    to_pid = friend.player_id,
                                    cnt = 1
                                });
                            }, null, false, true, confirm, cancel);
                        }
                    }
                    else
                    {//魔法石购买
                        // Same confirmation and request as the voucher path, with no balance check
                        // before it.
                        string tipcontent = string.Format("Confirm to gift <color=cyan>{2}</color> with {0} {1} to <color=yellow>{3}</color>", trueprice.ToString(), ItemDataManager.GetMoneyIconNameZN(_data.costdata.moneytype), ItemDataManager.GetItem(data.malldata.ItemId).DispName, friend.name);
                        string confirm = "Confirm";
                        string cancel = "Cancel";
                        UIManager.ShowTipPanel(tipcontent, () =>
                        {
                            NetLayer.Send(new tos_player_send_mail_gift()
                            {
                                title = "Send Skin",
                                content = "You received a gift from" + PlayerModel.Instance.name + "‘s gift",
                                index = 1,
                                mall_id = data.malldata.ID,
                                to_pid = friend.player_id,
                                cnt = 1
                            });
                        }, null, false, true, confirm, cancel);
                    }

                }
            }
        }
    }
    //search
    /// <summary>
    /// 查询玩家
    /// </summary>
    /// <param name="txt"></param>
    void SearchFriend(string txt)
    {
        // An empty query restores the whole list without a tip. The text is not trimmed, so a
        // single space is searched as typed.
        if (txt == "")
        {
            m_friends.Data = FriendModel.m_friendList.ToArray();
            return;
        }
        p_friend_data[] data = GetFriendByLimit(txt);
        m_friends.Data = data;
        // The grid is already emptied by this point, and the tip explains why nothing is listed.
        if (data.Length == 0)
        {
            TipsManager.Instance.ShowTips("Can’t search friend. Please enter correct name", Vector4.zero, Vector2.zero, 3, 1f);
        }
    }
    /// <summary>
    ///  限定查询
    /// </summary>
    /// <param name="limit">参考</param>
    private p_friend_data[] GetFriendByLimit(string limit)
    {
        List<p_friend_data> list = new List<p_friend_data>();
        for (int i = 0; i < FriendModel.m_friendList.Count; i++)
        {
            // string.Contains is ordinal and case-sensitive, so "Ann" does not match "anna".
            if (FriendModel.m_friendList[i].name.Contains(limit))
            {
                list.Add(FriendModel.m_friendList[i]);
            }
        }
        return list.ToArray();
    }



    #endregion
    #region 自定义方法
    /// <summary>
    /// 折扣时间判断
    /// X天后折扣结束、当天折扣结束
    /// </summary>
    /// <returns></returns>
    static int CheckDiscountInTime(MallDiscountData data)
    {
        // Returns -1 when now lies outside the discount window, otherwise the remaining days
        // rounded up. Example: 1.2 days left gives 2, and 0.01 days gives 1. When now equals
        // endTime it gives 0, which the callers treat as no discount.
        DateTime startTime = TimeUtil.GetTime((int)data.startTime);
        DateTime endTime = TimeUtil.GetTime((int)data.endTime);

        // Both ends of the window count as inside, because -1 is returned only for strictly
        // earlier or later times.
        if (TimeUtil.GetNowTime() < startTime || TimeUtil.GetNowTime() > endTime)
        {
            return -1;
        }

        int days = (int)Math.Ceiling((endTime - TimeUtil.GetNowTime()).TotalDays);
        return days;
    }
    #endregion

    #region toc

    /// <summary>
    /// Closes the panel once a toc_player_send_mail_gift reply is passed in.
    /// </summary>
    private void Toc_player_send_mail_gift(toc_player_send_mail_gift data)
    {
        HidePanel();
    }
    #endregion
}
