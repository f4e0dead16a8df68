/*
 * Plays one clip at a time with a cross-fade between two AudioSources. When a new clip starts
 * while another is playing, the sources swap roles and the old one fades out over 0.5 s. The fade
 * runs as a stored action that Update ticks each frame. Stop bumps the version, drops queued tasks
 * and halts both sources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VTAudioSourceWrap : AudioSourceWrap
{
  protected AudioSource m_BackAudioSource;
  protected Queue<AudioTask> m_AudioTaskQueue = new Queue<AudioTask>();
  protected Action m_VolumeTransitionAct;
  protected float m_RemainTransitionTime;

  public override bool mute
  {
    get => this.mainAudioSource.mute;
    // Muting applies to both sources, so a clip that is fading out is silenced too.
    set => this.mainAudioSource.mute = this.backAudioSource.mute = value;
  }

  protected virtual AudioSource backAudioSource
  {
    get
    {
      if ((UnityEngine.Object) this.m_BackAudioSource == (UnityEngine.Object) null)
        this.m_BackAudioSource = this.gameObject.AddComponent<AudioSource>();
      return this.m_BackAudioSource;
    }
  }

  public override bool PlayOnAwake
  {
    get => this.mainAudioSource.playOnAwake;
    set => this.mainAudioSource.playOnAwake = value;
  }

  protected void Update()
  {
    if (this.m_VolumeTransitionAct == null)
      return;
    this.m_VolumeTransitionAct();
  }

  public override void Play(AudioClip clip, int version, bool stopMainAudio = true, bool loop = false, float volume = 0.8f)
  {
    if (version != this.m_Version)
      return;
    this.m_AudioTaskQueue.Clear();
    // If the same clip is already playing, only its loop flag and volume are updated and it is not
    // restarted.
    if ((UnityEngine.Object) this.mainAudioSource.clip == (UnityEngine.Object) clip && this.mainAudioSource.isPlaying)
    {
      this.mainAudioSource.loop = loop;
      this.mainAudioSource.volume = volume * SoundManager.TotalVolume;
    }
    else
    {
      if (this.mainAudioSource.isPlaying)
      {
        this.SwapAudio();
        this.SetupTransition(stopMainAudio);
      }
      // After the swap, the main source is the former back source. If it still holds this clip and
      // is playing, it is reused instead of restarted.
      if ((UnityEngine.Object) this.mainAudioSource.clip == (UnityEngine.Object) clip && this.mainAudioSource.isPlaying)
      {
        this.mainAudioSource.loop = loop;
        this.mainAudioSource.volume = volume * SoundManager.TotalVolume;
      }
      else
      {
        this.mainAudioSource.clip = clip;
        this.mainAudioSource.loop = loop;
        this.mainAudioSource.volume = volume * SoundManager.TotalVolume;
        this.mainAudioSource.Play();
      }
    }
  }

  public override void Stop()
  {
    ++this.m_Version;
    this.m_AudioTaskQueue.Clear();
    this.mainAudioSource.Stop();
    this.backAudioSource.Stop();
  }

  protected virtual void SetupTransition(bool stopMainAudio)
  {
    this.m_RemainTransitionTime = 0.5f;
    // Fades linearly from the back source's current volume down to 0; starting from 0.4, it is at
    // 0.2 after 0.25 s. When the time runs out, the action clears itself and stops the source only
    // if stopMainAudio is set.
    float startVolume = this.m_BackAudioSource.volume;
    this.m_VolumeTransitionAct = () =>
    {
      this.m_RemainTransitionTime -= Time.deltaTime;
      this.m_BackAudioSource.volume = Mathf.Max(0f, startVolume * this.m_RemainTransitionTime / 0.5f);
      if (this.m_RemainTransitionTime <= 0f)
      {
        this.m_VolumeTransitionAct = null;
        if (stopMainAudio)
          this.m_BackAudioSource.Stop();
      }
    };
  }

  protected virtual void SwapAudio()
  {
    // Exchanges the two roles. Reading backAudioSource creates that source if needed, so both
    // fields are set afterwards.
    AudioSource backAudioSource = this.mainAudioSource;
    this.m_MainAudioSource = this.backAudioSource;
    this.m_BackAudioSource = backAudioSource;
  }
}
