/*
 * Plays the game's music and sounds through one AudioManager object that persists across scene
 * loads. Named 2D sources are created on demand for UI one-shots, a UI loop, fight UI sounds and
 * two background-music slots, and a pool of positioned 3D sources serves hit sounds. Init must run
 * first, because every named source is added to that object and the volume setters reach them.
 * Clips load through ResourceManager by path, and the UI, fight and hit paths cache them in one
 * dictionary keyed by full path. New background tracks alternate between the two music sources,
 * and Update, called each frame, crossfades from the old one to the new.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameAudio;
using GameAudio.Config;


public static class AudioManager
{
    // root
    private const string RESOURCES_FIGHT_AUDIO_ROOT = "fps1/";
    // audio source
    private const string MUSIC_BG1 = "music_background1";
    private const string MUSIC_BG2 = "music_background2";
    private const string SOUND_UI = "sound_ui";
    private const string SOUND_UI_LOOP = "sound_ui_loop";
    private const string SOUND_FIGHT_2D = "sound_fight_2d";
    private const string SOUND_HIT_POINT = "hitPoint";
    private const float MIN_PLAY_DISTANCE = 0f;
    private static bool m_MusicMute = false;
    private static float m_MusicVolume = 1f;
    private static bool m_SoundMute = false;
    private static float m_SoundVolume = 1f;
    private static float m_FightSoundVolume = 1f;
    /// <summary>
    /// Name of the music source holding the current track; PlayBgMusic and StopBgMusic flip it
    /// between the two, and Update treats the other source as the one fading out.
    /// </summary>
    private static string m_curBgSourceName = MUSIC_BG1;
    // Announcer cues (AudioVoice).
    public static readonly AudioVoice voice = new AudioVoice();
    /// <summary>
    /// Crossfade state: while m_bFading is set, Update advances m_fadeTime from 0 to just past 1.
    /// </summary>
    private static bool m_bFading = false;
    private static float m_fadeTime = 0f;
    /// <summary>
    /// Per-key cooldown length and last play time, both in Time.time seconds, read and written only
    /// by PlayHitSound's cdNameKey branch.
    /// </summary>
    private static Dictionary<string, float> m_CdTimes = new Dictionary<string, float>();
    private static Dictionary<string, float> m_LastPlayTimes = new Dictionary<string, float>();
    private static Transform m_AudioManagerTrans;
    private static Transform m_ListenerParent;
    private static AudioListener m_AudioListener;
    /// <summary>
    /// Sources created lazily by GetSource, all as components on the manager object.
    /// </summary>
    private static Dictionary<string, AudioSource> m_Source = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Reusable 3D sources for PlayHitSound; an entry counts as free whenever its source is not
    /// playing.
    /// </summary>
    private static List<HitSourceItem> m_HitPool = new List<HitSourceItem>();
    /// <summary>
    /// Loaded clips keyed by full resource path, so one clip name under two prefixes is cached
    /// twice; Clear empties it.
    /// </summary>
    private static Dictionary<string, AudioClip> m_AudioClipDic = new Dictionary<string, AudioClip>();

    public static void Init()
    {
        // The manager object and listener are built only once; later calls only reread the three
        // volumes below.
        if (m_AudioManagerTrans == null)
        {
            m_Source = new Dictionary<string, AudioSource>();
            m_HitPool = new List<HitSourceItem>();

            m_AudioClipDic = new Dictionary<string, AudioClip>();

            GameObject go = new GameObject("AudioManager");
            m_AudioManagerTrans = go.transform;
            UnityEngine.Object.DontDestroyOnLoad(m_AudioManagerTrans);

            AudioManager.SetListener();
        }


        // These setters go through GetSource, so they need the object created above, and they
        // create both music sources and both UI sources on first call.
        AudioManager.MusicVolume = GlobalBattleParams.singleton.GetBattleParam("Music");
        AudioManager.SoundVolume = GlobalBattleParams.singleton.GetBattleParam("Sound");
        AudioManager.FightSoundVolume = GlobalBattleParams.singleton.GetBattleParam("FightSound");
    }

    

    /// <summary>
    /// Must be called every frame for a crossfade to advance. Example: music volume 0.8 and fade
    /// time 0.25 give the old source 0.6 and the new 0.2; the time grows by 0.8 per second, so a
    /// fade lasts about 1.25 s, after which the old source is stopped.
    /// </summary>
    public static void Update()
    {
        if (m_bFading)
        {
            AudioSource source = GetSource(m_curBgSourceName);

            AudioSource lastSource = GetSource(m_curBgSourceName == MUSIC_BG1 ? MUSIC_BG2 : MUSIC_BG1);

            lastSource.volume = (1 - m_fadeTime) * m_MusicVolume;
            source.volume = m_fadeTime * m_MusicVolume;
            m_fadeTime += Time.deltaTime * 0.8f;

            if (m_fadeTime > 1f)
            {
                m_bFading = false;
                lastSource.Stop();
            }
        }
    }

    /// <summary>
    /// With no parent, every pooled hit object is destroyed and the listener returns to the manager
    /// object; with a parent, the pool is kept. The old listener is destroyed only when a parent
    /// was recorded before, so the first call just adds one.
    /// </summary>
    public static void SetListener(Transform parent = null)
    {
        if (parent == null)
        {
            int i = 0;
            while (i < m_HitPool.Count)
            {
                UnityEngine.Object.Destroy(m_HitPool[i].SourceObject);
                i++;
            }
            m_HitPool.Clear();
        }

        if (parent == null)
        {
            parent = m_AudioManagerTrans;
        }

        if (m_ListenerParent != null)
        {
            UnityEngine.Object.Destroy(m_AudioListener);
        }
        m_ListenerParent = parent;
        // Unity's object test is false for a destroyed transform, so no listener is added to one.
        if (m_ListenerParent)
        {
            m_AudioListener = m_ListenerParent.gameObject.AddComponent<AudioListener>();
        }
    }

    /// <summary>
    /// Loads from SoundFx/Guide/ on every call without caching, and stops whatever the guide source
    /// was playing before the new clip starts.
    /// </summary>
    public static void PlayGuideVoice(string clipName)
    {
        if (m_AudioListener == null)
        {
            return;
        }

        string path = "SoundFx/Guide/" + clipName;
        // A separately named source, so stopping or replacing a guide voice leaves the sound_ui
        // source alone.
        AudioSource soundGuideSource = GetSource("sound_guide_ui");
        ResourceManager.LoadAudio(path, delegate (AudioClip clip)
        {
            PlayOneShot(soundGuideSource, clip, true, 1f, m_SoundVolume, m_SoundMute, 1f);
        });
    }

    public static void PlayUISound(string clipName, bool stopFirst = true)
    {
        if (m_AudioListener == null)
        {
            return;
        }

        string clipPath = "SoundFx/" + clipName;
        AudioSource soundUiSource = GetSource(SOUND_UI);
        // A cached clip plays at once; otherwise it is loaded and cached in the callback, where
        // the ContainsKey check keeps Dictionary.Add from throwing if the path has been stored
        // meanwhile.
        if (m_AudioClipDic.ContainsKey(clipPath))
        {
            PlayOneShot(soundUiSource, m_AudioClipDic[clipPath], stopFirst, 1f, m_SoundVolume, m_SoundMute, 1f);
            return;
        }

        ResourceManager.LoadAudio(clipPath, delegate (AudioClip clip)
        {
            if (!m_AudioClipDic.ContainsKey(clipPath))
            {
                m_AudioClipDic.Add(clipPath, clip);
            }
            PlayOneShot(soundUiSource, clip, stopFirst, 1f, m_SoundVolume, m_SoundMute, 1f);
        });
    }

    public static void StopUISound()
    {
        if (m_AudioListener == null)
        {
            return;
        }
        AudioSource soundUiSource = GetSource("sound_ui");
        soundUiSource.Stop();
    }

    /// <summary>
    /// Stops the UI sounds of the content screen being left: its one-shot and its loop.
    /// </summary>
    public static void CloseContentUISound()
    {
        StopUISound();
        StopUISoundLoop();
    }

    /// <summary>
    /// Never replaces a loop that is already playing: a new clip starts only after StopUISoundLoop.
    /// The clip comes from SoundFx/fps1/2D/, and mute is left to the SoundMute setter.
    /// </summary>
    public static void PlayUISoundLoop(string clipName)
    {
        if (m_AudioListener == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(clipName))
        {
            return;
        }

        if (null != GetSource(SOUND_UI_LOOP))
        {
            if (GetSource(SOUND_UI_LOOP).isPlaying)
            {
                return;
            }
        }
        string clipPath = "SoundFx/fps1/2D/" + clipName;
        ResourceManager.LoadAudio(clipPath, delegate (AudioClip clip)
        {
            if (clip != null)
            {
                AudioSource audioSource = GetSource(SOUND_UI_LOOP);
                audioSource.clip = clip;
                audioSource.volume = m_SoundVolume;
                audioSource.pitch = 1f;
                audioSource.loop = true;
                if (!audioSource.isPlaying)
                {
                    audioSource.Play();
                }
            }
        });

    }

    public static void StopUISoundLoop()
    {
        if (m_AudioListener == null)
        {
            return;
        }
        AudioSource soundUiSource = GetSource(SOUND_UI_LOOP);
        soundUiSource.Stop();
    }

    /// <summary>
    /// Overlapping variant: refuses inactive or disabled sources, sets the source volume, then
    /// plays through AudioSource.PlayOneShot, so earlier one-shots keep sounding unless stopFirst
    /// stops them. Loudness is volume times volumeScale.
    /// </summary>
    private static void PlayOneShot(AudioSource source, AudioClip clip, bool stopFirst, float volumeScale, float volume, bool mute, float pitch = 1f)
    {
        if (source == null || clip == null || !source.isActiveAndEnabled)
        {
            return;
        }

        if (stopFirst)
        {
            source.Stop();
        }
        source.volume = volume;
        source.mute = mute;
        source.pitch = pitch;
        source.PlayOneShot(clip, volumeScale);
    }

    /// <summary>
    /// Exclusive variant: assigns the clip and calls Play, replacing whatever the source was
    /// playing, and volumeScale becomes the source volume itself. Unlike the other variant it does
    /// not check that the source is active.
    /// </summary>
    private static void PlayOneShot(AudioSource source, AudioClip clip, bool stopFirst, float volumeScale, bool mute, float pitch = 1f)
    {
        if (source == null || clip == null)
        {
            return;
        }
        if (stopFirst)
        {
            source.Stop();
        }
        source.volume = volumeScale;
        source.pitch = pitch;
        source.mute = mute;
        source.clip = clip;
        source.Play();
    }

    /// <summary>
    /// Plays one of the battle's tracks (the game rule's Music), at random, after the delay in
    /// seconds; a rule without music leaves the music as it is.
    /// </summary>
    public static void PlayBattleBgm(float delay)
    {
        string[] music = global::졶.WorldManager.singleton != null ? global::졶.WorldManager.singleton.GetMusic() : null;
        if (music == null || music.Length == 0)
        {
            return;
        }
        // The track is picked now, before the delay; integer Random.Range excludes its upper
        // bound, so any index from 0 to Length-1 can come out.
        string clipName = music[UnityEngine.Random.Range(0, music.Length)];
        if (delay > 0f)
        {
            TimerManager.SetTimeOut(delay, () => PlayBgMusic(clipName));
        }
        else
        {
            PlayBgMusic(clipName);
        }
    }

    public static void PlayBgMusic(string clipName = null)
    {
        if (m_AudioListener == null)
        {
            return;
        }

        // An empty name falls back to a random title track; with no title tracks the music is
        // stopped instead.
        if (string.IsNullOrEmpty(clipName))
        {
            string[] musicNames = TitleMusicConfig.GetTitleMusicNames();
            if (musicNames != null && musicNames.Length > 0)
            {
                clipName = musicNames[UnityEngine.Random.Range(0, musicNames.Length)];
            }
            else
            {
                StopBgMusic();
                return;
            }
        }

        string path = "SoundFx/background/" + clipName;
        ResourceManager.LoadAudio(path, delegate (AudioClip clip)
        {
            if (clip != null)
            {
                // The new track goes to the source that was not current, which then becomes
                // current; the crossfade in Update raises it while the previous one fades. The
                // volume set here lasts only until the next Update overwrites it.
                m_curBgSourceName = (m_curBgSourceName == MUSIC_BG1 ? MUSIC_BG2 : MUSIC_BG1);
                AudioSource bgAudioSource = GetSource(m_curBgSourceName);
                bgAudioSource.clip = clip;
                bgAudioSource.volume = m_MusicVolume * (m_curBgSourceName == MUSIC_BG1 ? 1f : 0.5f);
                bgAudioSource.pitch = 1f;
                bgAudioSource.loop = true;
                if (!bgAudioSource.isPlaying)
                {
                    bgAudioSource.Play();
                }

                m_fadeTime = 0;
                m_bFading = true;
            }
        });
    }

    public static void StopBgMusic()
    {
        if (m_AudioListener == null)
        {
            return;
        }

        // Flips the current source and stops the newly current one, so the previously playing
        // track becomes the one Update fades out and then stops. Example: BG1 playing, current
        // becomes BG2, BG2 is stopped, and BG1 fades to silence in about 1.25 s.
        m_curBgSourceName = (m_curBgSourceName == MUSIC_BG1 ? MUSIC_BG2 : MUSIC_BG1);
        AudioSource audioSource = GetSource(m_curBgSourceName);
        audioSource.Stop();
        m_fadeTime = 0;
        m_bFading = true;
        
    }

    /// <summary>
    /// Checks only the current source, so it is false during a fade started by StopBgMusic even
    /// while the old track is still audible.
    /// </summary>
    public static bool IsBgMusicPlaying()
    {
        AudioSource audioSource = GetSource(m_curBgSourceName);
        return audioSource.isPlaying;
    }

    public static void PlayFightUIVoice(string clipName, bool stopFirst = false, float volumeScale = 1f, string sourceKey = "")
    {
        
    }

    /// <summary>
    /// sourceKey picks its own named source, created on first use, so stopFirst only stops that
    /// source. Mute is always passed false: SoundMute does not silence these, and only
    /// FightSoundVolume and volumeScale set their loudness.
    /// </summary>
    public static void PlayFightUISound(string clipName, bool stopFirst = false, float volumeScale = 1f, string sourceKey = "")
    {
        if (m_AudioListener == null)
        {
            return;
        }

        string clipPath = "SoundFx/fps1/2D/" + clipName;
        AudioSource audioSource = GetSource(string.IsNullOrEmpty(sourceKey) ? SOUND_FIGHT_2D : sourceKey);

        if (m_AudioClipDic.ContainsKey(clipPath))
        {
            PlayOneShot(audioSource, m_AudioClipDic[clipPath], stopFirst, volumeScale, m_FightSoundVolume, false, 1f);
            return;
        }
        ResourceManager.LoadAudio(clipPath, delegate (AudioClip clip)
        {
            if (!m_AudioClipDic.ContainsKey(clipPath))
            {
                m_AudioClipDic.Add(clipPath, clip);
            }
            PlayOneShot(audioSource, clip, stopFirst, volumeScale, m_FightSoundVolume, false, 1f);
        });
    }

    /// <summary>
    /// Plays a clip from the fps1/ root on the caller's source, with FightSoundVolume and never
    /// muted; the overlapping variant requires that source to be active and enabled.
    /// </summary>
    public static void PlayOneShot(AudioSource source, string clipName, float volumeScale = 1f, bool stopFirst = false)
    {
        if (m_AudioListener == null)
        {
            return;
        }

        string clipPath = "fps1/" + clipName;

        if (m_AudioClipDic.ContainsKey(clipPath))
        {
            PlayOneShot(source, m_AudioClipDic[clipPath], stopFirst, volumeScale, m_FightSoundVolume, false, 1f);
            return;
        }

        ResourceManager.LoadAudio(clipPath, delegate (AudioClip clip)
        {
            if (!m_AudioClipDic.ContainsKey(clipPath))
            {
                m_AudioClipDic.Add(clipPath, clip);
            }
            PlayOneShot(source, clip, stopFirst, volumeScale, m_FightSoundVolume, false, 1f);
        });
    }

    public static bool PlayHitSound(Vector3 pos, string clipName, float distance, float volume = 1f, string cdNameKey = null)
    {
        if (m_AudioListener == null)
        {
            return false;
        }
        // Sounds farther from the hero than distance are dropped, compared on squared lengths:
        // distance 10 with the hero 12 away gives 144 > 100, so false. With no hero the check is
        // skipped.
        if (HeroMain.singleton != null && (HeroMain.singleton.position - pos).sqrMagnitude > distance * distance)
        {
            return false;
        }
        // A cooldown key refuses a replay while less than the key's cooldown has passed since its
        // last play; a new key starts with zero cooldown and zero last time, so its first call
        // goes through.
        if (!string.IsNullOrEmpty(cdNameKey))
        {
            if (!m_CdTimes.ContainsKey(cdNameKey))
            {
                m_CdTimes.Add(cdNameKey, 0f);
            }
            if (!m_LastPlayTimes.ContainsKey(cdNameKey))
            {
                m_LastPlayTimes.Add(cdNameKey, 0f);
            }
            float cdTime = m_CdTimes[cdNameKey];
            float lastPlayTime = m_LastPlayTimes[cdNameKey];
            if (UnityEngine.Time.time - lastPlayTime < cdTime)
            {
                return false;
            }
            m_LastPlayTimes[cdNameKey] = UnityEngine.Time.time;
            m_CdTimes[cdNameKey] = 0f * UnityEngine.Random.Range(0.6f, 1.4f);
        }
        bool getNull = true;

        GameObject gameObj = null;
        HitSourceItem source = null;

        //查找有没有空闲资源
        for (int i = 0; i < m_HitPool.Count; i++)
        {
            // A pooled source is reused once it stops playing, so it keeps the maxDistance it was
            // created with rather than this call's distance.
            if (!m_HitPool[i].IsPlaying)
            {
                getNull = false;
                source = m_HitPool[i];
                break;
            }
        }

        //没有空闲资源 新建AudioSorce
        if (getNull)
        {
            // Linear rolloff with full spatial blend makes the hit fully 3D, reaching silence at
            // maxDistance.
            gameObj = new GameObject(SOUND_HIT_POINT);
            AudioSource item = gameObj.AddComponent<AudioSource>();
            item.maxDistance = distance;
            item.rolloffMode = AudioRolloffMode.Linear;
            item.spatialBlend = 1f;
            GameObject gameObj2 = gameObj;
            source = new HitSourceItem(item, gameObj2);
            source.SourceTransform.SetParent(m_AudioManagerTrans);

            m_HitPool.Add(source);
        }

        source.Position = pos;
        //加载音效
        string clipPath = "fps1/" + clipName;

        if (m_AudioClipDic.ContainsKey(clipPath))
        {
            // Pitch is drawn between 0.8 and 1.2 on every play, so repeated hits vary.
            PlayOneShot(source.Source, m_AudioClipDic[clipPath], false, m_FightSoundVolume * volume, false, UnityEngine.Random.Range(0.8f, 1.2f));
            return true;
        }

        ResourceManager.LoadAudio(clipPath, delegate (AudioClip clip)
        {
            if (!m_AudioClipDic.ContainsKey(clipPath))
            {
                m_AudioClipDic.Add(clipPath, clip);
            }
            PlayOneShot(source.Source, clip, false, m_FightSoundVolume * volume, false, UnityEngine.Random.Range(0.8f, 1.2f));
        });

        // True means the sound was accepted, even when its clip is still loading.
        return true;
    }

    /// <summary>
    /// Creates the named source on first request as a new component on the manager object; the
    /// field dereference throws if Init has not built that object yet.
    /// </summary>
    private static AudioSource GetSource(string name)
    {
        if (!m_Source.ContainsKey(name))
        {
            AudioSource value = m_AudioManagerTrans.gameObject.AddComponent<AudioSource>();
            m_Source.Add(name, value);
        }
        return m_Source[name];
    }

    public static bool MusicMute 
    {
        get
        {
            return m_MusicMute;
        }
        set
        {
            m_MusicMute = value;
            // Both music sources are muted, so a crossfade in progress stays silent as well.
            GetSource(MUSIC_BG1).mute = m_MusicMute;
            GetSource(MUSIC_BG2).mute = m_MusicMute;
        }
    }

    public static float MusicVolume 
    {
        get
        {
            return m_MusicVolume;
        }
        set
        {
            // Sets both music sources to full volume at once; a running crossfade overwrites this
            // on the next Update.
            m_MusicVolume = value;
            GetSource(MUSIC_BG1).volume = m_MusicVolume;
            GetSource(MUSIC_BG2).volume = m_MusicVolume;
        }
    }

    public static bool SoundMute
    {
        get 
        {
            return m_SoundMute;
        }
        set 
        {
            m_SoundMute = value;
            GetSource(SOUND_UI).mute = m_SoundMute;
            GetSource(SOUND_UI_LOOP).mute = m_SoundMute;
        }
    }

    public static float SoundVolume
    {
        get 
        {
            return m_SoundVolume;
        }
        set 
        {
            m_SoundVolume = value;
            GetSource(SOUND_UI).volume = m_SoundVolume;
            GetSource(SOUND_UI_LOOP).volume = m_SoundVolume;
        }
    }

    public static float FightSoundVolume
    {
        get
        {
            return m_FightSoundVolume;
        }
        set
        {
            // Only stored: fight and hit sounds read it when they start, so sounds already playing
            // keep their old volume.
            m_FightSoundVolume = value;
        }
    }

    public static string GetBGMusicName()
    {
        AudioSource curAudioSourceBg = GetSource(m_curBgSourceName);
        // Returns an empty string, after a warning, when the current music source has no clip yet.
        if (curAudioSourceBg == null || curAudioSourceBg.clip == null)
        {
            Logger.Warning("GetBGMusicName m_curBgSourceName=" + m_curBgSourceName + "   null!!");
            return string.Empty;
        }
        return curAudioSourceBg.clip.name;
    }

    /// <summary>
    /// Forgets cooldowns and cached clips; the named sources, the hit pool and the listener are
    /// kept.
    /// </summary>
    public static void Clear()
    {
        m_CdTimes.Clear();
        m_LastPlayTimes.Clear();
        m_AudioClipDic.Clear();
    }
}


namespace GameAudio
{
    /// <summary>
    /// A pooled hit source together with its GameObject, which SetListener destroys, and its
    /// transform, which places the sound.
    /// </summary>
    internal class HitSourceItem
    {
        public AudioSource Source;
        public GameObject SourceObject;
        public Transform SourceTransform;
        public HitSourceItem(AudioSource source, GameObject sourceObject)
        {
            Source = source;
            SourceObject = sourceObject;
            SourceTransform = sourceObject.transform;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Source.PlayOneShot(clip);
        }

        /// <summary>
        /// PlayHitSound treats the item as free whenever this is false.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return Source.isPlaying;
            }
        }

        public float Volume
        {
            set
            {
                Source.volume = value;
            }
        }

        public Vector3 Position
        {
            set
            {
                SourceTransform.position = value;
            }
        }
    }
}
