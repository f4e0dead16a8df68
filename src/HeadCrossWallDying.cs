/*
 * Shows a dying icon over a living hero whose life is at or below half, but only while the local
 * player's hero config ID is 1002. Each frame Update projects the target and, when the point is on
 * screen and the hero is alive, places the UI transform through the UI camera and decides the
 * icon; every other case goes through ShowDying(false).
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Client;
using DG.Tweening;

//英雄穿墙
public class HeadCrossWallDying : CrossWallUIBase
{
    private Image m_killerIcon;
   
  
    /// <summary>
    /// Added to the anchor offset when placing the icon; nothing in this class assigns it, so it
    /// keeps its initial or externally set value.
    /// </summary>
    public Vector3 m_deathOffset = new Vector3(0, 0, 0);

    public static HeadCrossWallDying CreateCossWallDyingUI(Transform target, Vector3 offset)
    {
        GameObject go = ResourceManager.LoadUI("UI/Head/headCrossWallDying");
        HeadCrossWallDying com = go.AddMissingComponent<HeadCrossWallDying>();
        com.Init(target, offset);
        return com;
    }

    protected override void Init()
    {
        m_killerIcon = m_tran.Find("root/Image").GetComponent<Image>();
    }

    protected override void Update()
    {
        // m_hero is required here, unlike the other markers, because the life ratio is read on
        // every visible frame.
        if (m_target == null || m_killerIcon == null || m_hero == null || CameraManager.singleton == null)
        {
            return;
        }

        float distance = Vector3.Distance(
                    CameraManager.singleton.transform.position,
                    m_target.position + m_offset);

        Vector3 screen = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset);
        int screenH = Screen.height;
        int screenW = Screen.width;
        // A dead hero fails this test, so the icon hides as soon as the hero dies, even on screen.
        if (screen.x >= 0 

            && screen.x <= screenW 

            && screen.y >= 0 

            && screen.y <= screenH 

            && screen.z >= 0
            
            && m_hero.heroData.alive
            )
        {
            screen.z = 0;
            Vector3 screen2 = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset + m_deathOffset);
            screen2.z = 0;
            m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint(screen2);


            // Example: 400 of 1000 gives 0.4 and shows the icon; exactly 0.5 also shows, since the
            // test is less-or-equal.
            float lifeRatio = (float)m_hero.heroData.CurLife / (float)m_hero.heroData.MaxLife;
            if (HeroMain.singleton != null 
                && HeroMain.singleton.heroCfg != null 
                && HeroMain.singleton.heroCfg.ID == 1002 
                && lifeRatio <= 0.5f )
            {
                ShowDying(true);
            }
            else
            {
                ShowDying(false);
            }
        }
        else
        {
            ShowDying(false);
        }

    }

    /// <summary>
    /// Toggles only the icon; the transform stays where it was last placed.
    /// </summary>
    public  void ShowDying(bool show)
    {
        m_killerIcon.gameObject.TrySetActive(show);
    }

  
}
