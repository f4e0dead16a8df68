// Stand-in for the Unity engine (UnityEngine): the stand-in's own host API (not part of Unity).
// The player program and the tests drive the engine through it: run frames, hold keys, reset between boots.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string s_AssetsRoot, s_DataRoot;

		// The repo's assets/ folder: the first 'assets' folder found walking up from the current directory, then from the program.
		public static string AssetsRoot
		{
			get { if (s_AssetsRoot == null) s_AssetsRoot = FindAssets(Environment.CurrentDirectory) ?? FindAssets(AppContext.BaseDirectory) ?? Path.Combine(Environment.CurrentDirectory, "assets"); return s_AssetsRoot; }
			set { s_AssetsRoot = value; }
		}
		// Where the game writes (persistentDataPath, PlayerPrefs).
		public static string DataRoot
		{
			get { if (s_DataRoot == null) s_DataRoot = Path.Combine(Path.GetTempPath(), "game-standin-data"); return s_DataRoot; }
			set { s_DataRoot = value; PlayerPrefs.Unload(); }
		}

		static string FindAssets(string dir)
		{
			for (DirectoryInfo d = string.IsNullOrEmpty(dir) ? null : new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "assets");
				if (Directory.Exists(p)) return p;
			}
			return null;
		}

		// One frame: time, Start, FixedUpdate, Update, coroutines and invokes, LateUpdate, OnGUI, end of frame, destroys.
		public static void Frame() { Engine.Frame(); }
		// One frame in which the event system sends what `input` sends (pointer events), before any Update runs.
		public static void Frame(Action input) { Engine.Frame(input); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
		// The key counts as held during the next `frames` frames.
		public static void HoldKey(KeyCode key, int frames = 1) { Input.Hold(key, frames); }
		// The mouse stands at this screen point from the next frame on (its move feeds Mouse X/Y).
		public static void MoveMouse(Vector2 position) { Input.MoveMouse(position); }
		// The mouse stands at this screen point at once, without a move.
		public static void PlaceMouse(Vector2 position) { Input.PlaceMouse(position); }
		// Destroys every object and clears scheduled work, time, input, log callbacks and loaded assets.
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Assets.ResetSoundFolders();
			Views.Reset();
			Application.ResetCallbacks();
		}
		// Presses the immediate-mode GUI button with this label during the next frame; false when none drew it.
		public static bool ClickGui(string label) { GUI.s_Press = label; Engine.Frame(); bool taken = GUI.s_Press == null; GUI.s_Press = null; return taken; }
		public static IList<GameObject> Roots() { return Engine.Roots(); }
	}
}
