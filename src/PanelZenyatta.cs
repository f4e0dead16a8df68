/*
 * Overlay that marks on screen the hero carrying buff 10091 (the value of
 * HarmonySkill.ZENY_BUFFID) applied by the tracked Zenyatta. The tracked hero is the main hero, or
 * the watched hero in watch mode, and is refreshed on hero-change and watch-switch events. Each
 * Update scans every hero, projects a point above each match to screen space and moves the single
 * image there. The image is shown only if some match was found.
 */
using UnityEngine.UI;
using UnityEngine;

class PanelZenyatta : BasePanel
{
    public PanelZenyatta()
    {
        SetPanelPrefabPath("zanyatta");
    }

    private Image img_harmony;
    private HeroBase cur_hero;

    public override void Init()
    {
        img_harmony = m_tran.Find("imgHarmony").GetComponent<Image>();

        if (global::졶.WorldManager.singleton.IsWatch())
        {
            OnHeroChange(WatchManager.singleton.watchHero);
        }
        else
        {
            OnHeroChange(HeroMain.singleton);
        }
    }

    public override void InitEvent()
    {
        AddorRemoveEvent(true);
    }

    private void AddorRemoveEvent(bool isAddOrRemove)
    {
        GameDispatcher.AddOrRemoveEventListener<HeroBase>("hero_change", OnHeroChange, isAddOrRemove);
        GameDispatcher.AddOrRemoveEventListener<HeroBase>("watch_switch_to_hero", OnHeroChange, isAddOrRemove);
    }

    public override void OnShow()
    {
        img_harmony.enabled = false;
    }

    public override void OnHide()
    {
        img_harmony.enabled = false;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (cur_hero == null)
            return;

        bool bShow = false;
        var list = global::졶.WorldManager.singleton.GetHeroList();

        for(int i = 0; i < list.Count; ++i)
        {
            var target = list[i];
            //sourceid:cur_hero
            if (target.HasMyBuff(10091, cur_hero.id))
            {
                bShow = true;
                // Aim at the top of the model: its position raised by the model height, then 5
                // pixels higher on screen.
                var pos = CameraManager.singleton.WorldToScreenPoint(target.position + new Vector3(0, target.modelUnit.height, 0));

                pos.y += 5;

                var h = Screen.height;
                var w = Screen.width;

                // Only on-screen points in front of the camera move the image. Off-screen matches
                // still keep it shown at its last position. With several visible matches, the last
                // one in the list wins.
                if (pos.x >= 0 && pos.x <= w && pos.y >= 0 && pos.y <= h && pos.z >= 0)
                {
                    pos.z = 0;
                    img_harmony.rectTransform.position = UIManager.m_uiCamera.ScreenToWorldPoint(pos);
                }
            }
        }

        img_harmony.enabled = bShow;
    }

    private void OnHeroChange(HeroBase hero)
    {
        if (global::졶.WorldManager.singleton.IsWatch())
        {
            // In watch mode only the watched hero counts, and only if it is another-player
            // Zenyatta; any other hero clears tracking.
            if (WatchManager.singleton.watchHero != null && hero.id == WatchManager.singleton.watchHero.id && hero is HeroOtherZenyatta)
            {
                cur_hero = hero;
            }
            else
            {
                cur_hero = null;
            }
        }
        else
        {
            // Outside watch mode, a hero that is not a main Zenyatta leaves cur_hero as it was.
            if (hero is HeroMainZenyatta)
            {
                if (hero is HeroMainZenyatta)
                {
                    cur_hero = hero;
                }
                else
                {
                    cur_hero = null;
                }
            }
        }
    }
}
