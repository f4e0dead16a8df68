// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// Loading from the repo's assets/ folder: a text file (path, path.txt, path.bytes) is a TextAsset, a sound file
// (path.wav, path.ogg) an AudioClip; anything else is a blank placeholder of the asked type (when no type is asked, a
// silent AudioClip in a folder that assets/SoundFolders.txt names, else a GameObject placeholder prefab).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;
		internal TextAsset(string name, byte[] bytes) { m_Name = name; m_Bytes = bytes ?? new byte[0]; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Assets.DecodeText(m_Bytes); } }
		public override string ToString() { return text; }
	}

	internal static class Assets
	{
		internal static string DecodeText(byte[] b)
		{
			if (b == null) return "";
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}

		// The text file standing for an asset at this path, or null.
		internal static string FindTextFile(string path)
		{
			foreach (string p in new[] { path, path + ".txt", path + ".bytes" })
				if (File.Exists(p)) return p;
			return null;
		}
		// The clip standing for a sound file at this path, or null.
		internal static AudioClip LoadAudio(string path)
		{
			foreach (string p in new[] { path + ".wav", path + ".ogg" })
				if (File.Exists(p)) return new AudioClip { name = Path.GetFileNameWithoutExtension(p) };
			return null;
		}

		// The folders (under assets/, one a line) whose assets are sounds, as the project names them.
		static string[] s_SoundFolders;
		internal static void ResetSoundFolders() { s_SoundFolders = null; }
		static bool IsSound(string path)
		{
			if (s_SoundFolders == null)
			{
				string f = Path.Combine(EngineHost.AssetsRoot, "SoundFolders.txt");
				s_SoundFolders = File.Exists(f) ? File.ReadAllLines(f) : new string[0];
			}
			string rel = Path.GetRelativePath(EngineHost.AssetsRoot, Path.GetFullPath(Path.Combine(EngineHost.AssetsRoot, path))).Replace('\\', '/');
			foreach (string folder in s_SoundFolders)
				if (folder.Trim().Length > 0 && rel.StartsWith(folder.Trim().TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}
		// The blank main asset at a path (under assets/) when no type is asked: a silent clip for a sound, else a placeholder prefab.
		internal static Object Blank(string path, string name)
		{
			if (IsSound(path)) return new AudioClip { name = name };
			return Engine.MakeBlank(name, true);
		}

		internal static TextAsset LoadText(string path)
		{
			string f = FindTextFile(path);
			return f == null ? null : new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f));
		}

		internal static Object Placeholder(Type type, string name, string path = "")
		{
			if (type == typeof(GameObject)) return Engine.MakeBlank(name, true);
			if (type == null || type == typeof(Object)) return Blank(path, name);
			if (typeof(Component).IsAssignableFrom(type)) return Engine.MakeBlank(name, true).GetComponent(type);
			if (type == typeof(TextAsset) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			if (typeof(ScriptableObject).IsAssignableFrom(type)) { Object so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
			if (type == typeof(Material)) return new Material((Shader)null) { name = name };
			if (type == typeof(Shader)) return Shader.Find(name);
			Object o = (Object)Engine.CreateFresh(type);
			o.name = name;
			return o;
		}

		// path without extension under assets/, for Resources.
		internal static Object Load(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == null || type.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string root in Roots())
				{
					TextAsset t = LoadText(Path.Combine(root, path));
					if (t != null) return t;
				}
			}
			if (type == null || type.IsAssignableFrom(typeof(AudioClip)))
			{
				foreach (string root in Roots())
				{
					AudioClip c = LoadAudio(Path.Combine(root, path));
					if (c != null) return c;
				}
			}
			return Placeholder(type, name, path);
		}
		internal static IEnumerable<string> Roots()
		{
			yield return EngineHost.AssetsRoot;
			yield return Path.Combine(EngineHost.AssetsRoot, "Resources");
		}
	}

	public sealed class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		internal static void Reset() { s_Cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				// a component of the prefab at that path
				GameObject go = Load(path, typeof(GameObject)) as GameObject;
				return go != null ? go.GetComponent(systemTypeInstance) : null;
			}
			string key = path + "|" + systemTypeInstance;
			Object o;
			if (s_Cache.TryGetValue(key, out o) && o) return o;
			o = Assets.Load(path, systemTypeInstance == typeof(Object) ? null : systemTypeInstance);
			if (o != null && !(o is TextAsset)) s_Cache[key] = o;
			return o;
		}
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { Object[] a = LoadAll(path, typeof(T)); T[] r = new T[a.Length]; Array.Copy(a, r, a.Length); return r; }
		// Every text file in the folder (and below) as a TextAsset, a blank placeholder image (.png, missing art)
		// as a blank Sprite of its name; other types have no files here.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> r = new List<Object>();
			bool sprites = systemTypeInstance.IsAssignableFrom(typeof(Sprite));
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && !sprites) return r.ToArray();
			foreach (string root in Assets.Roots())
			{
				string dir = Path.Combine(root, path);
				if (Directory.Exists(dir))
				{
					List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
					files.Sort(StringComparer.Ordinal);
					foreach (string f in files)
						if (f.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) { if (sprites) r.Add(Assets.Placeholder(typeof(Sprite), Path.GetFileNameWithoutExtension(f))); }
						else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) r.Add(new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)));
					break;
				}
				TextAsset t = Assets.LoadText(dir);
				if (t != null) { r.Add(t); break; }
			}
			return r.ToArray();
		}
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest();
			r.m_Asset = Load(path, type);
			Engine.Track(r);
			return r;
		}
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); Engine.Track(op); return op; }
	}

	// A bundle stands for one file: its text (the file itself, or the path without ".assetbundle" plus .txt/.bytes)
	// is its main asset as a TextAsset, else a sound file there (.wav/.ogg) as an AudioClip; else a blank placeholder prefab.
	public sealed class AssetBundle : Object
	{
		string m_Path;
		byte[] m_Bytes;
		Object m_MainAsset;
		readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

		internal AssetBundle(string path, byte[] bytes)
		{
			m_Path = path ?? "";
			m_Name = Path.GetFileName(m_Path);
			m_Bytes = bytes != null && bytes.Length > 0 ? bytes : null;
		}
		string Bare { get { return m_Path.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase) ? m_Path.Substring(0, m_Path.Length - ".assetbundle".Length) : m_Path; } }
		string Stem { get { string n = Path.GetFileName(m_Path); int i = n.IndexOf('.'); return i > 0 ? n.Substring(0, i) : n; } }

		TextAsset Text()
		{
			if (m_Bytes != null) return new TextAsset(Stem, m_Bytes);
			if (File.Exists(m_Path)) return new TextAsset(Stem, File.ReadAllBytes(m_Path));
			string bare = m_Path.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase) ? m_Path.Substring(0, m_Path.Length - ".assetbundle".Length) : m_Path;
			return Assets.LoadText(bare);
		}

		public Object mainAsset
		{
			get
			{
				if (m_MainAsset == null) m_MainAsset = (Object)Text() ?? (Object)Assets.LoadAudio(Bare) ?? Assets.Blank(Bare, Stem);
				return m_MainAsset;
			}
		}
		public bool Contains(string name) { return true; }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = LoadAsset(name, typeof(GameObject)) as GameObject;
				return go != null ? go.GetComponent(type) : null;
			}
			Object main = mainAsset;
			string n = Path.GetFileNameWithoutExtension(name ?? "");
			if (string.Equals(n, Stem, StringComparison.OrdinalIgnoreCase) && type.IsInstanceOfType(main)) return main;
			string key = n + "|" + type;
			Object o;
			if (!m_Loaded.TryGetValue(key, out o) || !o)
			{
				o = null;
				if (type.IsAssignableFrom(typeof(TextAsset))) o = Assets.LoadText(Path.Combine(Path.GetDirectoryName(m_Path) ?? "", n));
				if (o == null) o = Assets.Placeholder(type == typeof(Object) ? null : type, n, Path.Combine(Path.GetDirectoryName(m_Path) ?? "", n));
				m_Loaded[key] = o;
			}
			return o;
		}
		public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
		// A bundle built from a folder (assets/Config for Config.assetbundle) holds every text file in it.
		public Object[] LoadAllAssets(Type type)
		{
			string bare = m_Path.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase) ? m_Path.Substring(0, m_Path.Length - ".assetbundle".Length) : m_Path;
			if (Directory.Exists(bare)) return Resources.LoadAll(Path.GetFullPath(bare), type);
			return type.IsInstanceOfType(mainAsset) ? new[] { mainAsset } : new Object[0];
		}
		public T[] LoadAllAssets<T>() where T : Object { Object[] a = LoadAllAssets(typeof(T)); T[] r = new T[a.Length]; Array.Copy(a, r, a.Length); return r; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) { if (m_MainAsset != null) m_MainAsset.m_Destroyed = true; foreach (Object o in m_Loaded.Values) if ((object)o != null) o.m_Destroyed = true; }
			m_Loaded.Clear();
			m_Destroyed = true;
		}
	}
}
