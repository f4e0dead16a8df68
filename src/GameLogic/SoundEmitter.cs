/*
 * Wraps one AudioSource for single sounds and for a repeating timed sound. Init must be called
 * first, because every other method uses m_audioSource. StartRandomPlay plays once immediately and
 * schedules the next play a random interval ahead. Update then advances its own timer by frame
 * time and plays again each time the timer passes the scheduled time. PlayRandom plays the first
 * name in m_names. StopRandomPlay only clears the flag, so a sound that is already playing keeps
 * going.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameLogic
{
    public class SoundEmitter
    {
        AudioSource m_audioSource = null;
        bool m_isRandomPlaying;

        float m_timer;			//< 总计时
        float m_nextTime;			//< 下个触发时间
        string[] m_names;		//< 随机播放的音效名字
        float[] m_howlAt;			//< 催发时机
        float m_minInterval;			//< 播放的最小间隔
        float m_maxInterval;			//< 播放的最大间隔
        float m_volume;			//< 音量

        public SoundEmitter() { }

        public void Release()
        {
        }

        public void Init(AudioSource playermono)
        {
            m_audioSource = playermono;
            // Spread is in degrees; 180 spreads the sound over half the speaker field.
            m_audioSource.spread = 180;
        }

        public void Play(string szName, float fVol = 1.0f)
        {
            // Null or empty names are ignored without touching the audio source.
            if (string.IsNullOrEmpty(szName))
            {
                return;
            }

            AudioManager.PlayOneShot(m_audioSource, szName, fVol);
        }


        public void Stop()
        {
            if (m_audioSource.isPlaying) { m_audioSource.Stop(); }
        }

        public void StartRandomPlay(string[] names, float[] howlAt, float midion, float maxion, float fVol = 1.0f)
        {
            // A second start while running is ignored, so StopRandomPlay must come first to change
            // names, intervals or volume.
            if (m_isRandomPlaying) { return; }

            m_isRandomPlaying = true;

            m_names = names;
            m_minInterval = midion;
            m_maxInterval = maxion;
            m_volume = fVol;

            m_howlAt = howlAt;
            // The timer starts at Time.time and then grows by deltaTime, so it stays in step with
            // game time. With intervals of 2 and 5, the next play falls 2 to 5 seconds later.
            m_timer = Time.time;

            m_nextTime = m_timer + UnityEngine.Random.Range(m_minInterval, m_maxInterval);

            this.PlayRandom();
        }

        public void StopRandomPlay()
        {
            m_isRandomPlaying = false;
        }

        void PlayRandom()
        {
            // An empty array plays nothing; a null array would throw here.
            if (m_names.Length == 0) { return; }

            AudioManager.PlayOneShot(m_audioSource, m_names[0], m_volume, true);
        }

        public void Update()
        {
            if (m_isRandomPlaying)
            {
                m_timer += Time.deltaTime;
                if (m_timer >= m_nextTime)
                {
                    this.PlayRandom();

                    // The next time is added to the previous target rather than to the timer, so a
                    // long frame does not push later plays back.
                    m_nextTime += UnityEngine.Random.Range(m_minInterval, m_maxInterval);
                }
            }
        }

        public void SetMaxDistance(float dis)
        {
            if (m_audioSource != null) { m_audioSource.maxDistance = dis; }

        }
    }
}
