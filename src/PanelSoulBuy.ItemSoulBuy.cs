/*
 * Fills one row of the soul shop grid from a ConfigMallLine: its name, icon, first listed price,
 * and a buy button. The button's label and click depend on what the player already owns. The
 * handler is cleared on every bind and set again only in the Buy and Exchange states, so Owned and
 * Must have hero rows ignore clicks. BuyItem asks for confirmation and then sends
 * tos_player_buy_mall_item for one copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Image=UnityEngine.UI.Image;
using Text=UnityEngine.UI.Text;

public partial class PanelSoulBuy : BasePanel
{
    /// <summary>
    /// Row renderer that PanelSoulBuy's grid uses for its ItemSoul template.
    /// </summary>
    class ItemSoulBuy : ItemRender
    {
        private Text m_name;
        private Image m_icon;
        private Text cost;
        private Text m_buyText;
        private GameObject m_costGO;

        /// <summary>
        /// Kept after each bind so that BuyItem prices and names the row's current line.
        /// </summary>
        ConfigMallLine info;
        public override void Awake()
        {
            m_name = m_tran.Find("name").GetComponent<Text>();
            m_icon = m_tran.Find("icon").GetComponent<Image>();
            cost = m_tran.Find("cost/Text").GetComponent<Text>();
            m_buyText = m_tran.Find("Buybtn/Text").GetComponent<Text>();
            m_costGO = m_tran.Find("cost").gameObject;
        }
        protected override void OnSetData(object data)
        {
            info = data as ConfigMallLine;
            m_name.text = info.Name;
            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("Icon", "mall" + info.ItemId));
            // Only the first cost entry is shown, and BuyItem quotes the same entry.
            cost.text = info.CostGroup[0].price.ToString();
            // Cleared before the state checks, because the Owned and Must have hero states set no
            // new handler and must not keep one from an earlier bind.
            UGUIEventListener.Get(this.transform.Find("Buybtn").gameObject).onClick = null;
            // ROLE and EQUIP items (hero and weapon skins, as the mall's cards read them) need the
            // hero owned with time_limit 0; a depot copy with time_limit 0 shows "Owned", a timed
            // one offers "Exchange", none offers "Buy".
            if (ItemDataManager.GetItem(info.ItemId).Type == "ROLE" || ItemDataManager.GetItem(info.ItemId).Type == "EQUIP")
            {
                // serItem is looked up by the line's HeroId and depotItem by its ItemId; a null
                // from either lookup is handled as not owned.
                var serItem = ItemDataManager.GetItemHeroByID(info.HeroId);
                var depotItem = ItemDataManager.GetDepotItem(info.ItemId);
                if (serItem != null)
                {
                    // A hero held with a nonzero time_limit blocks the purchase, the same as
                    // having no hero at all.
                    if (serItem.time_limit==0)
                    {
                        if (depotItem != null)
                        {
                            if (depotItem.time_limit == 0)
                            {
                                ExtendFuncHelper.TrySetActive(m_costGO, false);
                                m_buyText.text = "Owned";
                            }
                            else
                            {
                                ExtendFuncHelper.TrySetActive(m_costGO, true);
                                m_buyText.text = "Exchange";
                                UGUIEventListener.Get(this.transform.Find("Buybtn").gameObject).onClick = (go, eventdata) =>
                                {
                                    BuyItem();
                                };
                            }
                        }
                        else
                        {
                            ExtendFuncHelper.TrySetActive(m_costGO, true);
                            m_buyText.text = "Buy";
                            UGUIEventListener.Get(this.transform.Find("Buybtn").gameObject).onClick = (go, eventdata) =>
                            {
                                BuyItem();
                            };
                        }
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_costGO, true);
                        m_buyText.text = "Must have hero";
                    }
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_costGO, true);
                    m_buyText.text = "Must have hero";
                }
               
            }
            else
            {
                // Other item types are judged by the hero lookup alone: permanent ownership shows
                // Owned, and timed ownership or none offers Buy.
                var serItem = ItemDataManager.GetItemHeroByID(info.HeroId);
                if (serItem != null)
                {
                    if (serItem.time_limit == 0)
                    {
                        ExtendFuncHelper.TrySetActive(m_costGO, false);
                        m_buyText.text = "Owned";
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_costGO, true);
                        m_buyText.text = "Buy";
                        UGUIEventListener.Get(this.transform.Find("Buybtn").gameObject).onClick = (go, eventdata) =>
                        {
                            BuyItem();
                        };
                    }
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_costGO, true);
                    m_buyText.text = "Buy";
                    UGUIEventListener.Get(this.transform.Find("Buybtn").gameObject).onClick = (go, eventdata) =>
                    {
                        BuyItem();
                    };
                }
            }
        
        }
        private void BuyItem()
        {
            string tipcontent = string.Format("Spend {0}{1} to buy <color=cyan>{2}</color>", info.CostGroup[0].price, ItemDataManager.GetMoneyIconNameZN(info.CostGroup[0].moneytype), ItemDataManager.GetItem(info.ItemId).DispName);
            string confirm = "Confirm";
            string cancel = "Cancel";
            UIManager.ShowTipPanel(tipcontent, () =>
            {
                // money_type_index is always 1 here, whichever currency the first cost entry uses,
                // and cnt 1 buys a single copy per confirmation.
                NetLayer.Send(new tos_player_buy_mall_item
                {
                    cnt = 1,
                    mall_id = info.ID,
                    money_type_index = 1
                });
            }, null, false, true, confirm, cancel);

        }
    }
}
