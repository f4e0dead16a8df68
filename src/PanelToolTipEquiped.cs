/*
 * Tooltip for an item that is already equipped. It hides the resolve button and closes on the
 * close button. The equip button is reused as a paid removal: it shows the crystal cost, asks for
 * confirmation and then sends a remove request to the server.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 已装备tips
/// </summary>
public class PanelToolTipEquiped : PanelToolTip
{
    public PanelToolTipEquiped()
    {
        SetPanelPrefabPath("tooltipEquiped");
    }

    public override void Init()
    {
        base.Init();
        Transform tran = m_tran.Find("btns/btnResolve");
        ExtendFuncHelper.TrySetActive(tran.gameObject, false);
    }

    protected override void OnBtnCloseClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    protected override void OnBtnEquip(GameObject target, PointerEventData eventData)
    {
        //脱下芯片
        ConfigChipCost config = ConfigManager.GetConfig<ConfigChipCost>();
        // The cost is looked up from the chip's star rating and the level of its first chip entry,
        // and the player sees it in the prompt before any request is sent.
        int cost = config.GetCrystalCost(m_item.GetItem<ConfigItemChipLine>().Star, m_item.Pitem.chip[0].level);
        UIManager.ShowTipPanel("Consume" + cost + "crystals to remove?", () =>
        {
            tos_player_remove_chip package = new tos_player_remove_chip();
            package.uid = m_item.Pitem.uid;
            package.group = PanelHero.SelectedHeroId;
            NetManager.Send(package);
        }, null, true, true);
    }
}
