/*
 * Renders one mall entry from a ConfigMallLine, combining it with the item config and the player's
 * depot entry for the same ItemId. The entry shows a rarity-coloured name, an icon, the price with
 * its currency icon, the remaining time or count, and optional equipped and lock tags. A missing
 * mall line or item config clears the icon and texts and hides the tags before returning.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderShopItem : ItemRender
{
    private Text m_txtItemName;        // 名称
    private Image m_imgItemIcon;
    private Image m_imgMoneyIcon;
    private Text m_txtMoneyCount;
    private Text m_txtRemain;
    private Text m_txtDescribe;
    private Image m_imgSelectTag;   // 装备中的标签
    private Image m_imgLockTag;   // 锁定的标签
    

    public override void Awake()
    {
        m_txtItemName = m_tran.Find("txtName").GetComponent<Text>();                  // 名称
        m_imgMoneyIcon = m_tran.Find("money").GetComponent<Image>();     // 货币图标
        m_txtMoneyCount = m_tran.Find( "money/Text" ).GetComponent<Text>();                    // 价格
        m_txtRemain = m_tran.Find("txtRemain").GetComponent<Text>();
        m_txtDescribe = m_tran.Find("txtTip").GetComponent<Text>();
        m_imgItemIcon = m_tran.Find( "imgItem" ).GetComponent<Image>();      
        // These tags exist only on some prefabs, so each one is left null when its child is
        // absent. Later code checks the tag before using it.
        if (m_tran.Find( "imgEquipTag" )) {
            m_imgSelectTag = m_tran.Find( "imgEquipTag" ).GetComponent<Image>();
        }

        if (m_tran.Find( "imgLockTag" )) {
            m_imgLockTag = m_tran.Find( "imgLockTag" ).GetComponent<Image>();
        }
    }

    protected override void OnSetData(object data) {
        var mallData = data as ConfigMallLine;
        // Both lookups are skipped when the data is not a mall line. depotItemData can still be
        // null for items the player does not hold.
        var itemData = mallData == null ? null : ItemDataManager.GetItem( mallData.ItemId );
        var depotItemData = mallData == null ? null : ItemDataManager.GetDepotItem( mallData.ItemId );
    
        // 数据错误
        if (mallData == null || itemData == null) {
            ExtendFuncHelper.SetSprite( m_imgItemIcon, null );
            m_txtMoneyCount.text = "";
            m_txtRemain.text = "";
            m_txtDescribe.text = "";
            m_imgMoneyIcon.gameObject.TrySetActive( false );

            if (m_imgSelectTag) m_imgSelectTag.enabled = false;
            if (m_imgLockTag) m_imgLockTag.enabled = false;
            return;
        }

        // 状态相关
        if (m_imgSelectTag) {
            // The equipped tag is checked against the hero currently selected in PanelHero.
            m_imgSelectTag.enabled = ItemDataManager.IsEquiped( depotItemData, PanelHero.SelectedHeroId );
        }
        if (m_imgLockTag) {
            m_imgLockTag.enabled = ItemDataManager.IsLocked( depotItemData);
        }

        // 是否不出售
        bool isNonSale = mallData.MoneyType == EnumMoneyType.NON_SALE;
        bool isForever = ItemDataManager.IsForever( depotItemData );
        // The base price comes from the first CostGroup entry, or 0 when there are none. GetPrice
        // then derives the displayed price from the mall line and that base.
        int num = mallData.CostGroup.Length>0 ? mallData.CostGroup[0].price : 0;
        num = ItemDataManager.GetPrice( mallData, num );
        // 图标
        ExtendFuncHelper.SetSprite( m_imgMoneyIcon, ResourceManager.LoadMoneyIcon( mallData.MoneyType ) );
        m_imgMoneyIcon.SetNativeSize();
        // 数量
        m_txtMoneyCount.text = num.ToString();
        // 名称
        m_txtItemName.color = ColorUtil.GetRareColor( itemData.RareType );
        m_txtItemName.text = mallData.Name;
        // 图标
        ExtendFuncHelper.SetSprite( m_imgItemIcon, ResourceManager.LoadIcon( itemData.Icon ) );
        m_imgItemIcon.SetNativeSize();
        // 剩余时间
        if (itemData.AddRule == 1) {
            m_txtRemain.text = depotItemData == null ? "" : TimeUtil.GetRemainTimeString( depotItemData.time_limit );
        } else {
            m_txtRemain.text = depotItemData == null ? "" : TimeUtil.GetRemainCountString( depotItemData.item_cnt );
        }
        // The currency icon, together with its price child, is hidden for non-sale or permanently
        // held items. The GetMethodDesc text is shown only for non-sale entries.
        m_imgMoneyIcon.gameObject.TrySetActive( !isNonSale && !isForever);
        m_txtDescribe.enabled = isNonSale;
        m_txtDescribe.text = itemData.GetMethodDesc;
    }
}
