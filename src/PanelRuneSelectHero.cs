/*
 * Lists the heroes the player can pick and reports the pick by event. OnShow keeps the ConfigHero
 * lines whose ID is at least 1001 and whose IsHero is set, orders them by Type and then ID, and
 * hands them to the grid. A click dispatches "ui_rune_select_hero" with the hero ID. This panel
 * listens for that same event and hides itself, so the list closes once the listeners have the
 * choice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TheAnswer.UI;

public class PanelRuneSelectHero : BasePanel
{
    DataGrid heroGrid;
    public PanelRuneSelectHero()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneSelectHero");
        AddPreLoadRes("UI/Rune/PanelRuneSelectHero", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {
        heroGrid = m_tran.Find("Heros/content").gameObject.AddComponent<DataGrid>();
        // Nothing is selected when the list is filled, so no event goes out until the user clicks
        // an item.
        heroGrid.autoSelectFirst = false;
        heroGrid.SetItemRender(m_tran.Find("Heros/btnHero"), typeof(ItemRuneSelectHero));
        heroGrid.useClickEvent = true;
        heroGrid.onItemSelected = OnItemSelected;
    }

    private void OnItemSelected(object renderData)
    {
        ConfigHeroLine line = renderData as ConfigHeroLine;
        // PanelRuneRecommend also listens for this event and takes the ID as its selected hero.
        GameDispatcher.Dispatch<int>("ui_rune_select_hero", line.ID);
    }

    public override void InitEvent()
    {
        m_tran.Find("btnClose").Get().Add((go, eventData) =>
        {
            HidePanel();
        });
        AddEventListener<int>("ui_rune_select_hero", (int heroID) =>
        {
            HidePanel();
        });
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
        ConfigHero cfg = ConfigManager.GetConfig<ConfigHero>();
        List<ConfigHeroLine> list = new List<ConfigHeroLine>();
        // i starts at 1, so i - 1 covers every index of m_dataArr.
        for (int i = 1; i <= cfg.m_dataArr.Length; i++)
        {
            ConfigHeroLine line = cfg.m_dataArr[i - 1];
            if (line.ID >= 1001 && line.IsHero)
            {
                list.Add(line);
            }
        }

        list.Sort((a, b) => {
            // For example, a Type 1 line sorts before a Type 2 line, and within one Type the
            // smaller ID comes first.
            return a.Type != b.Type ? a.Type - b.Type : a.ID - b.ID;
        });

        heroGrid.Data = list.ToArray();
    }
    public override void Update()
    {
    }

}
