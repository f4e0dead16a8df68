/*
 * Plays background music clips, loaded by name from a SoundFx/background resource folder, through
 * one audio source wrapper that is created on first use under the given root object and then kept.
 * Loaded clips are cached by name, so ResourceManager is only asked for a name while it is absent
 * from the cache. PlaySound starts one clip and cancels any pending sequence. PlaySoundSequence
 * starts the first task at once and queues the rest, and Update plays them one after another
 * whenever it finds the source stopped. Setting playable to false stops playback and makes the
 * play methods return early.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BgSoundService : ISoundService
{
    protected bool m_Mute;
    protected GameObject m_AudioObjRoot;
    public VTAudioSourceWrap m_AudioSourceWrap;

    /// <summary>
    /// Holds loaded clips by name. A load that returns null is stored too, so later requests for
    /// that name find the key, play nothing and do not reload.
    /// </summary>
    private Dictionary<string, AudioClip> _ClipDictionary;
    private int _PlayingVersion;

    protected bool m_Playable = true;
    /// <summary>
    /// Holds the tasks left to play after the current sequence clip, each stamped with the version
    /// of the request that queued it. PlaySound and PlaySoundSequence both clear it.
    /// </summary>
    protected Queue<AudioTask> m_AudioTaskQueue = new Queue<AudioTask>();
    protected bool m_CheckSequencePlay = false; /// 사운드가 플레이 중에 갑자기 Stop 되었을 경우 시퀀스 재생 처리를 위해 Update에서 체크하고 있음.

    public bool playable
    {
        get
        {
            return m_Playable;
        }

        set
        {
            if (m_Playable != value)
            {
                // Stop runs before m_Playable changes, because Stop itself returns early once
                // m_Playable is false.
                if (!value)
                {
                    Stop();
                }

                m_Playable = value;
            }
        }
    }

    public bool mute
    {
        get
        {
            return m_Mute;
        }

        set
        {
            if (m_Mute != value)
            {
                m_Mute = value;

                // Before the first play there is no wrapper yet, so the value is only stored here.
                if (m_AudioSourceWrap != null)
                {
                    m_AudioSourceWrap.mute = m_Mute;
                }
            }
        }
    }
    
    public BgSoundService(GameObject root)
    {
        m_AudioObjRoot = root;
        _ClipDictionary = new Dictionary<string, AudioClip>();
    }

    public void Play()
    {
        if (!m_Playable)
        {
            return;
        }

        if (m_AudioSourceWrap != null)
        {
            if (!m_AudioSourceWrap.isPlaying)
            {
            }
        }
    }

    public void Stop()
    {
        if (!m_Playable)
        {
            return;
        }

        if (m_AudioSourceWrap != null)
        {
            m_AudioSourceWrap.Stop();
        }
    }

    public void Pause()
    {
        if (!m_Playable)
        {
            return;
        }
    }

    public void UnPause()
    {
        if (!m_Playable)
        {
            return;
        }
    }

    public void PlaySound(string clipName, bool stopMainAudio = true, bool loop = false, float volume = 0.8f)
    {
        if (!m_Playable)
        {
            return;
        }

        VTAudioSourceWrap itor = GetIdleAudioSourceWrap();
        // Bumps the shared wrapper's version and captures it, so a clip that finishes loading
        // later still plays with the number of the request that asked for it.
        int playVersion = ++itor.version;

        // Cancels any running sequence, so Update does not start queued clips after this clip
        // ends.
        m_CheckSequencePlay = false;
        m_AudioTaskQueue.Clear();

        if (_ClipDictionary.ContainsKey(clipName))
        {
            AudioClip clipToPlay = _ClipDictionary[clipName];

            if (m_Playable && clipToPlay != null)
            {
                itor.Play(clipToPlay, playVersion, stopMainAudio, loop, volume);
            }
        }

        else
        {
            ResourceManager.LoadAudio("SoundFx/background/" + clipName,
                delegate (AudioClip a)
                {
                    // Another request for the same name may have finished loading first, and Add
                    // would throw on a duplicate key.
                    if (!_ClipDictionary.ContainsKey(clipName))
                    {
                        _ClipDictionary.Add(clipName, a);
                    }

                    if (m_Playable && a != null)
                    {
                        itor.Play(a, playVersion, stopMainAudio, loop, volume);
                    }
                });
        }
    }

    public virtual void PlaySoundSequence(Queue<AudioTask> audioTaskQueue)
    {
        if (!m_Playable)
        {
            return;
        }

        m_AudioTaskQueue.Clear();
        m_CheckSequencePlay = false;
        
        // With an empty queue the call only cancels the pending sequence.
        if (audioTaskQueue.Count > 0)
        {
			AudioTask firstAudioTask = audioTaskQueue.Dequeue();

			VTAudioSourceWrap itor = GetIdleAudioSourceWrap();
            int playVersion = ++itor.version;

            if (_ClipDictionary.ContainsKey(firstAudioTask.clipName))
            {
                AudioClip firstClip = _ClipDictionary[firstAudioTask.clipName];

                if (m_Playable && firstClip != null)
                {
                    // m_CheckSequencePlay is set only once the first clip actually starts, so
                    // Update cannot advance the sequence while that clip is still loading.
                    m_CheckSequencePlay = true;
                    itor.Play(firstClip, playVersion, true, firstAudioTask.loop, firstAudioTask.volume);
                }
            }

			else
			{
                ResourceManager.LoadAudio("SoundFx/background/" + firstAudioTask.clipName,
                    delegate (AudioClip a)
                    {
                        if (!_ClipDictionary.ContainsKey(firstAudioTask.clipName))
                        {
                            _ClipDictionary.Add(firstAudioTask.clipName, a);
                        }

                        if (m_Playable && a != null)
                        {
                            m_CheckSequencePlay = true;
                            itor.Play(a, playVersion, true, firstAudioTask.loop, firstAudioTask.volume);
                        }
                    });
            }

            // Drains the caller's queue. Every remaining task except the last has loop forced off
            // so the sequence can move on. For tasks A, B, C: A plays now, B is queued with loop
            // false, and C keeps its own loop setting.
            while (audioTaskQueue.Count > 0)
            {
                AudioTask itorAudioTask = audioTaskQueue.Dequeue();

                if (audioTaskQueue.Count > 0)
                {
                    itorAudioTask.loop = false;
                }

                itorAudioTask.playVersion = playVersion;

                // Preloads missing clips so that Update can find them in the cache once loading
                // finishes.
                if (!_ClipDictionary.ContainsKey(itorAudioTask.clipName))
                {
                    ResourceManager.LoadAudio("SoundFx/background/" + itorAudioTask.clipName,
                        delegate (AudioClip a)
                        {
                            if (!_ClipDictionary.ContainsKey(itorAudioTask.clipName))
                            {
                                _ClipDictionary.Add(itorAudioTask.clipName, a);
                            }
                        });
                }

                m_AudioTaskQueue.Enqueue(itorAudioTask);
            }
        }
    }

    /// <summary>
    /// 사운드 재생중인 시퀀스 Clip 처리 
    /// </summary>
    public void Update()
    {
        // m_CheckSequencePlay only becomes true after GetIdleAudioSourceWrap has created the
        // wrapper, so the wrapper exists here. The next clip starts only once the source reports
        // it is no longer playing.
        if (m_CheckSequencePlay && !m_AudioSourceWrap.isPlaying)
        {
            if (m_AudioTaskQueue.Count > 0)
            {
                AudioTask audioTask = m_AudioTaskQueue.Dequeue();

                if (_ClipDictionary.ContainsKey(audioTask.clipName))
                {
                    AudioClip clip = _ClipDictionary[audioTask.clipName];

                    if (m_Playable && clip != null)
                    {
                        m_CheckSequencePlay = true;
                        m_AudioSourceWrap.Play(clip, audioTask.playVersion, true, audioTask.loop, audioTask.volume);
                    }
                }

                else
                {
                    ResourceManager.LoadAudio("SoundFx/background/" + audioTask.clipName,
                        delegate (AudioClip a)
                        {
                            if (!_ClipDictionary.ContainsKey(audioTask.clipName))
                            {
                                _ClipDictionary.Add(audioTask.clipName, a);
                            }
                            if (m_Playable && a != null)
                            {
                                m_CheckSequencePlay = true;
                                m_AudioSourceWrap.Play(a, audioTask.playVersion, true, audioTask.loop, audioTask.volume);
                            }
                        });
                }
            }
        }
    }
    
    /// <summary>
    /// Returns the one wrapper whether or not it is playing, so every request reuses the same
    /// source and a new clip takes over from the current one. m_AudioObjRoot must be set before the
    /// first call.
    /// </summary>
    protected VTAudioSourceWrap GetIdleAudioSourceWrap()
    {
        if (m_AudioSourceWrap != null)
        {
            return m_AudioSourceWrap;
        }

        GameObject obj = new GameObject("BgSoundService");
        obj.transform.SetParent(m_AudioObjRoot.transform);

        m_AudioSourceWrap = obj.AddComponent<VTAudioSourceWrap>();
        m_AudioSourceWrap.bypassReverbZones = true;
        // Copies the stored mute flag, so a mute set before the first play still takes effect.
        m_AudioSourceWrap.mute = m_Mute;
        m_AudioSourceWrap.PlayOnAwake = false;

        return m_AudioSourceWrap;
    }

    /// <summary>
    /// Empties only the clip cache. Playback and the pending queue are left as they are, and later
    /// requests load their clips again.
    /// </summary>
    public void Clear()
    {
        _ClipDictionary.Clear();
    }
}
