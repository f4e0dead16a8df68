// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// Application (paths into assets/ and EngineHost.DataRoot; runs as the editor), Debug (console + log callbacks),
// PlayerPrefs (kept in a file), Screen, SystemInfo, QualitySettings, Profiler.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		static LogCallback s_RegisterLogCallbackDeprecated;

		[Obsolete("Application.RegisterLogCallback is deprecated. Use Application.logMessageReceived instead.")]
		public static void RegisterLogCallback(LogCallback handler)
		{
			if (s_RegisterLogCallbackDeprecated != null) logMessageReceived -= s_RegisterLogCallbackDeprecated;
			s_RegisterLogCallbackDeprecated = handler;
			if (handler != null) logMessageReceived += handler;
		}
		internal static void ResetCallbacks() { logMessageReceived = null; logMessageReceivedThreaded = null; s_RegisterLogCallbackDeprecated = null; }
		internal static void CallLogCallbacks(string condition, string stackTrace, LogType type, bool threaded)
		{
			LogCallback a = logMessageReceived, b = logMessageReceivedThreaded;
			if (a != null) a(condition, stackTrace, type);
			if (threaded && b != null) b(condition, stackTrace, type);
		}
		internal static void CallThreadedLogCallbacks(string condition, string stackTrace, LogType type)
		{
			LogCallback b = logMessageReceivedThreaded;
			if (b != null) b(condition, stackTrace, type);
		}

		public static string dataPath { get { return EngineHost.AssetsRoot.Replace('\\', '/'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.DataRoot); return EngineHost.DataRoot.Replace('\\', '/'); } }
		// The stand-in player runs the game as the editor would (local server list, editor paths).
		public static bool isEditor { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		[Obsolete] public static bool isWebPlayer { get { return false; } }
		public static string unityVersion { get { return "5.4.0f3"; } }
		public static string version { get { return "1.0"; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// The URL is only logged. Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { }

		// Scenes hold nothing here but a blank placeholder of their floor: loading one destroys the objects not kept by
		// DontDestroyOnLoad and lays the floor (Physics).
		static string s_LoadedLevelName = "";
		[Obsolete] public static string loadedLevelName { get { return s_LoadedLevelName; } }
		[Obsolete] public static void LoadLevelAdditive(string name) { LoadSceneAsync(name, true); }
		[Obsolete] public static AsyncOperation LoadLevelAsync(string levelName) { return LoadSceneAsync(levelName, false); }
		internal static void LoadScene(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in Engine.Roots()) if (!go.m_DontDestroy) Engine.DestroyNow(go);
				s_LoadedLevelName = name;
				Physics.LayFloor();
				Time.LevelLoaded();
				foreach (GameObject go in Engine.SceneObjects()) Engine.SendMessage(go, "OnLevelWasLoaded", 0);
			}
		}
		internal static AsyncOperation LoadSceneAsync(string name, bool additive)
		{
			SceneLoadOperation op = new SceneLoadOperation(name, additive);
			Engine.Track(op);
			return op;
		}
		sealed class SceneLoadOperation : AsyncOperation
		{
			string m_Name; bool m_Additive;
			public SceneLoadOperation(string name, bool additive) { m_Name = name; m_Additive = additive; }
			internal override bool Poll() { if (!allowSceneActivation) { m_Progress = 0.9f; return false; } LoadScene(m_Name, m_Additive); return true; }
		}
	}

	public static class Debug
	{
		[ThreadStatic] static bool s_InCallback;
		static readonly object s_Lock = new object();

		public static bool isDebugBuild { get { return true; } }

		internal static void Write(LogType type, string message, string stackTrace)
		{
			lock (s_Lock)
			{
				string prefix = type == LogType.Log ? "" : "[" + type + "] ";
				Console.WriteLine(prefix + message);
				if (type == LogType.Exception && !string.IsNullOrEmpty(stackTrace)) Console.WriteLine(stackTrace);
			}
			if (Engine.MainThreadId != -1 && System.Threading.Thread.CurrentThread.ManagedThreadId != Engine.MainThreadId)
			{
				// As in Unity: logMessageReceivedThreaded now, logMessageReceived on the main thread (next frame).
				try { Application.CallThreadedLogCallbacks(message, stackTrace, type); } catch (Exception e) { lock (s_Lock) Console.WriteLine("[Exception] log callback: " + e); }
				lock (s_Queued) s_Queued.Add(new string[] { message, stackTrace, ((int)type).ToString() });
				return;
			}
			Deliver(message, stackTrace, type, true);
		}
		static readonly List<string[]> s_Queued = new List<string[]>();
		static void Deliver(string message, string stackTrace, LogType type, bool threaded)
		{
			if (s_InCallback) return;
			s_InCallback = true;
			try { Application.CallLogCallbacks(message, stackTrace, type, threaded); }
			catch (Exception e) { lock (s_Lock) Console.WriteLine("[Exception] log callback: " + e); }
			finally { s_InCallback = false; }
		}
		internal static void FlushQueued()
		{
			string[][] q;
			lock (s_Queued) { q = s_Queued.ToArray(); s_Queued.Clear(); }
			foreach (string[] m in q) Deliver(m[0], m[1], (LogType)int.Parse(m[2]), false);
		}
		static string Trace() { return new System.Diagnostics.StackTrace(2, true).ToString(); }
		static string Str(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(LogType.Log, Str(message), ""); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, Str(message), ""); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, Str(message), Trace()); }
		public static void LogError(object message, Object context) { Write(LogType.Error, Str(message), Trace()); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), Trace()); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args), Trace()); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? ""); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", Trace()); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message), Trace()); }
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, Trace()); }
		internal static void LogAssertionInternal(string message) { Write(LogType.Assert, message, Trace()); }
		/// <summary>
		/// All DrawLine overloads are empty in this stub. Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		/// <summary>
		/// Break does nothing here. Unity pauses the editor.
		/// </summary>
		public static void Break() { }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() { return new System.Diagnostics.StackTrace(1, true).ToString(); }
		public static string ExtractStringFromException(object exception)
		{
			Exception e = exception as Exception;
			return e == null ? "" : e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}

	// Kept in EngineHost.DataRoot/playerprefs.txt, one "kind<TAB>key<TAB>value" a line (tabs, newlines and backslashes escaped).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static readonly object s_Lock = new object();

		static string FilePath { get { return Path.Combine(EngineHost.DataRoot, "playerprefs.txt"); } }
		internal static void Unload() { lock (s_Lock) s_Values = null; }
		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						if (p[0] == "i") s_Values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (p[0] == "f") s_Values[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else s_Values[key] = v;
					}
				return s_Values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		/// <summary>
		/// Every set and delete writes the whole file at once. Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, object value) { lock (s_Lock) { Values[key] = value; Save(); } }
		static object Get(string key) { lock (s_Lock) { object v; return Values.TryGetValue(key, out v) ? v : null; } }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v = Get(key); return v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key) { lock (s_Lock) { Values.Remove(key); Save(); } }
		public static void DeleteAll() { lock (s_Lock) Values.Clear(); Save(); }
		public static void Save()
		{
			lock (s_Lock)
			{
				StringBuilder b = new StringBuilder();
				foreach (KeyValuePair<string, object> kv in Values)
				{
					string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
					string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
					b.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
				}
				Directory.CreateDirectory(EngineHost.DataRoot);
				File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
			}
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		static int s_Width = 960, s_Height = 640;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; }
		[Obsolete] public static bool lockCursor { get { return Cursor.lockState == CursorLockMode.Locked; } set { Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None; } }
		public static int sleepTimeout { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height }; } }
		/// <summary>
		/// Only the reported width, height and fullScreen change here. Unity also resizes the
		/// window or display.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; fullScreen = fullscreen; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
	}

	public sealed class SystemInfo
	{
		public static string deviceModel { get { return "StandIn"; } }
		public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName.ToLowerInvariant(); } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static bool supportsShadows { get { return false; } }
	}

	public static class QualitySettings
	{
		static int s_Level = 3;
		public static void SetQualityLevel(int index) { s_Level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
		public static int antiAliasing { get; set; }
		public static int masterTextureLimit { get; set; }
		public static int vSyncCount { get; set; }
	}

	public static class Profiler
	{
		/// <summary>
		/// This reports the managed heap from GC.GetTotalMemory. Unity reports native memory
		/// allocated by the engine.
		/// </summary>
		public static uint GetTotalAllocatedMemory() { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); }
	}
}
