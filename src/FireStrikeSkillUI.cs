/*
 * Charge indicator for FireStrikeSkill. On prefab load it is parented under the battle panel's
 * shoot node, or hidden if the panel is another type, then gets a charge effect and starts hidden.
 * Each time it is shown, the effect's sorting order is refreshed.
 */
using UnityEngine;

internal class FireStrikeSkillUI : SkillUIBase
{
    private Transform m_effectBasePoint;
    private UIEffect m_Effect;
    public override void Release()
    {
        base.Release();
        if (m_Effect != null)
        {
            m_Effect.Destroy();
        }
    }

    public override void Show(bool a)
    {
        base.Show(a);
        if (a && m_Effect != null && m_Effect.m_goEffect != null)
        {
            // Makes sure a SortingOrderRenderer exists. A ForceOrder of int.MaxValue leaves its
            // order unforced, and RebuildAll is run in either case.
            var order = m_Effect.m_goEffect.AddMissingComponent<SortingOrderRenderer>();
            if (m_Effect.ForceOrder != int.MaxValue)
            {
                order.ForceOrder = m_Effect.ForceOrder;
            }
            SortingOrderRenderer.RebuildAll();
        }
    }

    protected override void OnLoadedUIPrefab(GameObject a)
    {
        base.OnLoadedUIPrefab(a);
        if (!m_released)
        {
            Transform temp = this.m_uiGO.transform;
            PanelSBattle panelsBattle = m_basePanel as PanelSBattle;
            if (panelsBattle != null)
            {
                temp.SetParent(panelsBattle.goShoot.transform, false);
                ExtendFuncHelper.ResetLocal(temp);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(this.m_uiGO, false);

            }
            m_Effect = UIEffect.ShowEffect(temp, "UI_laiyinhate_lieyandaji_chongneng", false);
            // Starts hidden; FireStrikeSkill.Update shows it when the cooldown ends.
            Show(false);
        }
    }
}
