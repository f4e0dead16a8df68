/*
 * Shows a kill broadcast: the item used, the killer and the victim with their names, a title, and
 * colored frames that mark the local player's side. OnShow fills everything from a
 * toc_fight_hero_broadcast passed as the first parameter and starts a timed animation. Update
 * advances that animation in stages kept in aniStep and hides the panel after 3 s. OnHide clears
 * PanelSBattle.isShowBroadCast and calls ClearBroadcasts on WorldManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBattleBoardCast : BasePanel
{

    private GameObject m_itemGo;
    private Image m_bigIcon;
    private Image killerIcon;
    private Image dierIcon;
    private Image kill;
    private Image m_killerkuang;
    private Image m_dierkuang;
    private Text killerName;
    private Text dierName;
    private Text title;

    private float startTime;

    /// <summary>
    /// Name colors: blue (131, 229, 255) for the local player's camp and red (255, 32, 32) for the
    /// other side.
    /// </summary>
    private Color blue = new Color(131 / 255f, 229 / 255f, 1);
    private Color red = new Color(1,32/255f,32/255f);

    /// <summary>
    /// Animation stage: -1 idle, 0 waiting for the big icon, 1 filling the kill mark, 2 waiting to
    /// hide.
    /// </summary>
    private int aniStep = -1;


    public PanelBattleBoardCast()
    {
        AddPreLoadRes("UI/Battle/PanelBattleBoardCast", EResType.UI);
        SetPanelPrefabPath("UI/Battle/PanelBattleBoardCast");

    }
    public override void Init()
    {
        m_itemGo = m_tran.Find("itemBroadcast/icon/go").gameObject;

        m_bigIcon = m_tran.Find("itemBroadcast/icon").GetComponent<Image>();

        killerIcon = m_tran.Find("itemBroadcast/icon/go/killer/icon").GetComponent<Image>();

        dierIcon = m_tran.Find("itemBroadcast/icon/go/dier/icon").GetComponent<Image>();
        kill = m_tran.Find("itemBroadcast/icon/go/dier/kill").GetComponent<Image>();

        title = m_tran.Find("itemBroadcast/icon/go/Text").GetComponent<Text>();

        killerName = m_tran.Find("itemBroadcast/icon/go/killer/icon/Text").GetComponent<Text>();
        dierName = m_tran.Find("itemBroadcast/icon/go/dier/icon/Text").GetComponent<Text>();


        m_killerkuang = m_tran.Find("itemBroadcast/icon/go/killer").GetComponent<Image>();
        m_dierkuang = m_tran.Find("itemBroadcast/icon/go/dier").GetComponent<Image>();
    }

    public override void InitEvent()
    {

    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }

    public override void OnHide()
    {
        PanelSBattle.isShowBroadCast = false;
        
        global::졶.WorldManager.singleton.ClearBroadcasts();
    }

    public override void OnShow()
    {
        // Without a parameter the panel hides at once and nothing is loaded.
        if (!HasParams(1))
        {
            HidePanel();
            return;
        }

        // The big icon starts at zero width and the item group starts hidden at double size; the
        // tween below widens the icon over 0.2 s.
        m_bigIcon.transform.localScale = new Vector3(0, 1, 1);

        m_itemGo.TrySetActive(false);

        m_itemGo.transform.localScale = new Vector3(2, 2, 1);

        aniStep = 0;
        startTime = Time.timeSinceLevelLoad;


        TweenScale.Begin(m_bigIcon.gameObject, 0.2f, new Vector3(1, 1, 1));

        kill.fillAmount = 0;

        // Item, killer and victim are looked up by the ids in the message, and the title by its
        // broadcast key.
        toc_fight_hero_broadcast broadCast = m_params[0] as toc_fight_hero_broadcast;

        ConfigItemLine itemCfg = ItemDataManager.GetItem(broadCast.item_id);

        HeroBase killerHero = global::졶.WorldManager.singleton.GetHero(broadCast.actor_id);

        HeroBase dierHero = global::졶.WorldManager.singleton.GetHero(broadCast.killed_actor_id);

        ExtendFuncHelper.SetSprite(m_bigIcon, ResourceManager.LoadSprite("Icon", itemCfg.BigIcon));

        ExtendFuncHelper.SetSprite(killerIcon, ResourceManager.LoadSprite("Role", killerHero.heroCfg.Icon));

        ExtendFuncHelper.SetSprite(dierIcon, ResourceManager.LoadSprite("Role", dierHero.heroCfg.Icon));

        title.text = ConfigManager.GetConfig<ConfigHeroBroadCast>().GetLine(broadCast.broadcast_key_name).title;

        killerName.text = killerHero.heroData.mRoleData.name;
        dierName.text = dierHero.heroData.mRoleData.name;
        killerName.gameObject.TrySetActive(true);
        dierName.gameObject.TrySetActive(true);

        // When the killer shares the local hero's camp, the killer gets blue and the victim red;
        // otherwise the colors swap.
        if (HeroMain.singleton.heroData.camp == killerHero.heroData.camp)
        {
            ExtendFuncHelper.SetSprite(m_killerkuang, ResourceManager.LoadSprite("Battle2", "bg_blue_kill"));
            killerName.color = blue;

            ExtendFuncHelper.SetSprite(m_dierkuang, ResourceManager.LoadSprite("Battle2", "bg_red_kill"));
            dierName.color = red;
        }
        else
        {
            ExtendFuncHelper.SetSprite(m_killerkuang, ResourceManager.LoadSprite("Battle2", "bg_red_kill"));
            killerName.color = red;

            ExtendFuncHelper.SetSprite(m_dierkuang, ResourceManager.LoadSprite("Battle2", "bg_blue_kill"));
            dierName.color = blue;
        }
    }

    /// <summary>
    /// Timeline measured from startTime: at 0.2 s the item group appears and shrinks from 2 to 1
    /// over 0.1 s, and from 0.3 s the kill image fills. Once 0.5 s is reached, the fill is set to 1
    /// and stage 2 begins, and at 3 s the panel hides.
    /// </summary>
    public override void Update()
    {
        if (aniStep == 0 && (Time.timeSinceLevelLoad - startTime) >= 0.2f)
        {
            m_itemGo.TrySetActive(true);

            TweenScale.Begin(m_itemGo, 0.1f, new Vector3(1, 1, 1));

            aniStep = 1;
        }
        if (aniStep == 1 && (Time.timeSinceLevelLoad - startTime) >= 0.3f)
        {
            if ((Time.timeSinceLevelLoad - startTime - 0.3f) / 0.2f < 1)
            {
                kill.fillAmount = (Time.timeSinceLevelLoad - startTime - 0.4f) / 0.2f;
            }
            else
            {
                kill.fillAmount = 1;

                aniStep = 2;
            }

        }
        if (aniStep == 2 && (Time.timeSinceLevelLoad - startTime) >= 3)
        {
            // Setting -1 before hiding stops any further stage from running.
            aniStep = -1;
            HidePanel();
        }
    }
}
