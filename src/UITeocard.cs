/*
 * Fills a recharge offer card from a TDRecharge. The card shows the item's name, icon and price, a
 * recommend mark, a first-purchase bonus icon and a text for any extra vouchers. Awake looks up
 * the widgets once, and OnSetData fills them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class UITeocard : ItemRender
{
    private TDRecharge m_recharge;

    /// <summary>
    /// 道具图片
    /// </summary>
    public Image item_img;

    /// <summary>
    /// 额外产出图标
    /// </summary>
    public Image extra_ico;

    /// <summary>
    /// 推荐标记
    /// </summary>
    public Image mark_ico;

    /// <summary>
    /// 道具名称
    /// </summary>
    public Text name_txt;

    /// <summary>
    /// 额外产出文本
    /// </summary>
    public Text extra_txt;

    /// <summary>
    /// 消费文本
    /// </summary>
    public Text cost_txt;

    /// <summary>
    /// 组件初始化
    /// </summary>
    public override void Awake()
    {
        item_img = base.transform.Find("item_img").GetComponent<Image>();
        extra_ico = base.transform.Find("extra_ico").GetComponent<Image>();
        mark_ico = base.transform.Find("mark_ico").GetComponent<Image>();
        name_txt = base.transform.Find("name_txt").GetComponent<Text>();
        extra_txt = base.transform.Find("extra_txt").GetComponent<Text>();
        cost_txt = base.transform.Find("buy_btn/Text").GetComponent<Text>();
    }

    /// <summary>
    /// 渲染数据
    /// </summary>
    protected override void OnSetData(object _)
    {
        // The parameter is ignored in favour of m_renderData. A list uses its first element, and
        // an empty list throws here. Any other type becomes null, and the method returns without
        // changing the widgets.
        m_recharge = m_renderData is List<TDRecharge> ? (m_renderData as List<TDRecharge>)[0] : m_renderData as TDRecharge;
        if (m_recharge == null) return;

        mark_ico.enabled = m_recharge.Recommend == 1;
        // The bonus icon shows only if the offer has a positive first-buy bonus and the player has
        // not yet recharged this ID.
        extra_ico.enabled = m_recharge.FirstbuyAdd > 0 && Game.PlayerProxy.HasNotRecharged(m_recharge.ID);
        name_txt.text = m_recharge.Name;
        ExtendFuncHelper.SetSprite(item_img, ResourceManager.LoadIcon(m_recharge.Icon));
        item_img.SetNativeSize();
        // Example: AdditionalVounch 50 gives "Send50Voucher", with no spaces; 0 or less clears the
        // text.
        extra_txt.text = m_recharge.AdditionalVounch > 0 ? "Send" + m_recharge.AdditionalVounch + "Voucher" : "";
        // PlatformCost is shown as-is after a dollar sign.
        cost_txt.text = "$" + m_recharge.PlatformCost;
    }

}
