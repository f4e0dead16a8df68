/*
 * Drives the tab strip on the hero screen. It builds a Tabbar with six named tabs and maps each
 * tab click to a group view that the parent panel shows. It also fills the tab labels with
 * owned/total counts for PanelHero.SelectedHeroId, and UpdateView reruns when shop data or the
 * default role changes. Other panels steer it through "switch_hero_title", which sets the weapon
 * and skin toggles, and "ui_hero_buy_item", which opens the skin view with the bought item. OnShow
 * reads m_params to open a specific view, and OnHide clears them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common;
using UnityEngine.EventSystems;

public class PanelHeroTitle : BasePanel
{
    private RectTransform m_tranGroup;
    private Text m_txtSkinCount;
    private Text m_txtWeapon;
    private Text m_txtWeaponCount;
    private Text m_txtEffect;
    private Text m_txtEffectCount;
    private Text m_txtSkill;
    private Text m_txtSkillCount;
    private Text m_txtChip;
    private Tabbar m_tabbar;
    private Toggle m_weapon;
    private Toggle m_skin;
    private Text m_txtTotal;

    public PanelHeroTitle()
        : base()
    {
        SetPanelPrefabPath("viewHeroTitle");
    }

    public override void Init()
    {
        // The order of these AddTab calls sets the tab positions, and OnShow later calls
        // ShowTab(0).
        m_tabbar = m_tran.Find("group/titles").gameObject.AddComponent<Tabbar>();
        m_tabbar.AddTab("info");
        m_tabbar.AddTab("skin");
        m_tabbar.AddTab("weapon");
        m_tabbar.AddTab("effect");
        m_tabbar.AddTab("skill");
        m_tabbar.AddTab("chip");

        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        // These paths are relative to the prefab loaded from "viewHeroTitle". If a child is
        // renamed, Find returns null and the GetComponent call throws.
        m_txtSkinCount = m_tran.Find("group/titles/skin/txtCount").GetComponent<Text>();
        m_txtWeapon = m_tran.Find("group/titles/weapon/txtDesc").GetComponent<Text>();
        m_txtWeaponCount = m_tran.Find("group/titles/weapon/txtCount").GetComponent<Text>();
        m_txtEffect = m_tran.Find("group/titles/effect/txtDesc").GetComponent<Text>();
        m_txtEffectCount = m_tran.Find("group/titles/effect/txtCount").GetComponent<Text>();
        m_txtSkill = m_tran.Find("group/titles/skill/txtDesc").GetComponent<Text>();
        m_txtSkillCount = m_tran.Find("group/titles/skill/txtCount").GetComponent<Text>();
        m_txtChip = m_tran.Find("group/titles/chip/txtCount").GetComponent<Text>();
        m_txtTotal = m_tran.Find("group/txtTotal").GetComponent<Text>();
        // The weapon and skin Toggles are held directly so that SwitchTitle can set them without
        // going through the Tabbar.
        m_weapon = m_tran.Find("group/titles/weapon").GetComponent<Toggle>();
        m_skin = m_tran.Find("group/titles/skin").GetComponent<Toggle>();
    }

    public override void InitEvent()
    {
        // OnItemClick compares the received string against the names registered in Init.
        m_tabbar.onTabClick += new Action<string>(OnItemClick);
        // Both data events recompute every count, because ownership or the default role may have
        // changed.
        AddEventListener("ui_shop_item_data_update", UpdateView);
        AddEventListener("proxy_player_default_role_updated", UpdateView);
        AddEventListener("ui_bubble_change", UpdateBubble);
        // Lets the weapon and skin views sync these toggles, for example PanelHeroWeapon.OnShow
        // dispatches "weapon".
        this.AddEventListener<string>("switch_hero_title", SwitchTitle);
        this.AddEventListener<ConfigItemLine>("ui_hero_buy_item", afterBuyHero);
    }
    /// <summary>
    /// Only a bought hero line (ConfigItemHeroLine) opens the skin view, with the bought item as
    /// its single parameter; other item kinds are ignored. The parent must be a PanelHero for the
    /// call to work.
    /// </summary>
    public void afterBuyHero(ConfigItemLine data)
    {
        ConfigItemHeroLine roleData = data as ConfigItemHeroLine;
        if (roleData != null)
        {
            (this.ParentPanel as PanelHero).ShowGroupView<PanelHeroSkin>(new object[] { data });
        }
    }
    void UpdateBubble()
    {
        // Anchors the "NewChips" bubble on the chip tab. It runs on show and on every
        // "ui_bubble_change".
        GameCore.BubbleManager.ShowBubble("NewChips", m_tran.Find("group/titles/chip"));
    }


    /// <summary>
    /// "skin" and "info" both open PanelHeroSkin. Those two branches have no return, but no later
    /// name can also match, so each click opens one view at most.
    /// </summary>
    void OnItemClick(string name)
    {
        if (name == "skin")
        {
            ParentPanel.ShowGroupView<PanelHeroSkin>();
        }
        if (name == "info")
        {
            ParentPanel.ShowGroupView<PanelHeroSkin>();
        }
        if (name == "weapon")
        {
            ParentPanel.ShowGroupView<PanelHeroWeapon>();
            return;
        }
        if (name == "effect")
        {
            ParentPanel.ShowGroupView<PanelHeroEffect>();
            return;
        }
        if (name == "skill")
        {
            ParentPanel.ShowGroupView<PanelHeroSkill>();
            return;
        }
        if (name == "chip")
        {
            ParentPanel.ShowGroupView<PanelHeroChip>();
        }
    }
    /// <summary>
    /// Only "skin" and "weapon" are handled, and any other name leaves both toggles as they are.
    /// </summary>
    public void SwitchTitle(string name)
    {
        if(name=="skin")
        {
            m_weapon.isOn = false;
            m_skin.isOn = true;
        }
        if(name=="weapon")
        {
            m_weapon.isOn = true;
            m_skin.isOn = false;
        }
    }
    public override void OnShow()
    {
        UpdateBubble();
        UpdateView();
        // Resets to the first tab and the parent's default property state before any parameter is
        // honoured, so a parameter-driven view opens on top of that state.
        m_tabbar.ShowTab(0);
        (this.ParentPanel as PanelHero).SetPropVisible(false);
        (this.ParentPanel as PanelHero).ShowPropTab(0);
        // The type of the first parameter picks the view. Hero skin, hero item and hero config
        // lines open PanelHeroSkin, while a weapon skin line opens PanelHeroWeapon. The whole
        // m_params array is forwarded so that view receives the same item.
        if (HasParams(1))
        {
            if (m_params[0] is ConfigItemHeroSkinLine)
            {
                (this.ParentPanel as PanelHero).ShowGroupView<PanelHeroSkin>(m_params);
            }
            if (m_params[0] is ConfigItemHeroLine || m_params[0] is ConfigHeroLine)
            {
                (this.ParentPanel as PanelHero).ShowGroupView<PanelHeroSkin>(m_params);
            }
            if (m_params[0] is ConfigItemWeaponSkinLine)
            {
                (this.ParentPanel as PanelHero).ShowGroupView<PanelHeroWeapon>(m_params);
            }
        }
    }

    /// <summary>
    /// Sums per-category owned and total counts into the total label. Example: with 3 of 5 skins, 2
    /// of 4 weapons and 4 chips, nowCount is 3+1+4=8 and allCount is 5+3+6=14.
    /// </summary>
    private void UpdateView()
    {
        int allCount = 0,nowCount = 0;
        int count = 0;
        //头
        List<ConfigMallLine> items = ItemDataManager.GetMallItemsByItemType("ROLE", "ALL", out count, PanelHero.SelectedHeroId);
        m_txtSkinCount.text = count + "/" + items.Count;
        nowCount += count;
        allCount += items.Count;

        ConfigMallLine itemm;
        p_item hero_skin = ItemDataManager.GetHeroSkin(PanelHero.SelectedHeroId);
        if (hero_skin != null)
        {
            itemm = ItemDataManager.GetMallItem(hero_skin.item_id);
        }

        //武器
        int[] weapons = ConfigManager.GetConfig<ConfigHero>().GetLine(PanelHero.SelectedHeroId).Weapons;
        items = ItemDataManager.GetMallItemsByItemIdArr(weapons, out count);
        m_txtWeaponCount.text = count + "/" + items.Count;
        // Weapons add one less to each running total than the weapon label shows: 2/4 on the label
        // contributes 1 and 3.
        nowCount += (count-1);
        allCount += (items.Count-1);

        p_item weapon_skin = ItemDataManager.GetHeroWeaponSkin(PanelHero.SelectedHeroId);
        // If no weapon skin is equipped, or its mall line is not found, the weapon name label is
        // cleared.
        if (weapon_skin == null)
        {
            m_txtWeapon.text = "";
        }
        else
        {
            itemm = ItemDataManager.GetMallItem(weapon_skin.item_id);
            if (itemm != null)
                m_txtWeapon.text = itemm.Name;
            else
                m_txtWeapon.text = "";
        }

        // Each of the six chip slots counts as filled when its value is above zero, and the chip
        // total is fixed at six. chips must not be null here.
        p_group_equip_list chips = ItemDataManager.GetHeroEquips(PanelHero.SelectedHeroId);
        count = 0;
        if (chips.CHIP01 > 0)
        {
            count++;
        }
        if (chips.CHIP02 > 0)
        {
            count++;
        }
        if (chips.CHIP03 > 0)
        {
            count++;
        }
        if (chips.CHIP04 > 0)
        {
            count++;
        }
        if (chips.CHIP05 > 0)
        {
            count++;
        }
        if (chips.CHIP06 > 0)
        {
            count++;
        }

        m_txtChip.text = count + "/6";
        nowCount += count;
        allCount += 6;

        m_txtTotal.text = nowCount + "/" + allCount + "Total unlocked";

        bool isDef = ItemDataManager.IsHeroDefault(PanelHero.SelectedHeroId);
    }

    public override void OnHide()
    {
        // Clearing the parameters keeps the next OnShow from reopening the view for a stale
        // parameter.
        m_params = null;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
