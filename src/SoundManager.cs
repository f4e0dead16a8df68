/*
 * Singleton that owns the game's sound services and routes play, stop, mute and volume requests to
 * them by name. The first access to Instance builds a root GameObject that survives scene loads
 * and registers four services on it in order: background, speech, effect and UI. It then hooks UI
 * button sounds and applies the stored music volume. Methods given a service name act on that one
 * service, while an empty or null name applies the action to every registered service through
 * InvokeForEach. Effect sounds played with a group id are throttled by a fixed group priority and
 * a four-second window, both held in static fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
  /// <summary>
  /// Global factor that the audio source wrappers multiply into every requested volume.
  /// </summary>
  public static float TotalVolume = 0.5f;
  public static float musicBgVolume = 1f;
  protected IndexedMap<string, ISoundService> m_ServiceMap = new IndexedMap<string, ISoundService>();
  private static SoundManager s_Instance;
  private static Transform s_Root;
  /// <summary>
  /// Group and time of the last grouped effect that was allowed to play. Both start at 0.
  /// </summary>
  private static int s_LastGroupId;
  private static float s_LastSoundTime = 0.0f;
  private static int s_GroupSoundId;
  /// <summary>
  /// Group ids in priority order, with the earliest the highest. The list is built on the first
  /// grouped effect request.
  /// </summary>
  private static List<int> s_GroupPriority;

  public static float MusicVolume
  {
    get => SoundManager.musicBgVolume;
    // Setting the volume also pushes it to the background service's wrapper, so this setter
    // touches Instance and may create it.
    set
    {
      SoundManager.musicBgVolume = value;
      SoundManager.Instance.SetVolumeBg();
    }
  }

  public static SoundManager Instance
  {
    get
    {
      if (SoundManager.s_Instance == null)
      {
        SoundManager.s_Root = new GameObject(nameof (SoundManager)).transform;
        UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object) SoundManager.s_Root);
        // Stored before the services are added and before MusicVolume is set, so the nested
        // Instance access from the MusicVolume setter returns this object instead of building
        // another.
        SoundManager.s_Instance = new SoundManager();
        BgSoundService soundService1 = new BgSoundService(SoundManager.s_Root.gameObject);
        SoundManager.s_Instance.AddService("BGSoundService", (ISoundService) soundService1);
        SpeechSoundService soundService2 = new SpeechSoundService(SoundManager.s_Root.gameObject);
        SoundManager.s_Instance.AddService("SpeechSoundService", (ISoundService) soundService2);
        FxSoundService soundService3 = new FxSoundService(SoundManager.s_Root.gameObject);
        SoundManager.s_Instance.AddService("FxSoundService", (ISoundService) soundService3);
        UISoundService soundService4 = new UISoundService(SoundManager.s_Root.gameObject);
        SoundManager.s_Instance.AddService("UISoundService", (ISoundService) soundService4);
        // Button UI sound requests are routed to PlayUISound on this instance.
        ButtonSound.PlayUISoundAction += new System.Action<string>(SoundManager.s_Instance.PlayUISound);
        SoundManager.MusicVolume = GlobalBattleParams.singleton.GetBattleParam("Music");
      }
      return SoundManager.s_Instance;
    }
  }

  public void Update()
  {
    // Ticks each registered service in registration order, skipping null entries.
    for (int index = 0; index < this.m_ServiceMap.Count; ++index)
    {
      if (this.m_ServiceMap[index] != null)
        this.m_ServiceMap[index].Update();
    }
  }

  public bool AddService(string serviceName, ISoundService soundService)
  {
    // Returns false for an empty name, a null service, or a name that is already registered.
    return !string.IsNullOrEmpty(serviceName) && soundService != null && this.m_ServiceMap.Add(serviceName, soundService);
  }

  /// <summary>
  /// The key indexer of IndexedMap throws KeyNotFoundException for an unknown name, and every
  /// method below that is given a service name goes through this lookup.
  /// </summary>
  public ISoundService GetService(string key) => this.m_ServiceMap[key];

  public bool ContainService(string key) => this.m_ServiceMap.Contains(key);

  public void RemoveService(string serviceName) => this.m_ServiceMap.Remove(serviceName);

  public void SetPlayable(bool playable, string serviceName)
  {
    if (!string.IsNullOrEmpty(serviceName))
    {
      this.GetService(serviceName).playable = playable;
    }
    else
    {
      // An empty or null name applies the setting to every registered service.
      this.InvokeForEach(service => service.playable = playable);
    }
  }

  public void Mute(string serviceName)
  {
    if (!string.IsNullOrEmpty(serviceName))
    {
      this.GetService(serviceName).mute = true;
    }
    else
    {
      this.InvokeForEach(service => service.mute = true);
    }
  }

  public void Unmute(string serviceName)
  {
    if (!string.IsNullOrEmpty(serviceName))
    {
      this.GetService(serviceName).mute = false;
    }
    else
    {
      this.InvokeForEach(service => service.mute = false);
    }
  }

  public void Play(string serviceName)
  {
    if (!string.IsNullOrEmpty(serviceName))
    {
      this.GetService(serviceName).Play();
    }
    else
    {
      this.InvokeForEach(service => service.Play());
    }
  }

  public void Stop(string serviceName)
  {
    if (!string.IsNullOrEmpty(serviceName))
    {
      this.GetService(serviceName).Stop();
    }
    else
    {
      this.InvokeForEach(service => service.Stop());
    }
  }

  public void Pause(string serviceName)
  {
    if (!string.IsNullOrEmpty(serviceName))
    {
      this.GetService(serviceName).Pause();
    }
    else
    {
      this.InvokeForEach(service => service.Pause());
    }
  }

  public void UnPause(string serviceName)
  {
    if (!string.IsNullOrEmpty(serviceName))
    {
      this.GetService(serviceName).UnPause();
    }
    else
    {
      this.InvokeForEach(service => service.UnPause());
    }
  }

  public void SetVolumeBg()
  {
    // Does nothing until the background service has a wrapper. The wrapper then receives
    // musicBgVolume as it is stored.
    if (!((UnityEngine.Object) (this.GetService("BGSoundService") as BgSoundService).m_AudioSourceWrap != (UnityEngine.Object) null))
      return;
    (this.GetService("BGSoundService") as BgSoundService).m_AudioSourceWrap.volume = SoundManager.musicBgVolume;
  }

  protected void InvokeForEach(System.Action<ISoundService> act)
  {
    for (int index = 0; index < this.m_ServiceMap.Count; ++index)
    {
      if (this.m_ServiceMap[index] != null && act != null)
        act(this.m_ServiceMap[index]);
    }
  }

  public void Clear()
  {
    for (int index = 0; index < this.m_ServiceMap.Count; ++index)
    {
      if (this.m_ServiceMap[index] != null)
        this.m_ServiceMap[index].Clear();
    }
  }

  public void PlayBgSound(string clipName, bool stopMainAudio = true, bool loop = false)
  {
    BgSoundService service = this.GetService("BGSoundService") as BgSoundService;
    service.PlaySound(clipName, stopMainAudio, loop, SoundManager.musicBgVolume);
  }

  public void PlayBgSoundSequence(Queue<AudioTask> playTask)
  {
    BgSoundService service = this.GetService("BGSoundService") as BgSoundService;
    service.PlaySoundSequence(playTask);
  }

  public void PlaySpeechSound(
    string clipName,
    float volume = 1f,
    bool isGuideSpeech = false)
  {
    // Speech that is not guide speech is dropped while a guide is running.
    if (GuideManager.IsGuiding() && !isGuideSpeech)
      return;
    Logger.Log("PlaySpeechSound {0}", (object) clipName);
    SpeechSoundService service = this.GetService("SpeechSoundService") as SpeechSoundService;
    // The final volume is the fight sound volume times the requested factor.
    service.PlaySound(clipName, true, false, AudioManager.FightSoundVolume * volume);
  }

  public void FadeStopSpeechSound()
  {
    (this.GetService("SpeechSoundService") as SpeechSoundService).FadeStop();
  }

  public void PlaySoundDelay(string clipName, float delaySec, float volume = 1f)
  {
    SpeechSoundService service = this.GetService("SpeechSoundService") as SpeechSoundService;
    service.PlaySoundDelay(clipName, delaySec, true, false, volume);
  }

  public void PlaySpeechSequence(Queue<AudioTask> playTask)
  {
    SpeechSoundService service = this.GetService("SpeechSoundService") as SpeechSoundService;
    service.PlaySoundSequence(playTask);
  }

  public void PlaySoundFx(GameObject go, string clipName, bool isLoop = false)
  {
    FxSoundService service = this.GetService("FxSoundService") as FxSoundService;
    service.PlaySoundOnGameObject(go, clipName, "", isLoop, true);
  }

  public void PlaySoundFx(GameObject go, string clipName, int groupId, bool isLoop)
  {
    if (GuideManager.IsGuiding())
      return;
    if (SoundManager.s_GroupPriority == null)
    {
      SoundManager.s_GroupPriority = new List<int>();
      SoundManager.s_GroupPriority.Add(4);
      SoundManager.s_GroupPriority.Add(2);
      SoundManager.s_GroupPriority.Add(1);
      SoundManager.s_GroupPriority.Add(3);
    }
    // Skips the effect when the new group does not rank above the last played group and fewer than
    // 4 s have passed. For example, if group 2 (index 1) played one second ago, group 1 (index 2)
    // is blocked but group 4 (index 0) plays. Ids outside the list get index -1.
    if (SoundManager.s_GroupPriority.IndexOf(groupId) >= SoundManager.s_GroupPriority.IndexOf(SoundManager.s_LastGroupId) && (double) Time.realtimeSinceStartup - (double) SoundManager.s_LastSoundTime < 4.0)
    {
      Logger.Log("音效触发group优先级或组内cd,不再播放,lastGroupId={0},lastSoundTime={1},groupId={2}", (object) SoundManager.s_LastGroupId, (object) SoundManager.s_LastSoundTime, (object) groupId);
    }
    else
    {
      this.GetService("FxSoundService");
      // Records this group and time before playing, so they become the reference for the next
      // grouped request.
      SoundManager.s_LastGroupId = groupId;
      SoundManager.s_LastSoundTime = Time.realtimeSinceStartup;
      this.PlaySoundFx(go, clipName, isLoop);
    }
  }

  public void PlayMixSoundFx(
    GameObject go,
    string clipName,
    string tag = "",
    bool loop = false,
    bool replaySameClip = true)
  {
    FxSoundService service = this.GetService("FxSoundService") as FxSoundService;
    service.PlayMixSoundOnGameObject(go, clipName, tag, loop, replaySameClip);
  }

  public void StopGroupSound(GameObject go) => SoundManager.s_GroupSoundId = 0;

  public void PlaySoundFxAtPos(Vector3 pos, string clipName)
  {
    FxSoundService service = this.GetService("FxSoundService") as FxSoundService;
    service.PlaySoundAtPos(pos, clipName);
  }

  public void StopSoundFx(GameObject go)
  {
    FxSoundService service = this.GetService("FxSoundService") as FxSoundService;
    service.StopSoundOnGameObject(go);
  }

  public void PlayUISound(string clipName)
  {
    UISoundService service = this.GetService("UISoundService") as UISoundService;
    // Uses the global UI sound volume from AudioManager. The overload below takes an explicit
    // volume instead.
    service.PlaySound(clipName, AudioManager.SoundVolume, false);
  }

  public void PlayUISound(string clipName, float volume)
  {
    UISoundService service = this.GetService("UISoundService") as UISoundService;
    service.PlaySound(clipName, volume, false);
  }

  public void PlayLoopUISound(string clipName, float volume = 1f)
  {
    UISoundService service = this.GetService("UISoundService") as UISoundService;
    service.PlaySound(clipName, volume, true);
  }

  public void StopUISound(string clipName)
  {
    UISoundService service = this.GetService("UISoundService") as UISoundService;
    service.StopSound(clipName);
  }
}
