// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// GameObject: component list, activation, lookups. A blank placeholder (a prefab with no file, its clones and
// children) makes a missing child on Transform.Find and a missing concrete component on GetComponent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Blank;       // blank placeholder: missing children/components appear on request
		internal string m_Prefab;    // a blank placeholder prefab's root (and its clones' roots): the prefab's name
		internal bool m_IsAsset;     // a loaded prefab, not in the scene: no lifecycle
		internal bool m_DontDestroy;
		int m_Layer;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { Engine.Register(this); }
		public GameObject(string name, params Type[] components) : this(name, false, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			Engine.Register(this);
			if (components != null)
				foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}
		internal GameObject(string name, bool asset, bool rect)
		{
			m_Name = name;
			m_IsAsset = asset;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>(); go.AddComponent<MeshRenderer>();
			switch (type)
			{
				case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
				case PrimitiveType.Capsule: case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
				case PrimitiveType.Plane: case PrimitiveType.Quad: go.AddComponent<MeshCollider>(); break;
				default: go.AddComponent<BoxCollider>(); break;
			}
			return go;
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		/// <summary>
		/// Any string is accepted and null becomes "Untagged", unlike Unity, which throws for a tag
		/// not defined in the tag manager.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return !m_Destroyed; }
		}
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		internal Component FindComponent(Type type)
		{
			for (int i = 0; i < m_Components.Count; i++) if (type.IsInstanceOfType(m_Components[i])) return m_Components[i];
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			if (c == null && m_Blank && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
				c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>()
		{
			object c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)c;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { List<Component> r = new List<Component>(); GetComponents(type, r); return r.ToArray(); }
		public void GetComponents(Type type, List<Component> results) { results.Clear(); foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) results.Add(c); }
		public T[] GetComponents<T>() { List<T> r = new List<T>(); GetComponents<T>(r); return r.ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); foreach (Component c in m_Components) if (c is T) results.Add((T)(object)c); }

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component c = FindInChildren(type, includeInactive);
			// a blank placeholder holds what is asked of it
			if (c == null && m_Blank && (includeInactive || activeInHierarchy)) c = GetComponent(type);
			return c;
		}
		Component FindInChildren(Type type, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy) { Component c = FindComponent(type); if (c != null) return c; }
			foreach (Transform ch in m_Transform.m_Children.ToArray())
			{
				Component c = ch.m_GameObject.FindInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { object c = GetComponentInChildren(typeof(T), includeInactive); return c == null ? default(T) : (T)c; }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { List<Component> r = new List<Component>(); CollectChildrenOrBlank(type, includeInactive, r); return r.ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> r = new List<T>(); GetComponentsInChildren<T>(includeInactive, r); return r.ToArray(); }
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			List<Component> r = new List<Component>(); CollectChildrenOrBlank(typeof(T), includeInactive, r);
			results.Clear(); foreach (Component c in r) results.Add((T)(object)c);
		}
		void CollectChildren(Type type, bool includeInactive, List<Component> r)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) r.Add(c);
			foreach (Transform ch in m_Transform.m_Children.ToArray()) ch.m_GameObject.CollectChildren(type, includeInactive, r);
		}
		// a blank placeholder's tree holds only what was asked of it; asked for its controls (a screen's tabs, buttons)
		// when it has none, it holds one on itself, so the screen can be driven
		void CollectChildrenOrBlank(Type type, bool includeInactive, List<Component> r)
		{
			CollectChildren(type, includeInactive, r);
			if (r.Count == 0 && m_Blank && (includeInactive || activeInHierarchy) && typeof(UI.Selectable).IsAssignableFrom(type)) { Component c = GetComponent(type); if (c != null) r.Add(c); }
		}
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy) continue;
				Component c = t.m_GameObject.FindComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { object c = GetComponentInParent(typeof(T)); return c == null ? default(T) : (T)c; }

		// ---- scene search ----
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.m_Transform; int i = parts.Length - 1;
				while (i > 0 && t.m_Parent != null && t.m_Parent.m_GameObject.m_Name == parts[i - 1]) { t = t.m_Parent; i--; }
				if (i == 0 && (!rooted || t.m_Parent == null)) return go;
			}
			return null;
		}
	}
}
