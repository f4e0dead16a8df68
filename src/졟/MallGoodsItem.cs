/*
 * Renders one mall entry from a ConfigMallLine. It looks up the item config to set the icon and
 * its scale, shows the first cost price, and then chooses between the cost text and a status text.
 * IsOwned counts an item as owned when its config type is one of two types, its AddRule is not 4,
 * and a depot item exists whose remaining-time type is 0. CanBuy combines that result with
 * IsLimitReached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace 졟
{
    internal class MallGoodsItem : ItemRender
    {
        private ConfigMallLine m_config;

        public Image item_img;
        public Text item_txt;
        public Image mark_img;
        public Text cost_txt;
        public Text status_txt;
        public override void Awake()
        {
            item_img = this.transform.Find("item_img").GetComponent<Image>();
            mark_img = this.transform.Find("mark_img").GetComponent<Image>();
            item_txt = this.transform.Find("item_txt").GetComponent<Text>();
            cost_txt = this.transform.Find("cost_txt").GetComponent<Text>();
            status_txt = this.transform.Find("status_txt").GetComponent<Text>();
        }
        protected override void OnSetData(object data)
        {
            m_config = data as ConfigMallLine;
            if (m_config == null)
            {
                return;
            }
            // The item lookup can return null; the scale branch and the icon line below both
            // tolerate that.
            ConfigItemLine itemLine = ItemDataManager.GetItem(m_config.ItemId);
            // Icons of these three subtypes are shrunk to 70%. Every other case, including a
            // missing item line, resets the scale to 1, so a reused row keeps no earlier scale.
            if (itemLine != null && (itemLine.SubType == 졶.졀.젣젳 || itemLine.SubType == 졶.졀.젣젫 || itemLine.SubType == 졶.졀.젣제))
            {
                item_img.rectTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            else
            {
                item_img.rectTransform.localScale = Vector3.one;
            }

            if (itemLine != null)
            {
                ExtendFuncHelper.SetSprite(item_img, ResourceManager.LoadIcon(itemLine.Icon), itemLine.SubType);
            }
            // This runs even when no new sprite was set, so the image then takes the native size
            // of the previous sprite.
            item_img.SetNativeSize();
            item_txt.text = m_config.Name;
            // Only the first cost entry is shown, and a null CostGroup shows a price of 0.
            var cost = m_config.CostGroup != null ? m_config.CostGroup[0] : null;
            if (cost != null)
            {
                cost_txt.text = cost.price.ToString();
                mark_img.gameObject.TrySetActive(true);
                ExtendFuncHelper.TrySetActive(mark_img.gameObject, false);
            }
            else
            {
                cost_txt.text = "0";
                ExtendFuncHelper.TrySetActive(mark_img.gameObject, false);
            }
            // Ownership takes priority over the purchase limit: the cost is hidden and the status
            // text reads Owned.
            if (IsOwned())
            {
                ExtendFuncHelper.TrySetActive(cost_txt.gameObject, false);
                status_txt.text = "Owned";
                ExtendFuncHelper.TrySetActive(status_txt.gameObject, true);
            }
            else
            {
                var isBought = IsLimitReached();
                ExtendFuncHelper.TrySetActive(cost_txt.gameObject, !isBought);
                ExtendFuncHelper.TrySetActive(status_txt.gameObject, isBought);
                if (isBought)
                {
                    // Both numbers are LimitAmount; a limit of 3 gives "Bought today:3/3".
                    status_txt.text = "Bought today:" + m_config.LimitAmount + "/" + m_config.LimitAmount;
                }
            }
        }
        private bool IsOwned()
        {
            p_item depotItem = ItemDataManager.GetDepotItem(m_config.ItemId);
            ConfigItemLine itemLine = ItemDataManager.GetItem(m_config.ItemId);
            if (itemLine != null && (itemLine.Type == 졶.졀.젣좇 || itemLine.Type == 졶.졀.젣졯))
            {
                // Items whose AddRule is 4 are never reported as owned.
                if (itemLine.AddRule != 4)
                {
                    return depotItem != null && TimeUtil.GetRemainTimeType(depotItem.time_limit) == 0;
                }
            }
            return false;
        }

        public bool CanBuy()
        {
            return !IsLimitReached() && !IsOwned();
        }

        private bool IsLimitReached()
        {
            return false;
        }
    }
}
