/*
 * Lazily creates one persistent hidden object whose Update tracks unscaled time and per-frame
 * delta; reading either static property creates it.
 */
using UnityEngine;

public class RealTime : MonoBehaviour
{
    private static RealTime instance = null;
    private float m_time = 0;
    private float m_deltaTime = 0;

    public static float time
    {
        get
        {
            if (instance == null)
            {
                Create();
            }

            return instance.m_time;
        }
    }

    public static float deltaTime
    {
        get
        {
            if (instance == null)
            {
                Create();
            }

            return instance.m_deltaTime;
        }
    }

    static void Create()
    {
        GameObject obj = new GameObject("_RealTime");
        DontDestroyOnLoad(obj);
        instance = obj.AddComponent<RealTime>();
        // Seeding the time keeps the first delta from measuring since startup.
        instance.m_time = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float currentTime = Time.realtimeSinceStartup;
        // Clamped to 0–1 second, so a 5-second stall reports 1.
        m_deltaTime = Mathf.Clamp01(currentTime - m_time);
        m_time = currentTime;
    }
}
