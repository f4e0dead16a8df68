/*
 * Drives the Ana HUD overlay: a sniper sight, a marker over a hero carrying this Ana's Discord
 * buff, and up to five markers over friendly targets. OnHeroChange picks which hero the panel
 * follows: the local HeroMainAna when playing, or the watched HeroOtherAna when spectating. For
 * any other hero it leaves m_hero null, and Update and OnShowGunScope then do nothing. The gun
 * scope listener is added only while such a hero is followed. The hero-change listeners last from
 * InitEvent until OnDestroy. Update places markers by projecting world points to the screen and
 * back through the UI camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class PanelAna : BasePanel
{
    const int HeroId = 1011;

    GameObject m_sightCrossHair;

    /// <summary>
    /// Marker images in slot order 0 to 4. Update indexes them in step with the array from
    /// AssistSelectFriends.
    /// </summary>
    List<GameObject> m_goTargetFriend;

    /// <summary>
    /// Last zoom mode received. OnShow replays it so the crosshair state comes back after the panel
    /// is hidden and shown.
    /// </summary>
    int m_zoomMode;
    Image m_imgDiscord;

    HeroBase m_hero;

    HeroBase[] m_targerts;

    public PanelAna()
    {
        SetPanelPrefabPath("HeroPanel/Ana");
    }

    public override void Init()
    {
        m_goTargetFriend = new List<GameObject>();

        m_sightCrossHair = m_tran.Find("sightCrosshair").gameObject;
        m_imgDiscord = m_tran.Find("imgDiscord").GetComponent<Image>();

        m_goTargetFriend.Add(m_tran.Find("imgTargetFriend0").gameObject);
        m_goTargetFriend.Add(m_tran.Find("imgTargetFriend1").gameObject);
        m_goTargetFriend.Add(m_tran.Find("imgTargetFriend2").gameObject);
        m_goTargetFriend.Add(m_tran.Find("imgTargetFriend3").gameObject);
        m_goTargetFriend.Add(m_tran.Find("imgTargetFriend4").gameObject);
        // The first hero is chosen the same way later hero-change events are: the watched hero
        // when spectating, otherwise the local hero.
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
    /// <summary>
    /// OnHeroChange adds this listener when it starts following an Ana hero and removes it when it
    /// stops.
    /// </summary>
    private void AddOrRemoveGunScopeEvent(bool isAddOrRemove)
    {
        GameDispatcher.AddOrRemoveEventListener<int>("game_show_gunscope", OnShowGunScope, isAddOrRemove);
    }

    public override void OnShow()
    {
        // The Discord marker stays hidden until Update finds a buffed, visible hero.
        m_imgDiscord.enabled = false;
        OnShowGunScope(m_zoomMode);
    }

    public override void OnHide()
    {
        m_imgDiscord.enabled = false;
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
        AddOrRemoveGunScopeEvent(false);
        AddorRemoveEvent(false);
    }

    public override void Update()
    {
        // Null whenever OnHeroChange found no matching Ana hero.
        if (m_hero == null)
        {
            return;
        }

        bool haveDiscordMode = false;
        // Spectating or playing, the heroes come from the live hero list.
        List<HeroBase> heros = global::졶.WorldManager.singleton.GetHeroList();
        for (int i = 0; i < heros.Count; i++)
        {
            HeroBase tmp = heros[i];
            // Only buffs applied by the followed hero count.
            bool showDiscord = tmp.HasMyBuff(DiscordSkill.BUFF_ID, m_hero.id);
            if (showDiscord)
            {
                // When several heroes carry the buff, the last one in the list decides whether the
                // marker is shown.
                haveDiscordMode = tmp.m_isVisible;
                // Anchored above the model's height, then moved 5 pixels up on screen.
                Vector3 vector = CameraManager.singleton.WorldToScreenPoint(tmp.position + new Vector3(0, tmp.modelUnit.height, 0));
                vector.y +=5;
                int height = Screen.height;
                int width = Screen.width;
                // Only points on screen and in front of the camera (z >= 0) move the marker.
                // Otherwise it keeps its last position.
                if (vector.x >= 0.0f && vector.x <= width && vector.y >= 0.0f && vector.y <= height && vector.z >= 0.0f)
                {
                    vector.z = 0.0f;
                    m_imgDiscord.rectTransform.position = UIManager.m_uiCamera.ScreenToWorldPoint(vector);
                }
            }
        }
        m_imgDiscord.enabled = haveDiscordMode;

        // Friend markers are shown only when playing, not spectating, and only while skill slot 2
        // can be cast. In that case OnHeroChange has set m_hero to a HeroMainAna, which makes the
        // cast below valid.
        if (!global::졶.WorldManager.singleton.IsWatch() && m_hero.skillMgr != null && m_hero.skillMgr.CanCast(2))
        {
            m_targerts = (m_hero as HeroMainAna).AssistSelectFriends();
            if (m_targerts != null)
            {
                for (int i = 0; i < m_targerts.Length; ++i)
                {
                    // With more targets than the five markers, Update returns here and the extra
                    // targets get no marker.
                    if (i >= m_goTargetFriend.Count)
                    {
                        return;
                    }

                    if (m_targerts[i] == null || m_targerts[i].modelUnit == null)
                    {
                        ExtendFuncHelper.TrySetActive(m_goTargetFriend[i], false);
                        continue;
                    }

                    Vector3 vector = CameraManager.singleton.WorldToScreenPoint(m_targerts[i].centerPos);
                    int height = Screen.height;
                    int width = Screen.width;
                    if (vector.x >= 0.0f && vector.x <= width && vector.y >= 0.0f && vector.y <= height && vector.z >= 0.0f)
                    {
                        vector.z = 0.0f;
                        m_goTargetFriend[i].transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(vector);
                        ExtendFuncHelper.TrySetActive(m_goTargetFriend[i], true);
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_goTargetFriend[i], false);
                    }
                }
            }
        }
        else
        {
            // Spectating, or skill 2 not castable: every friend marker is hidden.
            foreach (GameObject go in m_goTargetFriend)
            {
                ExtendFuncHelper.TrySetActive(go, false);
            }
        }
    }

    /// <summary>
    /// In first-person, a positive zoom shows the sniper sight and hides the general crosshair. A
    /// zero or negative zoom, or third-person view, does the reverse.
    /// </summary>
    private void OnShowGunScope(int zoomMode)
    {
        if (m_hero == null)
        {
            return;
        }
        m_zoomMode = zoomMode;

        if (m_hero.isFV)
        {
            if (zoomMode == 0)
            {
                ExtendFuncHelper.TrySetActive(m_sightCrossHair, false);
                GameDispatcher.Dispatch<bool>("ui_show_crosshair", true);
            }
            else if (zoomMode > 0)
            {
                ExtendFuncHelper.TrySetActive(m_sightCrossHair, true);
                GameDispatcher.Dispatch<bool>("ui_show_crosshair", false);
            }
            else if (zoomMode < 0)
            {
                ExtendFuncHelper.TrySetActive(m_sightCrossHair, false);
                GameDispatcher.Dispatch<bool>("ui_show_crosshair", true);
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_sightCrossHair, false);
            GameDispatcher.Dispatch<bool>("ui_show_crosshair", true);
        }
    }

    void OnSwitchToHero(HeroBase hero)
    {
    }
	
	/// <summary>
	/// When playing, heroes that are not HeroMain are ignored and the current state stays as it is.
	/// A HeroMain that is not an Ana clears it.
	/// </summary>
	private void OnHeroChange(HeroBase hero)
	{
		if (global::졶.WorldManager.singleton.IsWatch())
        {
            if (WatchManager.singleton.watchHero != null && hero.id == WatchManager.singleton.watchHero.id
                && (hero is HeroOtherAna)
                )
            {
                m_hero = hero;
                AddOrRemoveGunScopeEvent(true);
            }
            else
            {
                m_hero = null;
                AddOrRemoveGunScopeEvent(false);
            }
        }
        else
        {
            if (hero is HeroMain)
            {
                if (hero is HeroMainAna)
                {
                    m_hero = hero;
                    AddOrRemoveGunScopeEvent(true);
                }
                else
                {
                    m_hero = null;
                    AddOrRemoveGunScopeEvent(false);
                }
            }
        }
    }
}
