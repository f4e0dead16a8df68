/*
 * Hero variant of PanelGetRune: same grid and row renderer, its own prefab, filled with type 3
 * guide rows.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelGetHero:PanelGetRune
{
    public PanelGetHero()
    {
        SetPanelPrefabPath("getHero");
    }


   public override void OnShow()
   {
       grid.Data = ConfigManager.GetConfig<ConfigResourceGuide>().GetArrByType("3").ToArray();
   }
}
