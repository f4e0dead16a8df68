/*
 * Renders a hero tile from a ConfigHeroLine, showing the portrait, name, type icon, free badge,
 * trial badge and a degree progress ring with a level/max label. OnSetData resolves the hero's
 * item id and depot entry through ItemDataManager and calls UpdateExperice. UpdateExperice reads
 * the hero from m_renderData rather than a parameter, so it expects that field to already hold the
 * same line. The label falls back to "Locked" when degree data or config lines are missing, when
 * the hero is locked and not week free, or when it is time limited. GetMaxLevel caches the highest
 * degree Level in a static that is shared by all tiles.
 */
using UnityEngine.UI;
using UnityEngine;

public class ItemRenderHeroHead : ItemRender
{
    private Image m_imgHeadIcon;    // 头像
    private Image m_imgRectLock;   // 锁定图标
    private Image m_imgRectWeekFree;    // 周免面具
    private Image m_imgExperice;    // 限时体验面具
    private  ConfigHero m_heroConfig;
    private  ConfigItemHeroSkin m_heroSkinConfig;
    private Image m_imgHeroDegreeMax;   // 等级进度圈 
    private Image m_imgType;
    private Text m_txtProgress; // "locked"
    private Text m_txtName;
    private GameObject m_obHeroDegreeBg;
    /// <summary>
    /// Caches named child widgets and config tables once. OnSetData assumes every one of these
    /// children exists.
    /// </summary>
    public override void Awake() {
        m_imgHeadIcon = m_tran.Find( "imgHead" ).GetComponent<Image>();
        m_imgRectLock = m_tran.Find( "imgLock" ).GetComponent<Image>();
        m_imgRectWeekFree = m_tran.Find( "imgWeekFree" ).GetComponent<Image>();
        m_imgExperice = m_tran.Find( "imgUsedExperice" ).GetComponent<Image>();
        m_imgHeroDegreeMax  = m_tran.Find( "shulian" ).GetComponent<Image>();
        m_imgType =  m_tran.Find( "imgType" ).GetComponent<Image>();
        m_txtProgress = m_tran.Find( "txtProgress" ).GetComponent<Text>();
        m_heroConfig = ConfigManager.GetConfig<ConfigHero>();
        m_heroSkinConfig = ConfigManager.GetConfig<ConfigItemHeroSkin>();
        m_obHeroDegreeBg = m_tran.Find("shulianBg").gameObject;
        m_txtName = m_tran.Find( "txtName" ).GetComponent<Text>();
    }

