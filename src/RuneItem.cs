/*
 * Draws one rune slot in a page. Set caches the icon, lock, check, choose and two text children
 * and puts the slot into a starting state chosen by isDefault. SetIndex asks RuneDataManager for
 * the slot's state, toggles the children to match and loads sprites from the Rune atlas in a
 * colour that cycles with the slot index. setClick only shows or hides the selection mark.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RuneItem
{
    private GameObject m_go;
    private Image m_icon;
    private Image m_lock;
    private Image m_check;
    private Image m_choose;
    private Text m_text;
    private Text m_textDown;
    public void Set(GameObject go, bool isDefault, string color)
    {
        m_go = go;
        Transform tran = go.transform;
        m_icon = tran.Find("Icon").GetComponent<Image>();
        m_lock = tran.Find("Lock").GetComponent<Image>();
        m_check = tran.Find("Check").GetComponent<Image>();
        m_choose = tran.Find("choose").GetComponent<Image>();
        m_text = tran.Find("Text").GetComponent<Text>();
        m_textDown = tran.Find("text_down").GetComponent<Text>();
        ExtendFuncHelper.TrySetActive(m_icon.gameObject, false);
        // Lock and check start as opposites driven by isDefault; the icon, both texts and the
        // choose mark start hidden.
        ExtendFuncHelper.TrySetActive(m_lock.gameObject, !isDefault);
        ExtendFuncHelper.TrySetActive(m_text.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_textDown.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_check.gameObject, isDefault);
        ExtendFuncHelper.TrySetActive(m_choose.gameObject, false);
    }


    public void setClick(bool isChoose)
    {
        ExtendFuncHelper.TrySetActive(m_choose.gameObject, isChoose);
    }
    public void SetIndex(int pageID, int index)
    {
        var state = RuneDataManager.GetRunePageIndexState(pageID, index);
        // The colour index cycles with the slot: index 1 gives 0 and 2 gives 1, while 3 gives −1,
        // which falls back to 2; index 4 gives 0 again.
        var colorIndex = index % 3 - 1 >= 0 ? index % 3 - 1 : 2;
        var color = RuneDataManager.CONST_COLOR[colorIndex];
        switch (state)
        {
            case RuneState.LOCK:
                // Locked slots up to two above the player's level show their unlock level; at
                // level 10, slots up to 12 do.
                if (index <= PlayerSystem.roleData.level + 2)
                {
                    ExtendFuncHelper.TrySetActive(m_textDown.gameObject, true);
                    m_textDown.text = index + " Lv to open";
                }
                else if (index == PlayerSystem.roleData.level + 3 && RuneDataManager.GoldOpenIndex.Contains(PlayerSystem.roleData.level + 1) && RuneDataManager.GoldOpenIndex.Contains(PlayerSystem.roleData.level + 2))
                {
                    // Slot level+3 also shows its level, but only when both level+1 and level+2
                    // are in GoldOpenIndex; at level 10 that means slot 13, which needs 11 and 12.
                    ExtendFuncHelper.TrySetActive(m_textDown.gameObject, true);
                    m_textDown.text = index + " Lv to open";
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_textDown.gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_text.gameObject, false);
                }
                ExtendFuncHelper.TrySetActive(m_icon.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_check.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_lock.gameObject, true);
                ExtendFuncHelper.SetSprite(m_lock, ResourceManager.LoadSprite("Rune", "lock_" + color), "");
                break;
            case RuneState.EMPTY:
                ExtendFuncHelper.TrySetActive(m_text.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_textDown.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_lock.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_check.gameObject, true);
                ExtendFuncHelper.TrySetActive(m_icon.gameObject, false);
                ExtendFuncHelper.SetSprite(m_check, ResourceManager.LoadSprite("Rune", "bg_" + color + "_down"), "");
                break;
            case RuneState.NEED_BUY:
                ExtendFuncHelper.TrySetActive(m_textDown.gameObject, true);
                m_textDown.text = index + " Lv to open";
                ExtendFuncHelper.TrySetActive(m_text.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_lock.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_icon.gameObject, true);
                // NEED_BUY shows a purchasable icon at its sprite's native size together with the
                // unlock-level text.
                ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("Rune", "can_buy_" + color), "");
                m_icon.SetNativeSize();
                ExtendFuncHelper.TrySetActive(m_check.gameObject, true);
                ExtendFuncHelper.SetSprite(m_check, ResourceManager.LoadSprite("Rune", "bg_" + color + "_down"), "");
                break;
            case RuneState.EQUIP:
                // The equipped rune's RareType picks the icon sprite, which is named
                // colour_RareType.
                var equipPaper = RuneDataManager.GetItemRuneByEquipIndex(pageID, index).RareType;
                ExtendFuncHelper.TrySetActive(m_text.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_textDown.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_lock.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_icon.gameObject, true);
                // With RareType 0 the icon is shown but keeps its previous sprite and size.
                // Otherwise the fixed 67×58 size replaces any native size that NEED_BUY left on
                // this object.
                if (equipPaper != 0)
                {
                    ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("Rune", color + "_" + equipPaper), "");
                    m_icon.rectTransform.sizeDelta = new Vector2(67, 58);
                }
                ExtendFuncHelper.TrySetActive(m_check.gameObject, true);
                ExtendFuncHelper.SetSprite(m_check, ResourceManager.LoadSprite("Rune", "bg_" + color + "_down"), "");
                break;
            // NONE draws the same as EMPTY: only the coloured check background shows.
            case RuneState.NONE:
                ExtendFuncHelper.TrySetActive(m_text.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_textDown.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_lock.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_icon.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_check.gameObject, true);
                ExtendFuncHelper.SetSprite(m_check, ResourceManager.LoadSprite("Rune", "bg_" + color + "_down"), "");
                break;
        }
    }
}
