/*
 * Lets one GameObject play several clips at once by keeping a pool of AudioSource components,
 * whose first entry is the source the base class uses for its forwarded properties. Each Play
 * takes an idle source from the pool, or adds a new one, and records the clip name and tag on its
 * item. Entries whose source was destroyed are pruned both during that search and during Stop.
 * Stop also halts every live source and bumps the version.
 */
using System.Collections.Generic;
using UnityEngine;

public class MixAudioSourceWrap : AudioSourceWrap
{
  protected List<MixAudioSourceWrap.AudioSourceItem> m_AudioSourceList = new List<MixAudioSourceWrap.AudioSourceItem>();
  private Coroutine m_Coroutine;

  protected override AudioSource mainAudioSource
  {
    get
    {
      // Seeds the pool with the source the base class adds lazily, so pool entry 0 is what
      // mainAudioSource returns.
      if (this.m_AudioSourceList.Count == 0)
      {
        MixAudioSourceWrap.AudioSourceItem audioSourceItem = new MixAudioSourceWrap.AudioSourceItem()
        {
          audioSource = base.mainAudioSource
        };
        this.m_AudioSourceList.Add(audioSourceItem);
      }
      return this.m_AudioSourceList[0].audioSource;
    }
  }

  protected MixAudioSourceWrap.AudioSourceItem GetGetIdleAudioSource()
  {
    int index;
    // Walks backwards so that RemoveAt on dead entries does not shift the indices still to visit.
    // The first non-playing source found from the end is reused, and that can be entry 0.
    for (index = this.m_AudioSourceList.Count - 1; index >= 0; --index)
    {
      if (this.m_AudioSourceList[index] == null || (UnityEngine.Object) this.m_AudioSourceList[index].audioSource == (UnityEngine.Object) null)
        this.m_AudioSourceList.RemoveAt(index);
      else if (!this.m_AudioSourceList[index].audioSource.isPlaying)
        return this.m_AudioSourceList[index];
    }
    // No idle source exists, so a new one is added with linear rolloff out to 50 units and
    // appended to the pool.
    AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
    audioSource.rolloffMode = AudioRolloffMode.Linear;
    audioSource.maxDistance = 50f;
    MixAudioSourceWrap.AudioSourceItem audioSourceItem = new MixAudioSourceWrap.AudioSourceItem()
    {
      audioSource = audioSource
    };
    this.m_AudioSourceList.Add(audioSourceItem);
    return audioSourceItem;
  }

  public override void Play(AudioClip clip, int version, bool stopMainAudio = true, bool loop = false, float volume = 1f)
  {
    if (version != this.m_Version)
      return;
    MixAudioSourceWrap.AudioSourceItem audioSourceItem = this.GetGetIdleAudioSource();
    audioSourceItem.clipName = clip.name;
    audioSourceItem.audioSource.clip = clip;
    audioSourceItem.audioSource.loop = loop;
    audioSourceItem.audioSource.volume = volume * SoundManager.TotalVolume;
    audioSourceItem.audioSource.Play();
  }

  public override void Play(string clipName, AudioClip clip, int version, bool stopMainAudio = true, bool loop = false, float volume = 1f)
  {
    if (version != this.m_Version)
      return;
    MixAudioSourceWrap.AudioSourceItem audioSourceItem = this.GetGetIdleAudioSource();
    audioSourceItem.clipName = clipName;
    // Copies this GameObject's tag onto the item.
    audioSourceItem.tag = this.tag;
    audioSourceItem.audioSource.loop = loop;
    audioSourceItem.audioSource.spatialBlend = 1f;
    audioSourceItem.audioSource.volume = volume * SoundManager.TotalVolume;
    // Assigns the clip only when it differs from the one already on the reused source.
    if ((UnityEngine.Object) audioSourceItem.audioSource.clip != (UnityEngine.Object) clip)
      audioSourceItem.audioSource.clip = clip;
    audioSourceItem.audioSource.Play();
  }

  public override void Stop()
  {
    ++this.m_Version;
    // Iterates backwards for the same reason as the idle search, pruning dead entries and stopping
    // only the sources that are playing.
    for (int index = this.m_AudioSourceList.Count - 1; index >= 0; --index)
    {
      if (this.m_AudioSourceList[index] == null || (UnityEngine.Object) this.m_AudioSourceList[index].audioSource == (UnityEngine.Object) null)
        this.m_AudioSourceList.RemoveAt(index);
      else if (this.m_AudioSourceList[index].audioSource.isPlaying)
        this.m_AudioSourceList[index].audioSource.Stop();
    }
  }

  public class AudioSourceItem
  {
    public AudioSource audioSource;
    public string clipName;
    public string tag;
  }
}