    protected override void OnSetData(object data) {
        var heroLine = data as ConfigHeroLine;
        // The item id keys both the item config lookup and the depot entry used for the lock and
        // time-limit checks.
        int heroItemId = ItemDataManager.GetHeroItemId( heroLine.ID );
        m_txtProgress.gameObject.TrySetActive(false);

        // 头像
        int heroId = heroLine.ID;
        // The portrait is hidden up front when the hero config has no Icon. It can still be hidden
        // below, with an error logged, if the item config or the big-icon sprite is missing.
        m_imgHeadIcon.enabled = m_heroConfig.GetLine( heroId ).Icon != null;
        m_txtName.text = heroLine.DispName;
        // The sprite name is built from the hero Type, so Type 2 loads heroType_down_2.
        ExtendFuncHelper.SetSprite( m_imgType, ResourceManager.LoadSprite( "Role", "heroType_down_" + heroLine.Type ) );

        if (m_heroConfig.GetLine( heroId).Icon != null) {
            ConfigItemLine item = ItemDataManager.GetItem( heroItemId );
            if (item == null) {
                Logger.Error( "没有此英雄ItemHero配置 heroID:" + heroId );
                m_imgHeadIcon.enabled = false;
            } else {
                var sprite = ResourceManager.LoadSprite( "Icon", ItemDataManager.GetItem( heroItemId ).BigIcon );
                if ( sprite != null ) {
                    ExtendFuncHelper.SetSprite( m_imgHeadIcon, sprite );
                } else {
                    Logger.Error( "没有此英雄大图 heroId: " + heroId );
                    m_imgHeadIcon.enabled = false;
                }
            }
        }

        // 标志
        bool isWeekFree = ItemDataManager.IsWeekFree( heroId );
        // depotData can be null for heroes the player does not hold. Below, null counts as time
        // limited.
        p_item depotData = ItemDataManager.GetDepotItem( heroItemId );
        // The lock image is always turned off here. Locked heroes are shown through the "Locked"
        // label instead.
        m_imgRectLock.enabled = false;
        m_imgRectWeekFree.enabled = isWeekFree;
        
        // One badge image shows either the newcomer-free sprite or the week-free sprite. The
        // choice compares honor_quick_game with the free_hero_newer_score misc value, and the
        // sprite is set even when the badge is hidden.
        if (PlayerSystem.roleData.honor_quick_game <= ConfigMisc.GetInt("free_hero_newer_score") ) {
            ExtendFuncHelper.SetSprite(m_imgRectWeekFree, ResourceManager.LoadSprite("Common2", "iconNewFreeShop"));
        } else {
            ExtendFuncHelper.SetSprite(m_imgRectWeekFree, ResourceManager.LoadSprite("Common2", "iconweekFreeShop"));
        }
        UpdateExperice() ;

        m_txtProgress.gameObject.TrySetActive( false );
        hero_degree heroDegree = PlayerSystem.GetHeroDegree( heroId );
        // No degree record, or a locked hero that is not week free, gives "Locked" with an empty
        // ring and a hidden ring background.
        if (heroDegree == null || (ItemDataManager.IsLocked(depotData) && !isWeekFree)) {
            m_txtProgress.text = "Locked";
            m_txtProgress.gameObject.TrySetActive( true );
            m_imgHeroDegreeMax.fillAmount = 0f;
            m_obHeroDegreeBg.TrySetActive( false );
        } else {
            ConfigHeroDegreeLine heroDegreeMaxLevelLine = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeById( heroId, heroDegree.degree );
            // Both lines are looked up for the same id and degree, and both must exist. Only the
            // second line's Level is displayed.
            ConfigHeroDegreeLine heroDegreeLine = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeByIdTest( heroId, heroDegree.degree );
            m_imgHeroDegreeMax.fillAmount = 0f;
            // A missing depot entry or any nonzero time_limit counts as time limited, which shows
            // "Locked" instead of progress.
            bool isLimitTime = (depotData == null || depotData.time_limit != 0);
            int maxLevel = ConfigManager.GetConfig<ConfigHeroDegree>().GetHeroMaxLv();
            if (heroDegreeMaxLevelLine == null || heroDegreeLine == null) {
                m_txtProgress.text = "Locked";
                m_imgHeroDegreeMax.fillAmount = 0f;
                m_txtProgress.gameObject.TrySetActive( true );
                m_obHeroDegreeBg.TrySetActive( false );
            } else {
                if (heroDegree.degree < maxLevel) {
                    if (isLimitTime) {
                        m_txtProgress.text = "Locked";
                        m_txtProgress.gameObject.TrySetActive( true );
                        m_imgHeroDegreeMax.fillAmount = 0f;
                        m_obHeroDegreeBg.TrySetActive( false );
                    } else {
                        // Progress is Level over the global maximum, so level 3 of 10 shows "3/10"
                        // and fills 0.3 of the ring.
                        m_txtProgress.text = heroDegreeLine.Level + "/" + GetMaxLevel();
                        m_imgHeroDegreeMax.fillAmount = ( float )heroDegreeLine.Level / ( float )GetMaxLevel();
                        m_obHeroDegreeBg.TrySetActive( true );
                        m_txtProgress.gameObject.TrySetActive( true );
                    }
                } else {
                    if (isLimitTime) {
                        m_txtProgress.text = "Locked";
                        m_txtProgress.gameObject.TrySetActive( true );
                        m_imgHeroDegreeMax.fillAmount = 0f;
                        m_obHeroDegreeBg.TrySetActive( false );
                    } else {
                        m_txtProgress.text = heroDegreeLine.Level + "/" + GetMaxLevel();
                        m_imgHeroDegreeMax.fillAmount = ( float )heroDegreeLine.Level / ( float )GetMaxLevel();
                        m_obHeroDegreeBg.TrySetActive( true );
                        m_txtProgress.gameObject.TrySetActive( true );
                    }
                }
            }
        }
    }

    /// <summary>
    /// The trial badge shows only when the hero's item is missing or time limited and its
    /// experience end stamp is still after the current time. A hero whose item has time_limit 0
    /// hides the badge at once.
    /// </summary>
    public void UpdateExperice() {
        var heroLine = this.m_renderData as ConfigHeroLine;
        var heroItem = ItemDataManager.GetItemHeroByID( heroLine.ID );
        if (heroItem != null && heroItem.time_limit == 0) {
            m_imgExperice.gameObject.TrySetActive( false );
            return;
        }
        
        if (heroItem == null || heroItem.time_limit != 0) {
            int heroId = heroLine.ID;
            // This is the experience end stamp minus the current stamp; zero or less hides the
            // badge.
            var remainTime = ItemDataManager.GetExperienceTime( heroId ) - TimeUtil.GetNowTimeStamp();
            if (remainTime > 0) {
                m_imgExperice.gameObject.TrySetActive( true );
            } else {
                m_imgExperice.gameObject.TrySetActive( false );
            }
    
        } else {
            m_imgExperice.gameObject.TrySetActive( false );
        }
    }

    /// <summary>
    /// -1 means not yet computed. Once set, the value is reused by every tile.
    /// </summary>
    static int m_iMaxLevel = -1;
    static int GetMaxLevel() {
        if (m_iMaxLevel != -1) return m_iMaxLevel;
        ConfigHeroDegreeLine[] arr = ConfigManager.GetConfig<ConfigHeroDegree>().m_dataArr;
        // Scans all degree config lines and keeps the largest Level. If the table is empty, the
        // value stays -1 and is recomputed on the next call.
        for (int i = 0; i < arr.Length; i++) {
            if (arr[i].Level > m_iMaxLevel) m_iMaxLevel = arr[i].Level;
        }
        return m_iMaxLevel;
    }
}
