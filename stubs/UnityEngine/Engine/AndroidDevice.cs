// Stand-in for the Android device under the Unity player (not part of Unity): the Java classes the package's updater
// (gz_x6_ctk.UpdateWorker) calls through AndroidJavaClass, each keeping what it is told. The game's activity
// (com.unity3d.player.UnityPlayer.currentActivity) answers the updater's calls; com.ensdk.unity.ClientParams keeps
// its static fields. Any other class is not on this device (ClassNotFoundException), any other method is missing.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class AndroidDevice
	{
		internal class JavaObject
		{
			readonly string m_Class;
			readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();
			public JavaObject(string className) { m_Class = className; }
			public object Get(string field)
			{
				object v;
				if (!m_Fields.TryGetValue(field, out v)) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + m_Class + "." + field);
				return v;
			}
			public void Set(string field, object value) { m_Fields[field] = value; }
			public virtual object Call(string method, object[] args) { throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_Class + "." + method); }
		}

		// The game's activity: the object the SDK answers through, whether it logs, and which logs it sends.
		internal sealed class Activity : JavaObject
		{
			public string callbackObject;
			public bool debug, logOpen, loadingLog;
			public Activity() : base("com.unity3d.player.UnityPlayer") { }
			public override object Call(string method, object[] args)
			{
				switch (method)
				{
					case "setAndroidCallbackUnityObjectName": callbackObject = (string)args[0]; return null;
					case "setDebug": debug = bool.Parse((string)args[0]); return null;
					// No app store on this device: it offers no newer package, so nothing is sent back.
					case "checkUpdate": return null;
					case "OpenLog": logOpen = true; return null;
					case "StartLoadingLog": loadingLog = true; return null;
				}
				return base.Call(method, args);
			}
		}

		static Dictionary<string, JavaObject> s_Classes;

		internal static JavaObject FindClass(string className)
		{
			if (s_Classes == null)
			{
				JavaObject player = new JavaObject("com.unity3d.player.UnityPlayer");
				player.Set("currentActivity", new AndroidJavaObject { m_Java = new Activity() });
				s_Classes = new Dictionary<string, JavaObject>();
				s_Classes["com.unity3d.player.UnityPlayer"] = player;
				s_Classes["com.ensdk.unity.ClientParams"] = new JavaObject("com.ensdk.unity.ClientParams");
			}
			JavaObject found;
			if (!s_Classes.TryGetValue(className, out found)) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			return found;
		}
	}
}
