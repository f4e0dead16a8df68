// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// Audio and particles are plain: they keep their settings; a clip "plays" for its length (a one-shot too), a particle
// system until stopped.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AudioSourceCurveType { CustomRolloff = 0, SpatialBlend = 1, ReverbZoneMix = 2, Spread = 3 }

	public sealed class AudioClip : Object
	{
		public AudioClip() { }
		public float length { get; set; } = 1f;
		public int samples { get { return (int)(length * frequency); } }
		public int channels { get { return 2; } }
		public int frequency { get { return 44100; } }
		/// <summary>
		/// Channels and frequency passed here are dropped: the clip always reports 2 and 44100,
		/// unlike Unity, which keeps the values given.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { m_Name = name, length = (float)lengthSamples / frequency }; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing; float m_Start, m_OneShotEnd = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float spread { get; set; }
		public int priority { get; set; } = 128;
		public AudioRolloffMode rolloffMode { get; set; }
		public bool bypassReverbZones { get; set; }
		public float reverbZoneMix { get; set; } = 1f;
		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { }
		public float time { get { return m_Playing ? Time.time - m_Start : 0f; } set { m_Start = Time.time - value; } }
		public bool isPlaying { get { return (m_Playing && clip != null && (loop || Time.time - m_Start < clip.length / Math.Max(0.01f, Math.Abs(pitch)))) || Time.time < m_OneShotEnd; } }
		public void Play() { m_Playing = true; m_Start = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) m_OneShotEnd = Math.Max(m_OneShotEnd, Time.time + clip.length / Math.Max(0.01f, Math.Abs(pitch))); }
		public void Stop() { m_Playing = false; m_OneShotEnd = -1f; }
		public void Pause() { m_Playing = false; }
		public void UnPause() { m_Playing = true; }
	}

	public sealed class ParticleSystem : Component
	{
		bool m_Playing, m_Paused;
		public bool isPlaying { get { return m_Playing; } }
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float duration { get { return 5f; } }
		public float time { get; set; }
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_Playing = true; m_Paused = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false); }
		public void Pause() { Pause(true); }
		/// <summary>
		/// withChildren is ignored, unlike Unity, which also pauses child systems.
		/// </summary>
		public void Pause(bool withChildren) { if (m_Playing) { m_Playing = false; m_Paused = true; } }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
		public bool IsAlive() { return m_Playing; }
		public bool IsAlive(bool withChildren) { return m_Playing; }
	}
}
