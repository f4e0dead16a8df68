/*
 * Keeps a head marker pinned over one hero on screen and drives its revive countdown, low-health
 * warning, hit flash and friend or team badge. Each frame Update projects the target through the
 * scene camera. When the point is off screen or behind the camera it hides the whole root;
 * otherwise it moves the UI transform through the UI camera and then sets the revive ring, pointer
 * icon and near-death indicator from the hero's state. SetHeroData picks the badge for the bound
 * hero. UpdateLastHitTime swaps the pointer sprite and schedules a timer that swaps it back, and
 * Destory cancels that pending timer before base teardown.
 */
using Client;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HeadCrossWall : CrossWallUIBase
{
    /// <summary>
    /// Pointer icon, shown only while the hero is alive; its sprite alternates between the self and
    /// kill sprites loaded in Init.
    /// </summary>
    private Image m_killerIcon;
    private Image m_time;
    private GameObject m_rvGo;
    private GameObject m_nearDeathGo;
    /// <summary>
    /// Seconds counted since the revive ring appeared; reset to zero each time the ring is
    /// activated, so every death starts a fresh countdown.
    /// </summary>
    private float m_rvTimer;
    private GameObject m_crosswallObj;
    private Sprite m_selfSprite;
    private Sprite m_killSprite;
    private Text m_txtmark;//我方血条标记
    private Image m_mark;
    private Text m_friendlevel;
    /// <summary>
    /// Id of the newest revert timer from UpdateLastHitTime; zero means none was scheduled, which
    /// Destory checks before removing it.
    /// </summary>
    private int m_timerId = 0;

    /// <summary>
    /// Extra world offset used while the hero is dead; recomputed from the model height on every
    /// visible frame.
    /// </summary>
    public Vector3 m_deathOffset = new Vector3(0, 0, 0);

    /// <summary>
    /// Loads the headCrossWall prefab, adds the component only if it is not already there, and
    /// binds it to the target transform and offset.
    /// </summary>
    public static HeadCrossWall CreateCossWallUI(Transform target, Vector3 offset)
    {
        GameObject go = ResourceManager.LoadUI("UI/Head/headCrossWall");
        HeadCrossWall com = go.AddMissingComponent<HeadCrossWall>();
        com.Init(target, offset);
        return com;
    }

    /// <summary>
    /// Children are found by fixed paths under the prefab, so a renamed node makes Find return null
    /// and the chained call throw. The hit time starts at the current level time.
    /// </summary>
    protected override void Init()
    {
        m_crosswallObj = m_tran.Find("root").gameObject;
        m_killerIcon = m_tran.Find("root/Image").GetComponent<Image>();
        m_lastHitTime = Time.timeSinceLevelLoad;
        m_time = m_tran.Find("root/revie/time").GetComponent<Image>();
        m_rvGo = m_tran.Find("root/revie").gameObject;
        m_nearDeathGo = m_tran.Find("root/nearDeath").gameObject;

        m_selfSprite = ResourceManager.LoadSprite("Common", "icon_pointer_blue");
        m_killSprite = ResourceManager.LoadSprite("Common", "icon_pointer_yellow");
        m_mark = m_tran.Find("root/mark/mark").GetComponent<Image>();
        m_txtmark = m_tran.Find("root/mark/mark/txt_mark").GetComponent<Text>();
    }

    protected override void Update()
    {
        // The GM panel switch can stop all per-frame work here; while it is off, position and
        // indicators keep their last state.
        if (GMPanel.singleton != null && !GMPanel.singleton.EnableScriptCrossWallUpdate)
        {
            return;
        }
        if (m_target == null || m_killerIcon == null || CameraManager.singleton == null)
        {
            return;
        }
        // z is the depth in front of the camera, so a negative z (behind it) counts as off screen.
        // Example: on 1920x1080, a point at (2000, 500, 12) fails the x test and the root is
        // hidden.
        Vector3 screen = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset);
        int screenH = Screen.height;
        int screenW = Screen.width;
        if (screen.x >= 0 && screen.x <= screenW && screen.y >= 0 && screen.y <= screenH && screen.z >= 0)
        {
            screen.z = 0;

            // A dead hero's marker is lifted by its model height; a living hero's sits at the
            // plain offset.
            if (m_hero != null && !m_hero.heroData.alive)
            {
                m_deathOffset = new Vector3(0, m_hero.modelUnit.height, 0);
            }
            else
            {
                m_deathOffset = Vector3.zero;
            }
            // Alive, the anchor is the target transform; dead, it switches to the hero's own
            // position. z is zeroed so the UI camera maps the point onto its own plane.
            Vector3 screen2 = CameraManager.singleton.WorldToScreenPoint(((m_hero.heroData.alive) ? m_target.position : m_hero.position) + m_offset + m_deathOffset);
            screen2.z = 0;
            m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint(screen2);
            m_crosswallObj.TrySetActive(true);
        }
        else
        {
            // Returning here leaves the revive and near-death indicators untouched; they are only
            // refreshed on frames where the marker is on screen.
            m_crosswallObj.TrySetActive(false);
            return;
        }

        if (m_hero != null)
        {
            if (!m_hero.heroData.alive)
            {
                // On the first dead frame the ring appears full and the timer restarts; later
                // frames advance the timer and set the fill from it.
                if (!m_rvGo.activeSelf)
                {
                    m_rvTimer = 0;
                    m_rvGo.TrySetActive(true);
                    m_time.fillAmount = 1;
                }
                else
                {
                    m_rvTimer += Time.deltaTime;
                    // Example: reviveTime 10 and 2.5 s counted gives fill 0.25. Once the timer
                    // reaches reviveTime the fill keeps its last value, and time only accumulates
                    // on visible frames.
                    if (m_rvTimer < m_hero.reviveTime)
                    {
                        m_time.fillAmount = m_rvTimer / m_hero.reviveTime;
                    }
                }
                m_killerIcon.gameObject.TrySetActive(false);
            }
            else
            {
                m_killerIcon.gameObject.TrySetActive(true);
                m_rvGo.TrySetActive(false);
            }
        }

        // The warning shows only for a living ally, and only when the local player's data has
        // IsBenevolentPlayer set. Below half life it shows: 499/1000 shows, 500/1000 hides.
        if (m_hero != null && m_hero.heroData.alive && !m_hero.isEnemy && HeroMain.singleton != null && HeroMain.singleton.heroData.IsBenevolentPlayer)
        {
            float lifeRatio = (float)m_hero.heroData.CurLife / (float)m_hero.heroData.MaxLife;
            if (lifeRatio < 0.5f)
            {
                m_nearDeathGo.TrySetActive(true);
            }
            else
            {
                m_nearDeathGo.TrySetActive(false);
            }
        }
        else
        {
            m_nearDeathGo.TrySetActive(false);
        }
    }

    /// <summary>
    /// Each call shows the kill sprite and schedules its own two-second timer that restores the
    /// self sprite; m_timerId keeps only the newest id.
    /// </summary>
    public void UpdateLastHitTime()
    {
        m_lastHitTime = Time.timeSinceLevelLoad;
        if (m_killerIcon != null)
        {
            m_killerIcon.SetSprite(m_killSprite);
            m_killerIcon.SetNativeSize();
            m_timerId = TimerManager.SetTimeOut(2.0f, () =>
            {
                if (m_killerIcon != null)
                {
                    m_killerIcon.SetSprite(m_selfSprite);
                    m_killerIcon.SetNativeSize();
                }
            });
        }
    }

    /// <summary>
    /// The badge is only for heroes in the local player's camp; any other camp hides it. Outside
    /// watch mode the order is friend first, then a shared non-zero corps id, else hidden.
    /// </summary>
    public override void SetHeroData(HeroBase hero)
    {
        base.SetHeroData(hero);

        if (m_hero.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
        {
            if (global::졶.WorldManager.singleton.IsWatch())
            {
                // While watching, the badge compares with the watched hero's corps instead
                // of the local corps data, and friend status is ignored. A corps_id of 0 never
                // counts as a match.
                if (WatchManager.singleton.watchHero != null
                    && !WatchManager.singleton.watchHero.isFV
                    && m_hero.heroData.mRoleData.corps_id == WatchManager.singleton.watchHero.heroData.mRoleData.corps_id
                    && m_hero.heroData.mRoleData.corps_id != 0)
                {
                    m_mark.gameObject.TrySetActive(true);
                    m_mark.SetSprite(ResourceManager.LoadSprite("Battle2", "head_icon_tips_corp"));
                    m_txtmark.text = "Team";
                }
                else
                {
                    m_mark.gameObject.TrySetActive(false);
                }
            }
            else if (FriendModel.IsFriend(m_hero.heroData.mRoleData.pid))
            {
                m_mark.gameObject.TrySetActive(true);
                m_mark.SetSprite(ResourceManager.LoadSprite("Battle2", "head_icon_tips_friend"));
                m_txtmark.text = "Friend";
            }
            else if (CorpsDataManager.m_corpsData != null && m_hero.heroData.mRoleData.corps_id == CorpsDataManager.m_corpsData.corps_id && m_hero.heroData.mRoleData.corps_id != 0)
            {
                m_mark.gameObject.TrySetActive(true);
                m_mark.SetSprite(ResourceManager.LoadSprite("Battle2", "head_icon_tips_corp"));
                m_txtmark.text = "Team";
            }
            else
            {
                m_mark.gameObject.TrySetActive(false);
            }

            // A close-friend entry replaces the sprite with the relation icon from config and
            // clears the text, but does not change whether the mark is active; SetNativeSize then
            // sizes whichever sprite was set last.
            var friends = FriendModel.GetCloseFriend(m_hero.heroData.mRoleData.pid);
            if (friends != null)
            {
                ConfigCloseFriendLine cfg = ConfigManager.GetConfig<ConfigCloseFriend>().GetCurrentLine(friends.relation_id, friends.value);
                m_mark.SetSprite(ResourceManager.LoadSprite("Icon", cfg.Icon));
                m_txtmark.text = "";
            }
            m_mark.SetNativeSize();
        }
        else
        {
            m_mark.gameObject.TrySetActive(false);
        }
    }

    /// <summary>
    /// Removes the pending sprite-revert timer before base teardown, so its callback does not run
    /// afterwards; a zero id means nothing was scheduled.
    /// </summary>
    public override void Destory()
    {
        if(m_timerId != 0)
        {
            TimerManager.RemoveTimeOut(m_timerId);
        }
        base.Destory();
    }
}
