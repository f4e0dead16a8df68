// Stand-in for the Unity engine (UnityEngine): the stand-in's own frame loop behind the Unity API (not a Unity type).
// It keeps the scene objects, calls the MonoBehaviour messages by reflection, runs coroutines, invokes and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		sealed class InvokeEntry { public MonoBehaviour mb; public string name; public float due, rate; }
		enum Phase { Outside, Fixed, Update, Late, EndOfFrame }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static Phase s_Phase;
		static bool s_InFrame;

		// The thread that builds objects and runs frames; log callbacks from other threads wait for it.
		internal static int MainThreadId = -1;
		static void NoteMainThread() { if (MainThreadId == -1) MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId; }

		// ---- registry ----
		internal static void Register(GameObject go) { NoteMainThread(); if (!go.m_IsAsset) s_Objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			GameObject[] all = s_Objects.ToArray();
			foreach (GameObject go in all) if (!go.m_Destroyed) yield return go;
		}
		internal static List<GameObject> Roots()
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in s_Objects) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) r.Add(go);
			return r;
		}
		internal static int RootIndex(Transform t) { return Roots().IndexOf(t.m_GameObject); }

		// ---- components and lifecycle ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.m_Destroyed || type == null) return null;
			if (type == typeof(Transform)) return go.m_Transform;
			if (type == typeof(RectTransform))
			{
				if (!(go.m_Transform is RectTransform)) ReplaceTransform(go);
				return go.m_Transform;
			}
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.FullName);
				return null;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && go.FindComponent(t) == null && !t.IsAbstract) AddComponent(go, t);
			Component c = (Component)CreateFresh(type);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.m_IsAsset) { s_Behaviours.Add(mb); RefreshComponent(mb); }
			return c;
		}

		static void ReplaceTransform(GameObject go)
		{
			Transform old = go.m_Transform;
			RectTransform rt = new RectTransform();
			rt.m_GameObject = go;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) { List<Transform> l = old.m_Parent.m_Children; l[l.IndexOf(old)] = rt; }
			foreach (Transform c in old.m_Children) { c.m_Parent = rt; rt.m_Children.Add(c); }
			rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
			rt.SetLocalPosition(old.m_LocalPosition);
			go.m_Components[0] = rt; go.m_Transform = rt;
			old.m_Destroyed = true;
		}

		internal static object CreateFresh(Type type)
		{
			try { return Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
			catch (TargetInvocationException e) { throw e.InnerException ?? e; }
		}

		internal static void Refresh(GameObject root)
		{
			if (root == null || root.m_IsAsset || root.m_Destroyed) return;
			foreach (Component c in root.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) RefreshComponent(mb);
			}
			foreach (Transform ch in root.m_Transform.m_Children.ToArray())
				if (ch.m_Parent == root.m_Transform) Refresh(ch.m_GameObject);
		}

		internal static void RefreshComponent(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			GameObject go = b.m_GameObject;
			if (mb == null || mb.m_Destroyed || go == null || go.m_IsAsset || go.m_Destroyed) return;
			bool active = go.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
				if (mb.m_Destroyed) return;
				active = go.activeInHierarchy;
			}
			bool on = active && mb.m_Enabled && mb.m_Awoken;
			if (on && !mb.m_EnableCalled)
			{
				mb.m_EnableCalled = true;
				if (!mb.m_Started && !mb.m_StartQueued) { mb.m_StartQueued = true; s_StartQueue.Add(mb); }
				Call(mb, "OnEnable");
			}
			else if (!on && mb.m_EnableCalled)
			{
				mb.m_EnableCalled = false;
				Call(mb, "OnDisable");
			}
			if (!go.activeInHierarchy) StopCoroutines(mb, null, null, null);
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> d;
			if (!s_Methods.TryGetValue(type, out d)) s_Methods[type] = d = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] r;
			if (!d.TryGetValue(name, out r))
			{
				List<MethodInfo> l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() && x.GetParameters().Length == m.GetParameters().Length)) l.Add(m);
				d[name] = r = l.ToArray();
			}
			return r;
		}

		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			MethodInfo[] ms = Methods(type, name);
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == (value != null ? 1 : 0)) return m;
			return ms.Length > 0 ? ms[0] : null;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
				IEnumerator e = r as IEnumerator;
				if (e != null && !mb.m_Destroyed) StartCoroutine(mb, e, null);
				return r;
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, mb); }
			catch (Exception ex) { Debug.LogException(ex, mb); }
			return null;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { Invoke(mb, m, null); return; }
		}

		internal static bool SendMessage(GameObject go, string name, object value)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, value);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, value);
			}
			return any;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb.m_Destroyed) return null;
			if (mb.m_GameObject != null && !mb.m_GameObject.m_IsAsset && !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = mb; c.m_Root = routine; c.m_MethodName = methodName;
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Owner.m_Destroyed) { Finish(c); return; }
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex, c.m_Owner); Finish(c); return; }
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				// A yielded instruction (WWW ...) is waited on, as in Unity: resumed on a later frame once done.
				if (nested != null && !(y is CustomYieldInstruction)) { c.m_Stack.Push(nested); continue; }
				Coroutine other = y as Coroutine;
				if (other != null && other.m_Done) continue;
				c.m_Wait = y;
				c.m_ResumeFrame = Time.frameCount + 1;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null) c.m_WaitUntil = Time.time + ws.m_Seconds;
				if (y is WaitForEndOfFrame) c.m_ResumeFrame = s_Phase == Phase.EndOfFrame ? Time.frameCount + 1 : Time.frameCount;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			if (c.m_Done) return;
			c.m_Done = true;
			c.m_Stack.Clear();
			s_Coroutines.Remove(c);
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (!w.m_Done && w.m_Wait == c) { w.m_Wait = null; Step(w); }
		}

		internal static void StopCoroutines(MonoBehaviour mb, IEnumerator routine, Coroutine co, string methodName)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner != mb || c.m_Done) continue;
				if (routine != null && c.m_Root != routine) continue;
				if (co != null && c != co) continue;
				if (methodName != null && c.m_MethodName != methodName) continue;
				c.m_Done = true; c.m_Stack.Clear(); s_Coroutines.Remove(c);
			}
		}

		static void ResumeCoroutines(Phase phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				GameObject go = c.m_Owner.m_GameObject;
				if (c.m_Owner.m_Destroyed || go == null || (!go.m_IsAsset && !go.activeInHierarchy)) { Finish(c); continue; }
				object w = c.m_Wait;
				if (phase == Phase.EndOfFrame) { if (w is WaitForEndOfFrame && Time.frameCount >= c.m_ResumeFrame) Step(c); continue; }
				if (w is WaitForEndOfFrame) continue;
				Coroutine other = w as Coroutine;
				if (other != null) { if (other.m_Done) Step(c); continue; }
				if (Time.frameCount < c.m_ResumeFrame) continue;
				if (w is WaitForSeconds && Time.time < c.m_WaitUntil) continue;
				CustomYieldInstruction cy = w as CustomYieldInstruction;
				if (cy != null && cy.keepWaiting) continue;
				AsyncOperation op = w as AsyncOperation;
				if (op != null && !op.isDone) continue;
				Step(c);
			}
		}

		// ---- async operations: done on a later frame ----
		internal static void Track(AsyncOperation op) { s_Operations.Add(op); }
		static void PollOperations()
		{
			foreach (AsyncOperation op in s_Operations.ToArray())
			{
				bool done;
				try { done = op.Poll(); }
				catch (Exception e) { Debug.LogException(e); done = true; }
				if (done) { op.m_IsDone = true; op.m_Progress = 1f; s_Operations.Remove(op); }
			}
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			// Only a rate of exactly 0 is refused here, so a tiny positive rate is kept; Unity
			// refuses any repeat rate at or below 0.00001, as the message says.
			if (rate == 0f) { Debug.LogError("Invoke repeat rate has to be larger than 0.00001F)"); return; }
			s_Invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { s_Invokes.RemoveAll(e => e.mb == (object)mb && (name == null || e.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return s_Invokes.Exists(e => e.mb == (object)mb && (name == null || e.name == name)); }
		static void RunInvokes()
		{
			InvokeEntry[] all = s_Invokes.ToArray();
			Array.Sort(all, (a, b) => a.due.CompareTo(b.due));
			foreach (InvokeEntry e in all)
			{
				if (!s_Invokes.Contains(e)) continue;
				if (e.mb.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (Time.time < e.due) continue;
				if (e.rate < 0) s_Invokes.Remove(e); else e.due += e.rate;
				MethodInfo m = FindMethod(e.mb.GetType(), e.name, null);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called."); continue; }
				Invoke(e.mb, m, null);
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void ProcessDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				for (int i = s_DestroyQueue.Count - 1; i >= 0; i--)
					if (s_DestroyQueue[i].Value <= Time.time) { due.Insert(0, s_DestroyQueue[i].Key); s_DestroyQueue.RemoveAt(i); }
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyGameObject(go); return; }
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			Component c = obj as Component;
			if (c != null) { DestroyComponent(c); return; }
			obj.m_Destroyed = true;
		}

		static void Subtree(GameObject go, List<GameObject> r) { r.Add(go); foreach (Transform t in go.m_Transform.m_Children.ToArray()) Subtree(t.m_GameObject, r); }

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>(); Subtree(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_EnableCalled && !mb.m_Destroyed) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
				}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Destroyed)
					{
						StopCoroutines(mb, null, null, null); CancelInvoke(mb, null);
						if (mb.m_Awoken) Call(mb, "OnDestroy");
					}
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
			}
			Transform p = go.m_Transform.m_Parent;
			if (p != null) p.m_Children.Remove(go.m_Transform);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
				StopCoroutines(mb, null, null, null); CancelInvoke(mb, null);
				if (mb.m_Awoken) Call(mb, "OnDestroy");
			}
			if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			c.m_Destroyed = true;
		}

		// ---- blank placeholders ----
		internal static GameObject MakeBlank(string name, bool asset)
		{
			GameObject go = new GameObject(name, asset, true);
			go.m_Blank = true;
			if (asset) go.m_Prefab = name;
			Register(go);
			return go;
		}
		// A child the placeholder makes, in the starting state assets/Views.txt gives it (Views).
		internal static Transform MakeBlankChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, parent.m_GameObject.m_IsAsset, true);
			go.m_Blank = true;
			go.m_Transform.m_Parent = parent;
			parent.m_Children.Add(go.m_Transform);
			go.layer = parent.m_GameObject.layer;
			go.m_ActiveSelf = !Views.StartsHidden(go);
			Register(go);
			Refresh(go);
			Views.AddParts(go);
			return go.m_Transform;
		}

		// ---- Instantiate: a deep copy of the tree; references into the tree point at the copies ----
		internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).m_GameObject;
			if (src == null)
			{
				Object o = original.ShallowCopy();
				o.m_Name = original.m_Name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			copy.m_Name = src.m_Name + "(Clone)";
			Transform t = copy.m_Transform;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
			else if (parent != null && worldStays) { t.position = src.m_Transform.position; t.rotation = src.m_Transform.rotation; }
			List<GameObject> all = new List<GameObject>(); Subtree(copy, all);
			foreach (GameObject g in all)
			{
				Register(g);
				foreach (Component c in g.m_Components) if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
			}
			Refresh(copy);
			object r;
			return original is GameObject ? copy : map.TryGetValue(original, out r) ? (Object)r : null;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.m_Name, false, src.m_Transform is RectTransform);
			g.m_ActiveSelf = src.m_ActiveSelf; g.layer = src.layer; g.tag = src.tag; g.m_Blank = src.m_Blank; g.m_Prefab = src.m_Prefab;
			map[src] = g;
			Transform st = src.m_Transform, dt = g.m_Transform;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition; dt.m_LocalRotation = st.m_LocalRotation; dt.m_LocalScale = st.m_LocalScale;
			RectTransform sr = st as RectTransform, dr = dt as RectTransform;
			if (sr != null)
			{
				dr.m_AnchorMin = sr.m_AnchorMin; dr.m_AnchorMax = sr.m_AnchorMax; dr.m_AnchoredPosition = sr.m_AnchoredPosition;
				dr.m_SizeDelta = sr.m_SizeDelta; dr.m_Pivot = sr.m_Pivot;
			}
			for (int i = 1; i < src.m_Components.Count; i++)
			{
				Component sc = src.m_Components[i];
				Component nc = (Component)CreateFresh(sc.GetType());
				nc.m_GameObject = g;
				Behaviour sb = sc as Behaviour;
				if (sb != null) ((Behaviour)nc).m_Enabled = sb.m_Enabled;
				g.m_Components.Add(nc);
				map[sc] = nc;
			}
			foreach (Transform ch in st.m_Children)
			{
				GameObject cg = CopyTree(ch.m_GameObject, map);
				cg.m_Transform.m_Parent = dt;
				dt.m_Children.Add(cg.m_Transform);
			}
			return g;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// Game types: Unity's serialized fields (public or [SerializeField], not [NonSerialized]/readonly).
		// The stand-in's own components: all fields, but collections and other objects stay as freshly made.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				CopyDeclaredFields(t, from, to, map, 0);
		}

		static void CopyDeclaredFields(Type t, object from, object to, Dictionary<object, object> map, int depth)
		{
			bool engine = IsEngineType(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
				bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
				if (!engine && !serialized) continue;
				object v = f.GetValue(from), fresh = f.GetValue(to);
				f.SetValue(to, CopyValue(v, fresh, map, engine && !serialized, depth));
			}
		}

		static object CopyValue(object v, object fresh, Dictionary<object, object> map, bool shallowOnly, int depth)
		{
			if (v == null) return null;
			Type vt = v.GetType();
			if (vt.IsValueType || v is string) return v;
			Object o = v as Object;
			if (o != null) { object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Delegate || depth > 7) return fresh;
			Type elem = vt.IsArray ? vt.GetElementType() : vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>) ? vt.GetGenericArguments()[0] : null;
			if (elem != null && !shallowOnly && !Serializable(elem)) return fresh;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), null, map, shallowOnly, depth + 1), i);
				return na;
			}
			// UnityEvent fields keep the copy's fresh event, so listeners set on the original are
			// not carried over; Unity's Instantiate copies an event's persistent listeners.
			if (shallowOnly || IsUnityEvent(vt)) return fresh;
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v) nl.Add(CopyValue(item, null, map, false, depth + 1));
				return nl;
			}
			if (Serializable(vt) && !vt.IsValueType)
			{
				object n = CreateFresh(vt);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType) CopyDeclaredFields(t, v, n, map, depth + 1);
				return n;
			}
			return fresh;
		}

		// What Unity's serializer keeps: primitives, enums, strings, structs, engine objects, [Serializable] classes.
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			return t.IsSerializable && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static bool IsUnityEvent(Type t)
		{
			for (; t != null; t = t.BaseType) if (t.Name == "UnityEventBase" && t.Namespace == "UnityEngine.Events") return true;
			return false;
		}

		// ---- the frame ----
		// input: the frame's pointer events, sent when the event system sends them (first in Update).
		internal static void Frame(System.Action input = null)
		{
			if (s_InFrame) return;
			s_InFrame = true;
			NoteMainThread();
			try
			{
				Debug.FlushQueued();
				Time.BeginFrame();
				Input.BeginFrame();
				PollOperations();
				RunStarts();
				while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.time)
				{
					Time.s_FixedTime += Time.fixedDeltaTime;
					Time.s_InFixedStep = true;
					s_Phase = Phase.Fixed;
					ForEach("FixedUpdate");
					Time.s_InFixedStep = false;
				}
				RunStarts();
				s_Phase = Phase.Update;
				if (input != null) input();
				ForEach("Update");
				ResumeCoroutines(Phase.Update);
				RunInvokes();
				s_Phase = Phase.Late;
				ForEach("LateUpdate");
				// OnGUI is called once a frame here, after LateUpdate; Unity can call it several
				// times a frame, once per GUI event.
				ForEach("OnGUI");
				s_Phase = Phase.EndOfFrame;
				ResumeCoroutines(Phase.EndOfFrame);
				ProcessDestroys();
				s_Objects.RemoveAll(g => g.m_Destroyed);
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
			}
			finally
			{
				Time.s_InFixedStep = false;
				s_Phase = Phase.Outside;
				s_InFrame = false;
			}
		}

		static void RunStarts()
		{
			for (int guard = 0; guard < 100 && s_StartQueue.Count > 0; guard++)
			{
				MonoBehaviour[] q = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				foreach (MonoBehaviour mb in q)
				{
					mb.m_StartQueued = false;
					if (mb.m_Destroyed || mb.m_Started || !mb.m_EnableCalled) continue;
					mb.m_Started = true;
					Call(mb, "Start");
				}
			}
		}

		static void ForEach(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Started && mb.m_EnableCalled && mb.m_Enabled) Call(mb, message);
		}

		internal static void Reset()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_EnableCalled) Call(mb, "OnApplicationQuit");
			foreach (GameObject go in Roots()) { try { DestroyNow(go); } catch (Exception e) { Debug.LogException(e); } }
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			s_Objects.Clear(); s_Behaviours.Clear(); s_StartQueue.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_DestroyQueue.Clear(); s_Operations.Clear();
		}
	}
}
