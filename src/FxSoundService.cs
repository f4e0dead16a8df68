using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 3D effect sounds played on scene objects. Each object has one wrap for plain sounds, replaced
/// by the next sound, and one more wrap per tag for mixed sounds that play alongside it.
/// </summary>
public class FxSoundService : ISoundService
{
	public bool playable{
		get{
			return m_Playable;
		}
		set{
			// Only a real change acts. Turning playback off stops every wrap, but turning it on
			// again restarts nothing.
			if(m_Playable != value)
			{
				m_Playable = value;
				if(!m_Playable)
				{
					Stop();
				}
			}
		}
	}

	public bool mute{
		get{
			return m_Mute;
		}
		set{
			if(m_Mute != value)
			{
				m_Mute = value;
				// Wraps made later take m_Mute in CreateAudioSourceWrap, so every wrap follows
				// this flag.
				for (int index = 0; index < m_AudioSourceList.Count; index++) {
					if( m_AudioSourceList[index] != null )
						m_AudioSourceList[index].mute = m_Mute;
				}
			}
		}
	}

	protected bool m_Playable = true;
	protected bool m_Mute;

	protected GameObject m_AudioObjRoot;
	protected List<AudioSourceWrap> m_AudioSourceList = new List<AudioSourceWrap>();
	private Dictionary<string, AudioClip> audioResCache = new Dictionary<string, AudioClip>();

	public FxSoundService(GameObject root)
	{
		m_AudioObjRoot = root;
	}

	public void Update()
	{
		// Destroyed wraps compare equal to null in Unity, and dropping them here keeps the list
		// from growing.
		m_AudioSourceList.RemoveAll(wrap => wrap == null);
	}

	public void Play()
	{
	}

	public void Stop()
	{
		for (int index = 0; index < m_AudioSourceList.Count; index++) {
			if( m_AudioSourceList[index] != null )
				m_AudioSourceList[index].Stop();
		}
	}

	public void Pause()
	{
	}

	public void UnPause()
	{
	}

	public void Clear()
	{
		audioResCache.Clear();
	}

	public void PlaySoundOnGameObject(GameObject go, string clipName, string tag, bool loop, bool replaySameClip)
	{
		if (go == null)
			return;
		// Plain sounds on one object share the wrap named "fx_" + tag, so a new clip there
		// replaces the one playing.
		PlayOnWrap(GetAudioSourceWrap(go.transform, "fx_" + tag), clipName, loop, replaySameClip);
	}

	public void PlayMixSoundOnGameObject(GameObject go, string clipName, string tag, bool loop, bool replaySameClip)
	{
		if (go == null)
			return;
		// With no tag the clip name keys the wrap. For example, an empty tag with clip "boom" uses
		// "mix_boom", so each clip mixes on its own wrap.
		PlayOnWrap(GetAudioSourceWrap(go.transform, "mix_" + (string.IsNullOrEmpty(tag) ? clipName : tag)), clipName, loop, replaySameClip);
	}

	public void PlaySoundAtPos(Vector3 pos, string clipName)
	{
		AudioSourceWrap wrap = null;
		for (int i = 0; i < m_AudioSourceList.Count; i++) {
			// An idle wrap under the root is reused; a new one is made only when all of them are
			// playing.
			if (m_AudioSourceList[i] != null && m_AudioSourceList[i].transform.parent == m_AudioObjRoot.transform && !m_AudioSourceList[i].isPlaying)
			{
				wrap = m_AudioSourceList[i];
				break;
			}
		}
		if (wrap == null)
			wrap = CreateAudioSourceWrap(m_AudioObjRoot.transform, "pos_" + clipName);
		wrap.transform.position = pos;
		PlayOnWrap(wrap, clipName, false, true);
	}

	public void StopSoundOnGameObject(GameObject go)
	{
		if (go == null)
			return;
		for (int i = 0; i < m_AudioSourceList.Count; i++) {
			if (m_AudioSourceList[i] != null && m_AudioSourceList[i].transform.parent == go.transform)
				m_AudioSourceList[i].Stop();
		}
	}

	void PlayOnWrap(AudioSourceWrap wrap, string clipName, bool loop, bool replaySameClip)
	{
		if (!playable || clipName.IsNullOrEmpty())
			return;
		// Unless a replay is asked for, the same clip already playing on this wrap keeps going
		// untouched.
		if (!replaySameClip && wrap.isPlaying && wrap.clip != null && wrap.clip.name == clipName)
			return;
		// The version is taken before any load starts, so a load that ends late still passes the
		// number of its own request.
		int version = ++wrap.version;
		if (audioResCache.ContainsKey(clipName))
		{
			// A cached null stays cached, so that clip is neither played nor loaded again.
			if (audioResCache[clipName] != null)
				wrap.Play(clipName, audioResCache[clipName], version, true, loop, AudioManager.FightSoundVolume);
			return;
		}
		ResourceManager.LoadAudio("SoundFx/" + clipName, delegate (AudioClip clip) {
			// Only the first result for a name is stored. Two loads of one clip started together
			// both play.
			if (!audioResCache.ContainsKey(clipName))
				audioResCache.Add(clipName, clip);
			// The object may have been destroyed while the clip loaded.
			if (playable && clip != null && wrap != null)
				wrap.Play(clipName, clip, version, true, loop, AudioManager.FightSoundVolume);
		});
	}

	AudioSourceWrap GetAudioSourceWrap(Transform parent, string name)
	{
		for (int i = 0; i < m_AudioSourceList.Count; i++) {
			if (m_AudioSourceList[i] != null && m_AudioSourceList[i].transform.parent == parent && m_AudioSourceList[i].name == name)
				return m_AudioSourceList[i];
		}
		return CreateAudioSourceWrap(parent, name);
	}

	AudioSourceWrap CreateAudioSourceWrap(Transform parent, string name)
	{
		GameObject audioObj = new GameObject(name);
		audioObj.transform.SetParent(parent, false);
		AudioSourceWrap audioSourceWrap = audioObj.AddComponent<AudioSourceWrap>();
		audioSourceWrap.mute = m_Mute;
		audioSourceWrap.PlayOnAwake = false;
		m_AudioSourceList.Add(audioSourceWrap);
		return audioSourceWrap;
	}
}
