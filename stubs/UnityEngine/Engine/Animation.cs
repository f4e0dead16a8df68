// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// Animation is plain: Animator keeps its parameters and the state last played (each state lasts one second),
// Animation keeps its clips and states; nothing moves. AnimationCurve evaluates for real.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }
	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, BasedOnRenderers = 1, CullCompletely = 2 }
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys { get { return m_Keys.ToArray(); } set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); } }
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }
		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		/// <summary>
		/// A key at a time already in the curve is inserted as a duplicate in this stub. Unity adds
		/// nothing and returns -1.
		/// </summary>
		public int AddKey(Keyframe key) { int i = 0; while (i < m_Keys.Count && m_Keys[i].time < key.time) i++; m_Keys.Insert(i, key); return i; }
		public float Evaluate(float time)
		{
			if (m_Keys.Count == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			Keyframe last = m_Keys[m_Keys.Count - 1];
			if (time >= last.time) return last.value;
			int i = 1; while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * a.outTangent * dt + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * b.inTangent * dt;
		}
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float s = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
		}
	}

	public class Motion : Object { }
	public sealed class AnimationClip : Motion
	{
		public AnimationClip() { }
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
	}
	public class RuntimeAnimatorController : Object
	{
	}

	public sealed class AnimatorControllerParameter
	{
		public string name { get; set; }
		public int nameHash { get { return Animator.StringToHash(name); } }
		public AnimatorControllerParameterType type { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal int m_Hash; internal float m_NormalizedTime; internal float m_Length;
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash || (name != null && name.Contains(".") && Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Hash); }
		public int fullPathHash { get { return m_Hash; } }
		public int nameHash { get { return m_Hash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public float speed { get { return 1f; } }
		public bool loop { get { return false; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();
		readonly Dictionary<int, AnimatorControllerParameter> m_Params = new Dictionary<int, AnimatorControllerParameter>();
		readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
		int m_State; float m_StateStart;

		public static int StringToHash(string name)
		{
			if (name == null) return 0;
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			return (int)h;
		}
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public int layerCount { get { return 1; } }
		public AnimatorControllerParameter[] parameters { get { return new List<AnimatorControllerParameter>(m_Params.Values).ToArray(); } }
		public int parameterCount { get { return m_Params.Count; } }

		void Set(int id, string name, AnimatorControllerParameterType type, object value)
		{
			m_Values[id] = value;
			if (!m_Params.ContainsKey(id) && name != null) m_Params[id] = new AnimatorControllerParameter { name = name, type = type };
		}
		T Get<T>(int id) { object v; return m_Values.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
		public void SetFloat(string name, float value) { Set(StringToHash(name), name, AnimatorControllerParameterType.Float, value); }
		/// <summary>
		/// The damped overloads set the value at once and ignore dampTime. Unity moves the
		/// parameter toward the value over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public void SetFloat(int id, float value) { Set(id, null, AnimatorControllerParameterType.Float, value); }
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public float GetFloat(int id) { return Get<float>(id); }
		public void SetBool(string name, bool value) { Set(StringToHash(name), name, AnimatorControllerParameterType.Bool, value); }
		public void SetBool(int id, bool value) { Set(id, null, AnimatorControllerParameterType.Bool, value); }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public void SetInteger(string name, int value) { Set(StringToHash(name), name, AnimatorControllerParameterType.Int, value); }
		public void SetInteger(int id, int value) { Set(id, null, AnimatorControllerParameterType.Int, value); }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public int GetInteger(int id) { return Get<int>(id); }
		/// <summary>
		/// The trigger stays true here because nothing consumes it. In Unity a transition that uses
		/// a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) { Set(StringToHash(name), name, AnimatorControllerParameterType.Trigger, true); }
		public void SetTrigger(int id) { Set(id, null, AnimatorControllerParameterType.Trigger, true); }
		public float GetLayerWeight(int layerIndex) { float w; return m_LayerWeights.TryGetValue(layerIndex, out w) ? w : layerIndex == 0 ? 1f : 0f; }
		public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
		public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
		/// <summary>
		/// Every state counts as present in this stub. Unity returns false for a state the layer
		/// does not contain.
		/// </summary>
		public bool HasState(int layerIndex, int stateID) { return true; }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { m_State = stateNameHash; m_StateStart = Time.time - (float.IsInfinity(normalizedTime) ? 0f : normalizedTime); }
		/// <summary>
		/// CrossFade switches state at once with no blend. Unity blends over transitionDuration.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
		public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer, float normalizedTime) { Play(stateNameHash, layer, normalizedTime); }
		public void PlayInFixedTime(string stateName) { Play(stateName); }
		public void PlayInFixedTime(string stateName, int layer) { Play(stateName, layer); }
		public void PlayInFixedTime(string stateName, int layer, float fixedTime) { Play(stateName, layer, fixedTime); }
		public void PlayInFixedTime(int stateNameHash) { Play(stateNameHash); }
		public void PlayInFixedTime(int stateNameHash, int layer) { Play(stateNameHash, layer); }
		public void PlayInFixedTime(int stateNameHash, int layer, float fixedTime) { Play(stateNameHash, layer, fixedTime); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Hash = m_State, m_Length = 1f, m_NormalizedTime = (Time.time - m_StateStart) * speed }; }
		public void Rebind() { m_State = 0; m_StateStart = Time.time; }
		/// <summary>
		/// A manual Update does nothing in this stub. Unity evaluates the animator by deltaTime.
		/// </summary>
		public void Update(float deltaTime) { }
	}

	public sealed class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		public float speed { get; set; } = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }
		public int layer { get; set; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		AnimationState m_Playing; float m_PlayStart;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
		public bool isPlaying { get { return m_Playing != null && (m_Playing.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || Time.time - m_PlayStart < m_Playing.length / Math.Max(0.0001f, Math.Abs(m_Playing.speed))); } }
		public bool IsPlaying(string name) { return isPlaying && m_Playing.name == name; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			m_Playing = s; s.enabled = true; s.time = 0; m_PlayStart = Time.time;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		/// <summary>
		/// The queued and cross-fade-queued calls play the clip at once. Unity waits for the
		/// current clip to finish.
		/// </summary>
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return this[animation]; }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing != null && m_Playing.name == name) m_Playing = null; }
		/// <summary>
		/// Sample does nothing here. Unity applies the current state of every enabled clip to the
		/// object.
		/// </summary>
		public void Sample() { }
		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState(newName, clip));
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}
}
