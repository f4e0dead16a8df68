/*
 * Shows a chip through an Item component added in Awake. The bubble image is turned on only when
 * the chip's uid is in the new-chip list; null data turns it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderShopChip : ItemRender
{
    private Item m_item;
    private Image m_bg;

    public override void Awake()
    {
        m_item = m_tran.Find("imgItem").gameObject.AddComponent<Item>();
        m_bg = m_tran.Find("imgBubble").GetComponent<Image>();
    }

    protected override void OnSetData(object data)
    {
        var itemData = data as p_item;
        m_item.SetPitem(itemData, 0);
        m_bg.enabled = itemData != null && ItemDataManager.m_newChipList.Contains(itemData.uid);
    }
}
