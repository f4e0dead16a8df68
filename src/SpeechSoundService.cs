/*
 * Plays game audio through AudioSourceWrap components created under a root GameObject.
 * SpeechSoundService drives one lazily created wrapper: single clips play at once or after a
 * timer, and a sequence plays its first clip at once while Update plays the rest one by one
 * whenever the wrapper is idle. UISoundService keeps one wrapper per clip name, so different clips
 * can sound together. Both services cache clips by bare name and load any uncached clip through
 * ResourceManager.LoadAudio, playing it in the load callback. Each request increments the
 * wrapper's version and passes that number to Play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeechSoundService :ISoundService
{
    public bool playable{
        get{
            return m_Playable;
        }
        // Stop is called before m_Playable changes because Stop returns early once the flag is
        // false; setting the flag first would leave the clip playing.
        set{
            if(m_Playable != value)
            {
                if(!value)
                {
                    Stop();
                }
                m_Playable = value;
            }
        }
    }
	
    public bool mute{
        get{
            return m_Mute;
        }
        // Also applied to the wrapper if it exists; a wrapper created later picks up m_Mute in
        // GetIdleAudioSourceWrap.
        set{
            if(m_Mute != value)
            {
                m_Mute = value;
                if(m_AudioSourceWrap != null)
                    m_AudioSourceWrap.mute = m_Mute;
            }
        }
    }
	
	
    protected bool m_Playable = true;
    protected bool m_Mute;

    protected GameObject m_AudioObjRoot;
    protected AudioSourceWrap m_AudioSourceWrap;
	
    //all sounds
    private Dictionary<string, AudioClip> audioResCache;
    /// <summary>
    /// Remaining tasks of a sequence, consumed one per idle frame by Update; PlaySound,
    /// PlaySoundDelay and PlaySoundSequence all clear it.
    /// </summary>
    protected Queue<AudioTask> m_AudioTaskQueue = new Queue<AudioTask>();

    /// <summary>
    /// True while a sequence is running. It is only set after GetIdleAudioSourceWrap has created
    /// the wrapper, so Update can read m_AudioSourceWrap.isPlaying without a null check.
    /// </summary>
    protected bool m_CheckSequencePlay;
	
	private int curSoundVersion;
	
    public SpeechSoundService(GameObject root)
    {
        m_AudioObjRoot = root;
        audioResCache = new Dictionary<string, AudioClip>();
    }

    public void Update ()
    {
		// Advances the sequence only when the wrapper has gone quiet. If the queue is empty the
		// flag simply stays set. A task whose clip is null, or that arrives while not playable, is
		// dropped, and the next idle frame takes the following task.
		if(m_CheckSequencePlay &&	!m_AudioSourceWrap.isPlaying 
		)
		{
			if( m_AudioTaskQueue.Count>0)
			{
				AudioTask task = m_AudioTaskQueue.Dequeue();
				if( audioResCache.ContainsKey(task.clipName) )
				{
					AudioClip clip = audioResCache[task.clipName];

					if( playable && clip != null )
					{
						m_CheckSequencePlay = true;
						// Each queued task carries the version of the sequence's first clip, set
						// in PlaySoundSequence.
						m_AudioSourceWrap.Play(clip, task.playVersion, true, task.loop, task.volume );
					}
				}
				else{
					
					// Clips are cached by bare name, so a clip cached here is reused by the other
					// play methods whatever folder it was loaded from.
					ResourceManager.LoadAudio("SpeechAudio/" + task.clipName , delegate (AudioClip clip){
						
						//++Cach
						if( !audioResCache.ContainsKey(task.clipName) )
							audioResCache.Add(task.clipName, clip);					
						//--Cach

						if( playable && clip != null )
						{
							m_CheckSequencePlay = true;
							m_AudioSourceWrap.Play(clip, task.playVersion, true, task.loop, task.volume);
						}
					});
				}
			}
		}
		
		//淡出 音频相关逻辑
		if (m_FadingOut)
		{
			// Fading works on the single shared wrapper, creating it if needed. FadeStop starts
			// the fade, and it ends early if nothing is playing.
			AudioSourceWrap AudioSourceWrap = GetIdleAudioSourceWrap();

			if(AudioSourceWrap.isPlaying)
			{
				// The volume falls linearly from m_FadeOutMaxVolume to zero over m_fadeOutTime
				// seconds. With a maximum of 0.8 at 60 frames per second, the delay rises by about
				// 0.033 each frame and the volume drops from 0.8 to near 0 in about 30 frames. The
				// clip is stopped once the delay passes 1.
				AudioSourceWrap.volume = (1- m_fadeOutDelay)* m_FadeOutMaxVolume;
				m_fadeOutDelay += Time.deltaTime / m_fadeOutTime;
				
				if (m_fadeOutDelay > 1f)
				{
					m_FadingOut = false;
					AudioSourceWrap.Stop();
				}
			}
			else
			{
				m_FadingOut = false;
			}
			
		}
    }

    public void Play()
    {
        if (!m_Playable)
            return;

        if (m_AudioSourceWrap != null && m_AudioSourceWrap.isPlaying)
        {

        }
    }

    public void Stop()
    {
        if (!m_Playable)
            return;

        if (m_AudioSourceWrap != null)
        {
            m_AudioSourceWrap.Stop();
        }
    }

    public void Pause()
    {
        if (!m_Playable)
            return;
    }

    public void UnPause()
    {
        if (!m_Playable)
            return;
    }

    /// <summary>
    /// Fade starting volume, set only by PlaySound as volume times SoundManager.TotalVolume.
    /// </summary>
    private float m_FadeOutMaxVolume = 0;
    private float m_fadeOutDelay = 0;
    private const float m_fadeOutTime = 0.5f;
    private bool m_FadingOut = false;

    /// <summary>
    /// 用於某些音樂 許久久 放棄放不完息 超時
    /// 主动淡出 另外logic也会淡出
    /// </summary>
    public void FadeStop()
    {
        // Restarting the delay at 0 makes a second call during a fade begin again from full
        // volume.
        m_FadingOut = true;
        m_fadeOutDelay = 0;
    }
    
    /// <summary>
    /// 本地化instance讀取方便
    /// 不排隊　可立即播放一句講話　
    /// </summary>
    /// <param name="clipName">Clip name.</param>
    public void PlaySound(string clipName, bool stopMainAudio=true, bool loop=false,  float volume =0.8f)
    {
        if (!playable)
            return;

		// For example, a volume of 0.8 with a TotalVolume of 1 lets a later FadeStop start fading
		// from 0.8.
		m_FadeOutMaxVolume = volume * SoundManager.TotalVolume;
        AudioSourceWrap audioSourceWrap = GetIdleAudioSourceWrap();
		int version = ++audioSourceWrap.version;
		
		// A direct play cancels any sequence in progress so Update will not resume it afterwards.
		m_CheckSequencePlay = false;
		m_AudioTaskQueue.Clear();
		
        if(audioResCache.ContainsKey(clipName))
		{
			AudioClip clip = audioResCache[clipName];
		
			if( playable && clip != null )
			{
				audioSourceWrap.Play(clip, version, stopMainAudio, loop, volume);
			}
		}
		else{
			
			// The callback uses the wrapper and version captured before the asynchronous load, not
			// values read when the load finishes.
			ResourceManager.LoadAudio("SoundFx/" + clipName , delegate (AudioClip clip){
				
				//++Cach
				if( !audioResCache.ContainsKey(clipName) )
					audioResCache.Add(clipName, clip);					
				//--Cach

				if( playable && clip != null )
				{
					audioSourceWrap.Play(clip, version, stopMainAudio, loop, volume);
				}
			});
		}
    }
	
	public void PlaySoundDelay(string clipName, float delaySec, bool stopMainAudio=true, bool loop=false,  float volume =0.8f)
	{
		if (!playable)
			return;
		
        AudioSourceWrap audioSourceWrap = GetIdleAudioSourceWrap();
		// The version is taken when the call is made, while the queue is cleared and the clip
		// looked up only when the timer fires after delaySec.
		int version = ++audioSourceWrap.version;
		
		TimerManager.SetTimeOut(delaySec,delegate () {
			m_CheckSequencePlay = false;
			m_AudioTaskQueue.Clear();

			if(audioResCache.ContainsKey(clipName))
			{
				AudioClip clip = audioResCache[clipName];
				
				if( playable && clip != null )
				{
					audioSourceWrap.Play(clip, version, stopMainAudio, loop, volume);
				}
			}
			else{
				
				ResourceManager.LoadAudio("SpeechFx/systemSpeed/" + clipName , delegate (AudioClip clip){

					//++Cach
					if( !audioResCache.ContainsKey(clipName) )
						audioResCache.Add(clipName, clip);					
					//--Cach

					if( playable && clip != null )
					{
						audioSourceWrap.Play(clip, version, stopMainAudio, loop, volume);
					}
				});
			}
			
			
		},false);
	}

/// <summary>
/// 本地化中途音博客配置文档里不能混　ｓｐｅｅｃｈ　ｓｏｕｎｄｆｘ***
/// </summary>
    public virtual void PlaySoundSequence(Queue<AudioTask> audioTaskQueue)
    {
        if (!playable)
            return;
	
		// A new sequence replaces any pending one. The flag stays false until the first clip
		// actually starts, so Update does not advance while that clip is still loading.
		m_AudioTaskQueue.Clear();
		
		m_CheckSequencePlay = false;

		if(audioTaskQueue.Count>0)
		{
			// Only the first task is played here; the caller's queue is emptied by this method.
			AudioTask audioTask = audioTaskQueue.Dequeue();
	        AudioSourceWrap audioSourceWrap = GetIdleAudioSourceWrap();
			int version = ++audioSourceWrap.version;
			
			if(audioResCache.ContainsKey(audioTask.clipName))
			{
				AudioClip clip = audioResCache[audioTask.clipName];
				if( playable && clip != null )
				{
					m_CheckSequencePlay = true;
					audioSourceWrap.Play(clip, version, true, audioTask.loop, audioTask.volume);
				}
			}
			else
			{
				ResourceManager.LoadAudio("SoundFx/systemSpeed/" + audioTask.clipName , delegate (AudioClip clip){

					//++Cach
					if( !audioResCache.ContainsKey(audioTask.clipName) )
						audioResCache.Add(audioTask.clipName, clip);					
					//--Cach
					
					if( playable && clip != null )
					{
						m_CheckSequencePlay = true;
						audioSourceWrap.Play(clip, version, true, audioTask.loop, audioTask.volume);
					}
				});
			}

			// Moves the remaining tasks into m_AudioTaskQueue and preloads any uncached clip
			// without playing it, so that Update usually finds it in the cache.
			while(audioTaskQueue.Count>0)
			{
				AudioTask task = audioTaskQueue.Dequeue();
				// Looping is cleared on every task except the last, so only the final clip of a
				// sequence can loop.
				if(audioTaskQueue.Count >0)
				{
					//前後兩個音效戒的只讓最後有可能循環沒有話
					task.loop = false;
				}
				task.playVersion = version;
				
				if(!audioResCache.ContainsKey(task.clipName))
				{
					ResourceManager.LoadAudio("SoundFx/systemSpeed/" + task.clipName , delegate (AudioClip clip){

						//++Cach
						if( !audioResCache.ContainsKey(task.clipName) )
							audioResCache.Add(task.clipName, clip);					
						//--Cach
					});
				}
				
				m_AudioTaskQueue.Enqueue(task);
			}
		}//endif count>0
    }

    /// <summary>
    /// Returns the single shared wrapper, creating it once under m_AudioObjRoot with
    /// bypassReverbZones enabled, the current mute state and PlayOnAwake off.
    /// </summary>
    protected AudioSourceWrap GetIdleAudioSourceWrap()
    {
        if (m_AudioSourceWrap != null)
		{
			return m_AudioSourceWrap;
        }

        GameObject audioObj = new GameObject("GuideSoundService");
		audioObj.transform.SetParent(m_AudioObjRoot.transform);
        m_AudioSourceWrap = audioObj.AddComponent<AudioSourceWrap>();
        
        m_AudioSourceWrap.bypassReverbZones = true;
        m_AudioSourceWrap.mute = m_Mute;
        m_AudioSourceWrap.PlayOnAwake = false;
		
		return m_AudioSourceWrap;
    }
	
	/// <summary>
	/// Empties only the clip cache; the wrapper, the pending queue and the fade state are left as
	/// they are.
	/// </summary>
	public void Clear ()
	{
        audioResCache.Clear();
	}
	
	

}




/***********************************************************************************/
/***********************************************************************************/
/***********************************************************************************/


