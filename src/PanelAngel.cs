/*
 * Keeps a marker on the battle screen over the friend the angel hero has assist-selected. The
 * panel follows the relevant angel through hero-change and watch-switch events, and hides the
 * marker on show, on hide and whenever the friend is missing or off screen. Otherwise it places
 * the marker each frame through the UI camera, replaying its animation when the friend changes.
 */
using UnityEngine;

internal class PanelAngel : BasePanel
{
    private HeroMainAngel m_hero;

    private HeroBase m_lastSelectFriend;
    private GameObject m_goTargetFriend;

    public PanelAngel()
    {
        SetPanelPrefabPath("HeroPanel/Angel");
    }

    public override void Init()
    {
        m_goTargetFriend = m_tran.Find("imgTargetFriend").gameObject;

        // While spectating the watched hero is followed, otherwise the local main hero.
        if (global::졶.WorldManager.singleton.IsWatch())
            OnHeroChange(WatchManager.singleton.watchHero);
        else
            OnHeroChange(HeroMain.singleton);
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
        m_goTargetFriend.TrySetActive(false);
    }

    public override void OnHide()
    {
        m_goTargetFriend.TrySetActive(false);
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
        AddorRemoveEvent(false);
    }

    public override void Update()
    {
        if ( !IsInited() || m_hero == null || CameraManager.singleton == null)
            return;

        AssistAimMarker _skill = m_hero.cha_electric;
        if (_skill != null)
        {
            if (m_hero.AssistSelectFriend2 == null || m_hero.AssistSelectFriend2.modelUnit == null)
            {
                m_goTargetFriend.TrySetActive(false);
                return;
            }

            // A positive begin time delays the marker until timeSinceLevelLoad reaches it; the
            // time is then set to -1 so this wait happens only once per begin time.
            float showTarget2Time = _skill.showAssistAimBeginTime;

            if (showTarget2Time > 0.0f && Time.timeSinceLevelLoad < showTarget2Time)
            {
                return;
            }
            else if ( showTarget2Time > 0.0f)
            {
                _skill.showAssistAimBeginTime = -1f;
            }

            Vector3 hFriendPosV3 = CameraManager.singleton.WorldToScreenPoint(m_hero.AssistSelectFriend2.centerPos);
            int height = Screen.height;
            int width = Screen.width;

            // On screen means x within the width, y within the height and z at or above zero; a
            // negative z is behind the camera.
            if (hFriendPosV3.x >= 0f && hFriendPosV3.x <= width && hFriendPosV3.y >= 0f &&
                hFriendPosV3.y <= height && hFriendPosV3.z >= 0f)
            {
                hFriendPosV3.z = 0f;
                m_goTargetFriend.transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(hFriendPosV3);

                m_goTargetFriend.TrySetActive(true);

                // The animation restarts only when a different friend is selected.
                if (m_lastSelectFriend != m_hero.AssistSelectFriend2)
                {
                    m_goTargetFriend.GetComponent<Animation>().Play(PlayMode.StopAll);
                }
                m_lastSelectFriend = m_hero.AssistSelectFriend2;

                // The marker pulses along the friend marker's scale curve.
                if (_skill.isValid())
                {
                    // Scales x and y uniformly by the marker's current value and keeps z at 1.
                    float scaleFactor = _skill.getValue();
                    m_goTargetFriend.GetComponent<RectTransform>().localScale = new Vector3(scaleFactor, scaleFactor, 1f);
                    _skill.start();
                }
            }
            else
            {
                m_goTargetFriend.TrySetActive(false);
            }
        }
    }

    private void OnHeroChange(HeroBase hero)
    {
        // In watch mode the hero must be the watched one and a HeroOtherAngel; outside it any
        // HeroMainAngel qualifies. Every other hero clears m_hero and hides the marker, which
        // makes Update do nothing.
        if (global::졶.WorldManager.singleton.IsWatch() && WatchManager.singleton.watchHero != null && 
            hero.id == WatchManager.singleton.watchHero.id && hero is HeroOtherAngel)
        {
            m_hero = hero as HeroMainAngel;
        }
        else if ( !global::졶.WorldManager.singleton.IsWatch() && hero is HeroMainAngel)
        {
            m_hero = hero as HeroMainAngel;
        }
        else
        {
            m_hero = null;
            m_goTargetFriend.TrySetActive(false);
        }
    }
}
