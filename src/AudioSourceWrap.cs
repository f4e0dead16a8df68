/*
 * Wraps an AudioSource that is added to the owning GameObject on first use, passes common
 * properties through to it, and starts playback. Playback is gated by a version number: callers
 * pass the version they hold, and Stop adds one to it so requests made before the stop are
 * ignored. The overload that takes a clip name switches the source to full 3D. When the audio clip
 * settings table has a line for that name, it also applies a custom rolloff curve from a static
 * cache that every instance shares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioSourceWrap : MonoBehaviour
{
  /// <summary>
  /// Compared with the version passed to Play. Only Stop changes it in this class, by adding one.
  /// </summary>
  protected int m_Version;
  protected object m_Flag;
  protected AudioSource m_MainAudioSource;
  /// <summary>
  /// Key of the rolloff curve this source last received. It starts at 0.
  /// </summary>
  private float m_LastCurveKey;
  /// <summary>
  /// Rolloff curves shared by all wrappers, keyed by the value built in the clip-name Play. Only
  /// Clear empties it.
  /// </summary>
  private static Dictionary<float, AnimationCurve> s_RolloffCurveMap = new Dictionary<float, AnimationCurve>();

  public static void Clear()
  {
    AudioSourceWrap.s_RolloffCurveMap.Clear();
  }

  public virtual int version
  {
    get => this.m_Version;
    set => this.m_Version = value;
  }

  public virtual bool isPlaying => this.mainAudioSource.isPlaying;

  public virtual bool PlayOnAwake
  {
    get => this.mainAudioSource.playOnAwake;
    set => this.mainAudioSource.playOnAwake = value;
  }

  public virtual float volume
  {
    get => this.mainAudioSource.volume;
    set => this.mainAudioSource.volume = value;
  }

  public virtual float time => this.mainAudioSource.time;

  public virtual AudioClip clip => this.mainAudioSource.clip;

  public virtual bool bypassReverbZones
  {
    get => this.mainAudioSource.bypassReverbZones;
    set => this.mainAudioSource.bypassReverbZones = value;
  }

  public virtual float reverbZoneMix
  {
    get => this.mainAudioSource.reverbZoneMix;
    set => this.mainAudioSource.reverbZoneMix = value;
  }

  public virtual object flag
  {
    get => this.m_Flag;
    set => this.m_Flag = value;
  }

  public virtual bool mute
  {
    get => this.mainAudioSource.mute;
    set => this.mainAudioSource.mute = value;
  }

  /// <summary>
  /// Adds an AudioSource to this GameObject on first use, or again after the stored one is
  /// destroyed, because Unity's == treats a destroyed object as null.
  /// </summary>
  protected virtual AudioSource mainAudioSource
  {
    get
    {
      if ((UnityEngine.Object) this.m_MainAudioSource == (UnityEngine.Object) null)
        this.m_MainAudioSource = this.gameObject.AddComponent<AudioSource>();
      return this.m_MainAudioSource;
    }
  }

  public virtual void Play(AudioClip clip, int version, bool stopMainAudio = true, bool loop = false, float volume = 1f)
  {
    if (version != this.m_Version)
      return;
    this.mainAudioSource.clip = clip;
    this.mainAudioSource.loop = loop;
    // The requested volume is scaled by the global total, so 1 with TotalVolume 0.5 plays at 0.5.
    this.mainAudioSource.volume = volume * SoundManager.TotalVolume;
    this.mainAudioSource.Play();
  }

  public virtual void Play(string clipName, AudioClip clip, int version, bool stopMainAudio = true, bool loop = false, float volume = 1f)
  {
    if (version != this.m_Version)
      return;
    this.mainAudioSource.clip = clip;
    this.mainAudioSource.loop = loop;
    this.mainAudioSource.volume = volume * SoundManager.TotalVolume;
    this.mainAudioSource.spatialBlend = 1f;
    this.mainAudioSource.spread = 180f;
    AudioClipSetting line = ConfigManager.GetConfig<ConfigAudioClipSetting>().GetLine(clipName);
    if (line != null)
    {
      // Packs the two curve volumes into one float key. For example, min 1 and max 0.2 give 100.2,
      // and any line with the same pair reuses one cached curve whose keys sit at 0 and 1.
      float key = line.MinDistanceVolume * 100f + line.MaxDistanceVolume;
      if (!AudioSourceWrap.s_RolloffCurveMap.ContainsKey(key))
      {
        AnimationCurve curve = new AnimationCurve();
        curve.AddKey(0.0f, line.MinDistanceVolume);
        curve.AddKey(1f, line.MaxDistanceVolume);
        AudioSourceWrap.s_RolloffCurveMap.Add(key, curve);
      }
      // Skips reassigning the curve when this source already received the same key last time.
      if (key != this.m_LastCurveKey)
        this.mainAudioSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff, AudioSourceWrap.s_RolloffCurveMap[key]);
      this.mainAudioSource.minDistance = (float) line.MinDistance;
      this.mainAudioSource.maxDistance = (float) line.MaxDistance;
      this.mainAudioSource.rolloffMode = AudioRolloffMode.Custom;
      this.m_LastCurveKey = key;
    }
    this.mainAudioSource.Play();
  }

  public virtual void Stop()
  {
    ++this.m_Version;
    this.mainAudioSource.Stop();
  }
}
