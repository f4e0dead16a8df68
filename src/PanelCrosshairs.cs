/*
 * Draws the battle crosshair as five line pieces, a circle or a sprite icon, chosen from the
 * weapon config row and a saved cross type setting. Init caches the pieces and their Images.
 * OnShow reads the cross type before its first call to ShowcrosshairIcon, so the branches see the
 * saved value. The cross type, weapon switch and crosshair toggle events all end in
 * ShowcrosshairIcon, which redraws the whole layout each time. m_crossHairs, m_CircleCrossImage
 * and m_CircleImg are static, so every Init overwrites them, and code that reads them through the
 * class name shares them.
 */
using UnityEngine;
using UnityEngine.UI;

class PanelCrosshairs : BasePanel
{
    /// <summary>
    /// Index order is fixed in Init: 0 right, 1 top, 2 left, 3 bottom, 4 center.
    /// </summary>
    public static RectTransform[] m_crossHairs = null;
    /// <summary>
    /// Images of m_crossHairs in the same index order; OnAimingHero recolors 0 to 3, and
    /// ShowcrosshairIcon toggles 4 by cross type.
    /// </summary>
    Image[] m_crossHairsColor = null;
    Image m_greenCrossHair = null;
    public static RectTransform m_CircleCrossImage = null;
    public static Image m_CircleImg = null;
    Image img_crosshairIcon = null;
    /// <summary>
    /// Cross type setting, compared by exact equality with 0.2f and 0.3f, so only those float
    /// values pick their layouts.
    /// </summary>
    private float m_crossType;

    public PanelCrosshairs()
    {
        SetPanelPrefabPath("crosshairs");
    }
    public override void Init()
    {
        m_crossHairs = new RectTransform[5];
        m_crossHairs[0] = m_tran.Find("right") as RectTransform;
        m_crossHairs[1] = m_tran.Find("top") as RectTransform;
        m_crossHairs[2] = m_tran.Find("left") as RectTransform;
        m_crossHairs[3] = m_tran.Find("bottom") as RectTransform;
        m_crossHairs[4] = m_tran.Find("center") as RectTransform;

        m_crossHairsColor = new Image[5];
        m_crossHairsColor[0] = m_crossHairs[0].GetComponent<Image>();
        m_crossHairsColor[1] = m_crossHairs[1].GetComponent<Image>();
        m_crossHairsColor[2] = m_crossHairs[2].GetComponent<Image>();
        m_crossHairsColor[3] = m_crossHairs[3].GetComponent<Image>();
        m_crossHairsColor[4] = m_crossHairs[4].GetComponent<Image>();

        m_CircleCrossImage = m_tran.Find("circle") as RectTransform;
        // Finds "circle" a second time to get its Image; both statics refer to the same object.
        m_CircleImg = m_tran.Find("circle").GetComponent<Image>();

        img_crosshairIcon = m_tran.Find("crosshairIcon").GetComponent<Image>();
        // The icon starts green, the same color OnAimingHero uses when not aiming at an enemy.
        img_crosshairIcon.color = Color.green;
    }

    public override void InitEvent()
    {
        AddEventListener<bool>("ui_show_crosshair", ShowcrosshairIcon);
        AddEventListener<bool>("ui_aimming_hero", OnAimingHero);

        AddEventListener<int>("game_show_gunscope", OnShowGunScope);

        // This is the one listener added straight on GameDispatcher, and OnDestroy removes it by
        // the same name and handler.
        GameDispatcher.AddEventListener<float>("UI_BATTLEPARAM_SETTING_CROSS_TYPE", changeCrossType);
        AddEventListener<int>("weapon_switch", OnSwitchWeapon);
    }

    public override void OnShow()
    {
        // Read before any ShowcrosshairIcon call, since the cross type branches depend on it.
        m_crossType = GlobalBattleParams.singleton.GetBattleParam("CrossType");
        if (HeroMain.singleton is HeroMainWidowMaker)
        {
            // A WidowMaker with weapon id 1, or with no weapon yet, gets no crosshair at all.
            // OnSwitchWeapon does not check for null.
            if (HeroMain.singleton.weaponMgr.curWeapon == null || HeroMain.singleton.weaponMgr.curWeapon.id == 1)

            {
                ShowcrosshairIcon(false);
            }
            else
            {
                ShowcrosshairIcon(true);
            }
        }
        else
        {
            ShowcrosshairIcon(true);
        }
    }
    
    /// <summary>
    /// Stores the new setting and then redraws at once with the same WidowMaker rule, so the change
    /// shows without a weapon switch.
    /// </summary>
    private void changeCrossType(float type)
    {
        m_crossType = type;
        // A WidowMaker with weapon id 1, or with no weapon yet, gets no crosshair, as in OnShow.
        if (HeroMain.singleton is HeroMainWidowMaker && (HeroMain.singleton.weaponMgr.curWeapon == null || HeroMain.singleton.weaponMgr.curWeapon.id == 1))
        {
            ShowcrosshairIcon(false);
        }
        else
        {
            ShowcrosshairIcon(true);
        }
    }

