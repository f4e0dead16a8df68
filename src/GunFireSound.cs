/*
 * Plays gun shot sounds repeatedly while firing. BeginGunFireSound starts the loop and plays the
 * first shot; after that, Update plays another shot whenever the accumulated time passes the next
 * scheduled time. Each shot picks a clip by percentage weights, and the next shot is scheduled
 * m_minSpawn to m_maxSpawn milliseconds later. Start must have cached the AudioSource before
 * BeginGunFireSound is called.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 枪械射击声音播放
 */
[RequireComponent(typeof(AudioSource))]
public class GunFireSound : MonoBehaviour {
    public List<AudioClip> m_audioClipList = new List<AudioClip>();
    /// <summary>
    /// Percentages, index-aligned with m_audioClipList. With weights 30 and 70, a random value of
    /// 0.25 picks clip 0 and 0.5 picks clip 1.
    /// </summary>
    public List<int> m_probabilityList = new List<int>();   // 概率值，与策划配置表相同
    public int m_minSpawn = 100;    // 最小发射间隔
    public int m_maxSpawn = 100;    // 最大发射间隔

    private AudioSource m_audioSource;
    private bool m_isFiring = false;    // 标记是否处于射击状态
    private float m_fireTime;      // 用来计时
    private float m_nextTime;       // 下一次播放射击声音的时间

	void Start () {
        m_audioSource = gameObject.GetComponent<AudioSource>();
	}

    /**
     * 开始射击
     */
    public void BeginGunFireSound()
    {
        if (m_isFiring||m_audioClipList.Count==0)
        {
            return;
        }
        m_isFiring = true;
        m_audioSource.maxDistance = 500.0f;

        m_fireTime = Time.time;
        // Random.Range on ints excludes the maximum unless min equals max: 100 and 100 give 0.1 s,
        // while 80 and 120 give 80 to 119 ms.
        m_nextTime = m_fireTime + (float)Random.Range(m_minSpawn, m_maxSpawn) * 0.001f;

        YaYa();
    }

    /**
     * 结束射击
     */
    public void EndGunFireSound()
    {
        // Only clears the flag, so a shot already started plays to its end.
        m_isFiring = false;
    }

    // 射击的声音
    private void YaYa()
    {
        if (m_audioClipList.Count==0)
        {
            m_isFiring = false;
            return;
        }
        float random = Random.value;
        float sum = 0;
        AudioClip clip = null;
        for (int i = 0; i < m_probabilityList.Count; i++)
        {
            sum += (float)m_probabilityList[i] * 0.01f;
            if (random < sum)
            {
                clip = m_audioClipList[i];
                break;
            }
        }
        m_audioSource.PlayOneShot(clip);
    }

    public void Update()
    {
        if (m_isFiring)
        {
            // The next time is advanced by one interval rather than reset, so a lagging frame
            // plays at most one shot and the schedule catches up over later frames.
            m_fireTime += Time.deltaTime;
            if (m_fireTime >= m_nextTime)
            {
                YaYa();
                m_nextTime += (float)Random.Range(m_minSpawn, m_maxSpawn) * 0.001f;
            }
        }
    }
}
