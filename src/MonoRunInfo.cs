/*
 * Debug overlay: Update counts frames and publishes a frames-per-second figure about once a
 * second, and OnGUI draws it in red with the memory fields, skinned mesh renderer counts and
 * network delay. The memory fields are only shown here; nothing in this class sets them.
 */
using UnityEngine;

public class MonoRunInfo : MonoBehaviour 
{
    public static MonoRunInfo singleton = null;

    float m_updateInterval = 0.0F;
    int m_frames = 0; 
    int m_fps;

    public int m_usedMemory = 0;
    public int m_freeMemory = 0;
    public bool m_isLowMemory = false;

    GUIStyle style = null;

	void Start () 
    {
        singleton = this;

        style = new GUIStyle();
        style.fontSize = 18;
        style.normal.background = null;    //设置背景填充  
        style.normal.textColor = Color.red;   //设置字体颜色  
    }

    void Update()
    {
        m_updateInterval += Time.deltaTime;
        ++m_frames;
        // The timer resets to zero instead of subtracting a second, so each window lasts at least
        // a second and its frame count becomes the FPS.
        if(m_updateInterval >= 1.0f)
        {
            m_updateInterval = 0.0f;
            m_fps = m_frames;
            m_frames = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10,
                    Screen.height * 0.5f + 80, 40, 100), "FPS: " + m_fps.ToString() + " / "
            + QualityManager.m_fpsAvg.ToString(), style);

        GUI.Label(new Rect(10,
                    Screen.height * 0.5f + 100, 40, 100), "UsedMem: " + m_usedMemory.ToString(), style);
        GUI.Label(new Rect(10,
                    Screen.height * 0.5f + 120, 40, 100), "FreeMem: " + m_freeMemory.ToString(), style);
        GUI.Label(new Rect(10,
                    Screen.height * 0.5f + 140, 40, 100), "IsLowMem: " + m_isLowMemory.ToString(), style);

        // Total SkinnedMeshRenderers found, then how many no camera currently sees.
        GUI.Label(new Rect(10,
            Screen.height * 0.5f + 160, 40, 100), "SMR: " + FindObjectsOfType<SkinnedMeshRenderer>().Length + "/" + System.Array.FindAll(FindObjectsOfType<SkinnedMeshRenderer>(), r => !r.isVisible).Length, style);

        // curNetWorkDelay is already in milliseconds.
        GUI.Label(new Rect(10,
                    Screen.height * 0.5f + 180, 40, 100), "Ping: " + NetClient.curNetWorkDelay, style);

    }
}