    void OnSwitchWeapon(int arg1)
    {
        if (HeroMain.singleton is HeroMainWidowMaker && HeroMain.singleton.weaponMgr.curWeapon.id == 1)
        {
            ShowcrosshairIcon(false);
        }
        else
        {
            ShowcrosshairIcon(true);
        }
    }


    public override void OnHide() {}

    public override void OnBack(){}
    
    public override void OnDestroy()
    {
        m_crossHairs = null;
        GameDispatcher.RemoveEventListener<float>("UI_BATTLEPARAM_SETTING_CROSS_TYPE", changeCrossType);
    }

    public override void Update()
    {

    }

    void OnShowGunScope(int zoomMode)
    {
    }

    /// <summary>
    /// Recolors the four arms and the icon, red on an enemy and green otherwise; the center piece
    /// at index 4 keeps its color.
    /// </summary>
    void OnAimingHero(bool isEnemy)
    {
        for (int i = 0; i < 4; i++)
        {

            m_crossHairsColor[i].color = isEnemy ? Color.red : Color.green;
        }
        img_crosshairIcon.color = isEnemy ? Color.red : Color.green;
    }

    /// <summary>
    /// 显示准心
    /// </summary>
    private void ShowcrosshairIcon(bool show)
    {
        // Scans every weapon config row for one whose HeroID and ID match the current hero config
        // and weapon. The first match decides the layout and returns, and with no match nothing is
        // changed.
        ConfigWeapon data = ConfigManager.GetConfig<ConfigWeapon>();
        foreach (ConfigWeaponLine line in data.m_dataArr)
        {
            if (line.HeroID == BattleDataCenter.singleton.heroMainCfgID && line.ID == BattleDataCenter.singleton.heroMainCurWeapon)
            {
                if (show)
                {
                    // With no CrosshairIcon the built-in shapes are used: type 0.3 shows only the
                    // circle, and any other type shows the five pieces and hides the circle.
                    if (ExtendFuncHelper.IsNullOrEmpty(line.CrosshairIcon))
                    {
                        ExtendFuncHelper.TrySetActive(img_crosshairIcon.gameObject, false);

                        if (m_crossType == 0.3f)
                        {
                            for (int i = 0; i < PanelCrosshairs.m_crossHairs.Length; i++)
                            {
                                ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_crossHairs[i].gameObject, false);
                            }
                            // The circle stays off when its width delta is negative, e.g.
                            // sizeDelta.x of -4 hides it, while 0 or more shows it.
                            if (PanelCrosshairs.m_CircleImg.rectTransform.sizeDelta.x < 0)
                            {
                                PanelCrosshairs.m_CircleImg.enabled = false;
                                ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_CircleCrossImage.gameObject, false);
                            }
                            else
                            {
                                PanelCrosshairs.m_CircleImg.enabled = true;
                                ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_CircleCrossImage.gameObject, true);
                            }
                        }
                        else
                        {
                            PanelCrosshairs.m_CircleImg.enabled = false;
                            ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_CircleCrossImage.gameObject, false);

                            for (int i = 0; i < PanelCrosshairs.m_crossHairs.Length; i++)
                            {
                                ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_crossHairs[i].gameObject, true);
                            }
                        }
                        // Types 0.2 and 0.3 hide the center piece, so type 0.2 gives four arms
                        // with no center dot.
                        if (m_crossType == 0.2f || m_crossType == 0.3f)
                        {
                            m_crossHairsColor[4].enabled = false;
                        }
                        else
                        {
                            m_crossHairsColor[4].enabled = true;
                        }
                        return;
                    }
                    // A row with a CrosshairIcon hides all five pieces and the circle, and shows
                    // that sprite from the "Role" atlas at its native size.
                    for (int i = 0; i < PanelCrosshairs.m_crossHairs.Length; i++)
                    {
                        ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_crossHairs[i].gameObject, false);
                    }
                    ExtendFuncHelper.TrySetActive(img_crosshairIcon.gameObject, true);

                    ExtendFuncHelper.SetSprite(img_crosshairIcon, ResourceManager.LoadSprite("Role", line.CrosshairIcon), "");
                    img_crosshairIcon.SetNativeSize();

                    PanelCrosshairs.m_CircleImg.enabled = false;
                    ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_CircleCrossImage.gameObject, false);
                    return;
                }
                // With show false every piece, the icon and the circle are hidden.
                for (int i = 0; i < PanelCrosshairs.m_crossHairs.Length; i++)
                {
                    ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_crossHairs[i].gameObject, false);
                }
                ExtendFuncHelper.TrySetActive(img_crosshairIcon.gameObject, false);
                PanelCrosshairs.m_CircleImg.enabled = false;
                ExtendFuncHelper.TrySetActive(PanelCrosshairs.m_CircleCrossImage.gameObject, false);
                return;
            }
        }
    }
}
