/*
 * Shows an icon over a living hero only while the local player's own hero is dead, its anchor is
 * on screen and in front of the camera, and Visible is set. Update re-evaluates this every frame,
 * moving the UI transform through the UI camera when all hold and hiding the icon otherwise.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

//英雄穿墙
public class HeadKiller : CrossWallUIBase
{
    private Image m_killerIcon;
    /// <summary>
    /// Caller switch; false overrides every other condition.
    /// </summary>
    private bool m_visible = true;


    public static HeadKiller CreateCossWallUI(Transform target, Vector3 offset)
    {
        GameObject go = ResourceManager.LoadUI("UI/Head/headKiller");
        HeadKiller com = go.AddMissingComponent<HeadKiller>();
        com.Init(target, offset);
        return com;
    }

    protected override void Init()
    {
        m_killerIcon = m_tran.Find("root/Image").GetComponent<Image>();
        m_lastHitTime = Time.timeSinceLevelLoad;
    }

    protected override void Update()
    {
        // There is no GM panel switch here, so this marker updates whenever target, icon and
        // camera exist.
        if (m_target == null || m_killerIcon == null || CameraManager.singleton == null)
        {
            return;
        }


        Vector3 screen = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset);
        int screenH = Screen.height;
        int screenW = Screen.width;
        // Example: local hero dead and this hero alive at (800, 400, 15) on 1920x1080 shows the
        // icon; it hides on the first frame after the local hero revives.
        if (m_visible && screen.x >= 0 
            
            && screen.x <= screenW 
            
            && screen.y >= 0 
            
            && screen.y <= screenH
            
            && screen.z >= 0 
            
            && m_hero != null && m_hero.heroData.alive 
            
            && !HeroMain.singleton.heroData.alive 
            
            )
        {
            Vector3 screen2 = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset);
            screen2.z = 0;
            m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint(screen2);
            m_killerIcon.gameObject.TrySetActive(true);
        }
        else
        {
            m_killerIcon.gameObject.TrySetActive(false);
        }

    }

    public bool Visible
    {
        get
        {
            return m_visible;
        }
        // Setting false hides the icon immediately; setting true waits for the next Update to
        // decide.
        set
        {
            m_visible = value;
            if (!m_visible && m_killerIcon != null)
            {
                m_killerIcon.gameObject.TrySetActive(false);
            }
        }
    }
}
