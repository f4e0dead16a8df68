/*
 * Plays a list of FSound entries through the AudioSource on the same GameObject and registers
 * itself with FSoundManager for its lifetime. Play only arms a timer. Unless single-step mode is
 * continuing a run, it also resets the play count, selection index, cached pitch and polyphony
 * history and rebuilds the working order. When the timer passes, Update calls PlaySound and then
 * waits for the next Play, schedules another sound from SpawnTime, or stops. PlaySound applies
 * volume and pitch randomization, respects the polyphony and play-count limits, and picks the next
 * entry by PlayMode, either in sequence or by weighted random choice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// High-level wrapper around unity's AudioSource. Manages playback of one or more sounds. 
/// </summary>
public class FSoundDef : MonoBehaviour
{
    /// <summary>
    /// Volume of sounds.
    /// </summary>
    public float Volume = 1f;
    
    /// <summary>
    /// Pitch of sounds.
    /// </summary>
    public float Pitch = 1f;

    /// <summary>
    /// Audio clips.
    /// </summary>
	public AudioClip[] clips;

    /// <summary>
    /// Sounds added to this sound def.
    /// </summary>
	public List<FSound> Sounds;

	[HideInInspector]
	public string Name;
	
	[HideInInspector]
	public string AudioSourceTemplate;
	
    /// <summary>
    /// Sound category.
    /// </summary>
    public string Category;
	
    /// <summary>
    /// Plays a single sound for each call to Play() if it is enabled.
    /// </summary>
	public bool SingleStepMode;
	
    /// <summary>
    /// Selecting sounds to play.
    /// </summary>
	public FSoundDefPlayMode PlayMode;
	
    /// <summary>
    /// Stop audio source if there is sound playing.
    /// </summary>
	public bool StopFirst;

    /// <summary>
    /// Volume randomization. For example 0.2 mean the randomize volume is between 0.8 and 1.2.
    /// </summary>
	public float VolumeRandomization;

    /// <summary>
    /// Pitch randomization. For example 0.2 mean the randomize pitch is between 0.8 and 1.2.
    /// </summary>
	public float PitchRandomization;
	
    /// <summary>
    /// Pitch randomization strategy.
    /// </summary>
	public FSoundDefRandomizationBehavior PitchRandomizationBehavior;

    /// <summary>
    /// Number of sounds to play before stopping. 0 means no limit.
    /// </summary>
    public int PlayCount;

    /// <summary>
    /// Maximum polyphony sounds.
    /// </summary>
    public int MaximumPolyphony;
	
    /// <summary>
    /// Interval range in milliseconds between sounds.
    /// </summary>
	public Vector2 SpawnTime;

    /// <summary>
    /// Delays in milliseconds between Play() and make sounds actually playing.
    /// </summary>
    public Vector2 TriggerDelay;

    private AudioSource mAudioSource;
    /// <summary>
    /// Working copy of Sounds, reordered by GenSoundsOrder when a shuffle mode is set. Selection
    /// indexes into this list, not into Sounds.
    /// </summary>
    private List<FSound> mSounds = new List<FSound>();
    private int mCurSoundIndex;

    /// <summary>
    /// Holds one (start, end) window per clip started while MaximumPolyphony is positive. Update
    /// drops windows whose end has passed, so Count is the number of clips still sounding.
    /// </summary>
    private Queue<Vector2> mPolyphonyTimeWindowQueue = new Queue<Vector2>();

    private bool mIsPlaying;

    /// <summary>
    /// The Time.timeSinceLevelLoad value at which the next sound fires. float.MaxValue parks it
    /// until Play is called again.
    /// </summary>
    private float mPlayTimerTime;
    private int mPlayCount;

    /// <summary>
    /// Pitch fixed for the current run under RandomizeWhenStarts. A negative value means it has not
    /// been rolled yet.
    /// </summary>
    private float mRandomizedPitch;

    private bool IfCurIndexr0()
    {
        return mCurSoundIndex >= 0;
    }
	
    public bool IsPlaying
    {
        get { return mIsPlaying; }
    }
    
    void Awake()
    {
        mAudioSource = GetComponent<AudioSource>();
        FSoundManager.AddSoundDef(this);
    }

    void OnDestroy()
    {
        FSoundManager.RemoveSoundDef(this);
    }

    public void Play()
    {
        if (TriggerDelay != Vector2.zero)
        {
            // TriggerDelay is in milliseconds, so a range of (100, 300) delays the first sound by
            // 0.1 to 0.3 seconds.
            mPlayTimerTime = Time.timeSinceLevelLoad + Random.Range(TriggerDelay.x, TriggerDelay.y) * 0.001f;
        }
        else
        {
            mPlayTimerTime = Time.timeSinceLevelLoad;
        }

        // In single-step mode, a Play during an active run keeps the counters and order. Each call
        // then only re-arms the timer, and the next PlaySound advances to the following sound.
        if (!SingleStepMode || !mIsPlaying)
        {
            mPlayCount = 0;
            mCurSoundIndex = -1;

            mRandomizedPitch = -1;

            GenSoundsOrder();
            mPolyphonyTimeWindowQueue.Clear();
        }
        mIsPlaying = true;
    }

	public void Stop()
	{
		mIsPlaying = false;
        
	}
	
    public void Update()
    {
        // Pruning happens before the playing check, so windows expire even while stopped.
        while (mPolyphonyTimeWindowQueue.Count > 0 && Time.timeSinceLevelLoad > mPolyphonyTimeWindowQueue.Peek().y)
        {
            mPolyphonyTimeWindowQueue.Dequeue();
        }

        if (!mIsPlaying)
        {
            return;
        }
        if (Time.timeSinceLevelLoad > mPlayTimerTime)
        {
            PlaySound();


			if (SingleStepMode)
			{
				// Single-step mode waits here until the next Play re-arms the timer.
				mPlayTimerTime = float.MaxValue;
			}
			else if (SpawnTime != Vector2.zero)
			{
				// The interval is added to the previous fire time rather than to now, so frame
				// lateness does not accumulate.
				mPlayTimerTime += Random.Range(SpawnTime.x, SpawnTime.y) * 0.001f;
			}
			else
			{
				Stop();
			}
        }
    }

    private void PlaySound()
    {
        if (mSounds.Count == 0)
        {
            Stop();
            return;
        }

        float randomizedVolume = 1f;
        if (!Mathf.Approximately(VolumeRandomization, 0))
        {
            // A VolumeRandomization of 0.2 gives a scale between 0.8 and 1.2. It is passed as
            // PlayOneShot's volume scale on top of Volume.
            randomizedVolume = 1f + Random.Range(-VolumeRandomization, VolumeRandomization);
        }

        float randomizedPitch = Pitch;
        if (!Mathf.Approximately(PitchRandomization, 0))
        {
            if (PitchRandomizationBehavior == FSoundDefRandomizationBehavior.RandomizeWhenStarts)
            {
                if (mRandomizedPitch < 0)
                {
                    // Rolled once per run: Play resets the cache to -1, so later sounds in the
                    // same run reuse this pitch.
                    mRandomizedPitch = Pitch * (1f + Random.Range(-PitchRandomization, PitchRandomization));
                }
                randomizedPitch = mRandomizedPitch;
            }
            else { 
                randomizedPitch = Pitch * (1f + Random.Range(-PitchRandomization, PitchRandomization));
            }
        }

        if (mAudioSource.isActiveAndEnabled)
        {
            // Zero or less means no limit. Otherwise the sound is skipped while that many windows
            // are still open.
            if (MaximumPolyphony <= 0 || mPolyphonyTimeWindowQueue.Count < MaximumPolyphony)
            {
                FSound s = GetNextSoundInfo();
                if (s.Type == FSoundType.AudioClip)
                {
                    if (StopFirst)
                    {
                        mAudioSource.Stop();
                    }

                    mAudioSource.volume = Volume;
                    mAudioSource.pitch = randomizedPitch;
                    mAudioSource.PlayOneShot(s.clip, randomizedVolume);
                    // Counts only sounds that actually started, so attempts skipped for polyphony
                    // or an inactive source do not count toward PlayCount.
                    mPlayCount++;

                    if (MaximumPolyphony > 0 && s.clip)
                    {
                        float curTime = Time.timeSinceLevelLoad;

                        mPolyphonyTimeWindowQueue.Enqueue(new Vector2(curTime, curTime + s.clip.length));
                    }
                }
            }
        }

        if (PlayCount > 0 && mPlayCount >= PlayCount)
        {
            Stop();
            return;
        }

        // Reshuffles after each full pass over the list, for example after plays 4, 8 and 12 with
        // four sounds. The condition is also true while nothing has been counted yet.
        if (PlayMode == FSoundDefPlayMode.ShuffleWhenFinish && mPlayCount % Sounds.Count == 0)
        {
            GenSoundsOrder();
        }

    }
	private FSound GetNextSoundInfo()
	{
        if (PlayMode == FSoundDefPlayMode.Random)
        {
            mCurSoundIndex = GetWeightedRandomIndex(false);
        }
        else if (PlayMode == FSoundDefPlayMode.RandomNoRepeat)
        {
            mCurSoundIndex = GetWeightedRandomIndex(true);
        }
        else
        {
            // Sequential modes step through mSounds and wrap around, so with three entries the
            // index goes -1, 0, 1, 2, 0.
            if (IfCurIndexr0())
            {
                mCurSoundIndex++;
            }
            else
            {
                mCurSoundIndex = 0;
            }
            mCurSoundIndex %= mSounds.Count;
        }

        return mSounds[mCurSoundIndex];
	}

    /// <summary>
    /// Turns the weights into cumulative fractions of their total and returns the first index whose
    /// fraction is at least a uniform roll. With pNoRepeat, the current index gets a zero-width
    /// range and is skipped. Example: weights 100, 50, 50 with index 0 excluded give a total of 100
    /// and ranges 0, 0.5, 1.0, so a roll of 0.3 returns 1 and a roll of 0.7 returns 2. If no range
    /// matches, the method returns 0.
    /// </summary>
    private int GetWeightedRandomIndex(bool pNoRepeat = false)
    {
        float rand = Random.value;
        float weightSum = 0f;
        float[] weightRangeArray = new float[mSounds.Count];

        for (int i = 0; i < mSounds.Count; i++)
        {
            if (!pNoRepeat || i != mCurSoundIndex)
            {
                weightSum += mSounds[i].Weight;
            }
        }

        for (int i = 0; i < mSounds.Count; i++)
        {
            if (!pNoRepeat || i != mCurSoundIndex)
            {
                if (i == 0)
                {
                    weightRangeArray[i] = mSounds[i].Weight / weightSum;
                }
                else
                {
                    weightRangeArray[i] = weightRangeArray[i - 1] + mSounds[i].Weight / weightSum;
                }
            }
            else if (i > 0)
            {
                weightRangeArray[i] = weightRangeArray[i - 1];
            }
        }

        for (int i = 0; i < weightRangeArray.Length; i++)
        {
            if (!pNoRepeat || i != mCurSoundIndex)
            {

                if (weightRangeArray[i] <= 0)
                {
                    continue;
                }

                if (rand <= weightRangeArray[i])
                {
                    return i;
                }
            }
        }
        return 0;
    }

    private void GenSoundsOrder()
    {
        mSounds.Clear();
        mSounds.AddRange(Sounds);

        if (PlayMode == FSoundDefPlayMode.Shuffle || PlayMode == FSoundDefPlayMode.ShuffleWhenFinish)
        {
            //Shuffle
            for (int i = 0; i < mSounds.Count; i++)
            {
                // Integer Random.Range excludes its upper bound, so j runs from i to the last
                // index, giving a Fisher-Yates shuffle.
                int j = Random.Range(i, mSounds.Count);
                FSound tmp = mSounds[i];
                mSounds[i] = mSounds[j];
                mSounds[j] = tmp;
            }
        }
    }
}