public class UISoundService :ISoundService
{
	public bool playable{
		get{
			return m_Playable;
		}
		// Here Stop has no playable guard, so the flag can be cleared before Stop is called.
		set{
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
				// Null entries are skipped; a destroyed Unity object compares equal to null.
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
	private Dictionary<string, AudioClip> audioResCache;
	
	public UISoundService(GameObject root)
	{
		m_AudioObjRoot = root;
		audioResCache = new Dictionary<string, AudioClip>();
	}
	
	public void Update ()
	{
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
		if (!m_Playable)
			return;

		for (int index = 0; index < m_AudioSourceList.Count; index++) {
			if( m_AudioSourceList[index] != null )
			{
			}
		}
	}
	

	public void UnPause()
	{
		if (!m_Playable)
			return;
		
		for (int index = 0; index < m_AudioSourceList.Count; index++){
			if( m_AudioSourceList[index] != null )
			{
			}
		}
	}
	
	public void Clear ()
	{
	}
	
	
	
	/// <summary>
	/// 本地化instance讀取方便
	/// 不排隊　可立即播放一句講話　
	/// </summary>
	/// <param name="clipName">Clip name.</param>
	public void PlaySound (string clipName, float volume = 1f, bool isLoop = false)
	{
		// An empty or null clip name is ignored before any wrapper is created.
		if ( !playable || clipName.IsNullOrEmpty())
			return;

		// Replaying the same clip name reuses that clip's wrapper and restarts it, while different
		// names get separate wrappers and can overlap.
		AudioSourceWrap audioSourceWrap = GetIdleAudioSourceWrap(clipName);
		int  version = ++audioSourceWrap.version;
		
		if(audioResCache.ContainsKey(clipName))
		{
			AudioClip clip = audioResCache[clipName];
			if( playable && clip != null )
			{
				audioSourceWrap.Play(clip, version, true, isLoop, volume) ;
			}
		}
		else
		{
			ResourceManager.LoadAudio("SoundFx/" + clipName , delegate (AudioClip clip){
				
				//++Cach
				if( !audioResCache.ContainsKey(clipName) )
					audioResCache.Add(clipName, clip);					
				//--Cach
				
				if( playable && clip != null )
				{
					audioSourceWrap.Play(clip, version, true, isLoop, volume);
				}
			});
		}
		
	}
	

	public void StopSound(string clipName)
	{
		if (!playable)
			return;

		AudioSourceWrap audioSourceWrap = GetAudioSourceWrap(clipName);
		
		if(audioSourceWrap!=null)
		{
			audioSourceWrap.Stop();
		}
	}
	
	
	/// <summary>
	/// Wrappers are found by GameObject name, and each new one is named after its clip, so a later
	/// lookup with the same name finds it. New wrappers take the current mute state and have
	/// PlayOnAwake off.
	/// </summary>
	protected AudioSourceWrap GetIdleAudioSourceWrap (string clipName)
	{
		for (int i = 0; i < m_AudioSourceList.Count; i++) {
			if( m_AudioSourceList[i] != null && m_AudioSourceList[i].name == clipName)
			{
				return m_AudioSourceList[i];
			}
		}
		
		GameObject audioObj = new GameObject(clipName);
		audioObj.transform.SetParent(m_AudioObjRoot.transform);
		AudioSourceWrap audioSourceWrap = audioObj.AddComponent<AudioSourceWrap>();
		
		audioSourceWrap.mute = m_Mute;
		audioSourceWrap.PlayOnAwake = false;
		
		m_AudioSourceList.Add (audioSourceWrap);
		
		return audioSourceWrap;
	}
	
	/// <summary>
	/// Unlike GetIdleAudioSourceWrap this never creates a wrapper; it returns null when no wrapper
	/// has that name, and StopSound then does nothing.
	/// </summary>
	protected AudioSourceWrap GetAudioSourceWrap (string clipName)
	{
		for (int i = 0; i < m_AudioSourceList.Count; i++) {
			if( m_AudioSourceList[i] != null && m_AudioSourceList[i].name == clipName)
			{
				return m_AudioSourceList[i];
			}
		}
		return null;
	}	
	
}
