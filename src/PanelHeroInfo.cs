/*
 * Shows the selected hero's base stats: a grid of its display skills, its combined health bar, and
 * its first weapon's name, clip and icon. UpdateView reads all of these from the hero and weapon
 * configs for PanelHero.SelectedHeroId, and it runs again on shop item data updates. Clicking any
 * skill opens the hero's skill info popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelHeroInfo : BasePanel
{
    private RectTransform m_tranGroup;
    private DataGrid m_dataGrid;
    private Text m_txtHp;
    private Text m_txtBullet;
    private Text m_txtName;
    private Image m_imgIcon;
    private OWHealthBar m_hpBar;

    public PanelHeroInfo()
    {
        SetPanelPrefabPath("viewHeroInfo");
    }

    public override void Init()
    {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        m_txtBullet = m_tran.Find("group/txtBullet").GetComponent<Text>();
        m_dataGrid = m_tran.Find("group/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("group/ScrollDataGrid/content/item"), typeof(SkillInfoRender));
        m_dataGrid.useLoopItems = true;
        m_dataGrid.autoSelectFirst = false;
        m_dataGrid.onItemSelected += SkillSelect;

        m_txtName = m_tran.Find("group/txtName").GetComponent<Text>();
        m_txtHp = m_tran.Find("group/txtHp").GetComponent<Text>();
        m_imgIcon = m_tran.Find("group/imgIcon").GetComponent<Image>();
        m_hpBar = m_tran.Find("group/HpBar").gameObject.AddMissingComponent<OWHealthBar>();
        m_hpBar.DeltaX = 6;
    }

    /// <summary>
    /// Any non-null selection opens PanelSkillInfo for the hero as a whole; the chosen skill itself
    /// is not passed on.
    /// </summary>
    void SkillSelect(object renderData)
    {

        if(renderData == null)
        {
            return;
        }

        ConfigHeroLine heroCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(PanelHero.SelectedHeroId);

        UIManager.PopPanel<PanelSkillInfo>(new object[] { heroCfg }, true, null, false, LayerType.POP, true, 0.5f);
    }
    public override void InitEvent()
    {
        AddEventListener("ui_shop_item_data_update", delegate { UpdateView(); });
    }

    public override void OnShow()
    {
        m_dataGrid.ClearSelectedData();
        UpdateView(true);
        m_dataGrid.ResetScrollPosition(0);
        // Dispatches hide_buy with true, then makes the info group visible.
        GameDispatcher.Dispatch("hide_buy",true);
        hideInfo(true);
    }

    /// <summary>
    /// The argument is the visibility: true shows the info group and false hides it.
    /// </summary>
    public void hideInfo(bool show)
    {
        ExtendFuncHelper.TrySetActive(m_tranGroup.gameObject, show);
    }

    void UpdateView(bool selectEquiped = false)
    {
        List<TDSSKillInfo> killinfo = new List<TDSSKillInfo>();
        ConfigHeroLine heroCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(PanelHero.SelectedHeroId);
        // AddSkillInfo skips skill ids with no skill line, so the grid can hold fewer entries than
        // SkillDispArr.
        for (int i = 0; i < heroCfg.SkillDispArr.Length; i++)
        {
            AddSkillInfo( killinfo, heroCfg.SkillDispArr[i]);
        }
        m_dataGrid.UpdateData = killinfo.ToArray();

        // Current and maximum are both the sum of health, armor and shield, so 100, 50 and 25 give
        // "175/175".
        m_txtHp.text = (heroCfg.MaxHP + heroCfg.MaxArmor + heroCfg.MaxShield) + "/" + (heroCfg.MaxHP + heroCfg.MaxArmor + heroCfg.MaxShield);
        m_hpBar.MaxHp = heroCfg.MaxHP + heroCfg.MaxArmor + heroCfg.MaxShield;
        m_hpBar.WhiteTrueHp = heroCfg.MaxHP;//白色
        m_hpBar.YellowHp = heroCfg.MaxArmor;//黄色
        m_hpBar.BlueHp = heroCfg.MaxShield;//蓝色
        m_hpBar.AddYellowHp = 0;

        // Uses the hero's weapon in slot 1.
        ConfigWeaponLine weapon = SGlobalConfig.GetHeroWeaponCfg(PanelHero.SelectedHeroId, 1);
        m_txtName.text = weapon.DispName;
        // A positive clip size shows a full clip such as "30/30" at font size 20; a clip size of
        // zero or less shows an infinity sign at size 40.
        m_txtBullet.text = weapon.ClipSize > 0 ? string.Format("{0}/{1}", weapon.ClipSize, weapon.ClipSize) : "∞";
        m_txtBullet.fontSize = 20;
        if(weapon.ClipSize <= 0)
        {
            m_txtBullet.fontSize = 40;
        }

        m_imgIcon.SetSprite(ResourceManager.LoadIcon(heroCfg.DefaultWeaponSkin));

        m_imgIcon.SetNativeSize();
    }

    void AddSkillInfo(List<TDSSKillInfo> list, int skillId)
    {
        TDSSKillInfo cfg = SGlobalConfig.skill.GetLine(skillId);
        if (cfg == null)
        {
            return;
        }
        list.Add(cfg);
    }

    public override void OnHide()
    {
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
