/*
 * Shows the hero roster as a grid of heads, filtered by a tab bar for all heroes or one of four
 * hero types. OnItemClick rebuilds the grid from the hero config whenever the tab changes.
 * Selecting a head hands it to PanelShop.ShowSelectHero. When shown with a config parameter, the
 * panel passes that hero, hero skin or weapon skin straight to the same handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelHeroList : BasePanel
{
    private DataGrid m_dataGrid;
    private Tabbar m_tabbar;

    public PanelHeroList()
    {
        SetPanelPrefabPath("heros");
    }

    public override void Init()
    {
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item"), typeof(ItemRenderHeroHead));

        m_tabbar = m_tran.Find("viewHeroType/group/types").gameObject.AddComponent<Tabbar>();
        // Tab names other than "all" are parsed as the hero Type they filter on.
        m_tabbar.AddTab("all");
        m_tabbar.AddTab("1");
        m_tabbar.AddTab("2");
        m_tabbar.AddTab("3");
        m_tabbar.AddTab("4");
    }

    public override void InitEvent()
    {
        m_dataGrid.onItemSelected += OnHeroSelected;
        m_tabbar.onTabChange += OnItemClick;
    }

    private void OnItemClick(string obj)
    {
        ConfigHero configHero = ConfigManager.GetConfig<ConfigHero>();
        var ar = new System.Collections.Generic.List<ConfigHeroLine>();
        for (int index = 1; index <= configHero.m_dataArr.Length; index++)
        {
        
            // Only lines with an ID of at least 1001 and IsHero set are listed; tab "3" then keeps
            // those whose Type is 3.
            if(configHero.m_dataArr[index -1].ID >= 1001 && configHero.m_dataArr[index - 1].IsHero)
            {
              
                if (obj == "all" || int.Parse(obj) == configHero.m_dataArr[index - 1].Type)
                {
                    ar.Add(configHero.m_dataArr[index -1]);
                }
            }
        }
        m_dataGrid.Data = ar.ToArray();
        // Scrolls back to the top after each filter change.
        m_dataGrid.verticalPos = 0;
    }

    void OnHeroSelected(object renderData)
    {
        PanelShop panelShop = UIManager.GetPanel<PanelShop>();
        panelShop.ShowSelectHero(renderData);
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
        m_tabbar.ShowTab(0);
        // Without a parameter, the first listed hero becomes PanelHero.SelectedHeroId.
        if (!HasParams(1))
        {
            m_dataGrid.ResetScrollPosition(0);
            if(m_dataGrid.Data != null)
            {
                PanelHero.SelectedHeroId = (m_dataGrid.Data[0] as ConfigHeroLine).ID;
            }
        }
        else
        {
            //如果第一个参数是英雄配置,那么点击到选择面板弹出该英雄
            if (m_params[0] is ConfigHeroLine)
            {
                ConfigHeroLine hConfig = m_params[0] as ConfigHeroLine;
                OnHeroSelected(hConfig);
            }
            else if (m_params[0] is ConfigItemHeroSkinLine)
            {
                ConfigItemHeroSkinLine hConfig = m_params[0] as ConfigItemHeroSkinLine;
                OnHeroSelected(hConfig);
            }
            else if (m_params[0] is ConfigItemWeaponSkinLine)
            {
                ConfigItemWeaponSkinLine hConfig = m_params[0] as ConfigItemWeaponSkinLine;
                OnHeroSelected(hConfig);
            }
        }
    }
    public override void Update()
    {
    }


    /// <summary>
    /// Refreshes the grid rows after a mall purchase reply.
    /// </summary>
    void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        m_dataGrid.UpdateView();
    }

    public void ClearParam()
    {
        // Drops the parameters stored for OnShow so they are not used again.
        m_params = null;
    }
}
