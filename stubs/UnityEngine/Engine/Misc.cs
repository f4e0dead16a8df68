// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// ScriptableObject, Ping, Android bridge (to the device stand-in, AndroidDevice.cs), JsonUtility, TouchScreenKeyboard, Assertions.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject() { }
		public static ScriptableObject CreateInstance(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className, false);
				if (t != null && typeof(ScriptableObject).IsAssignableFrom(t)) return CreateInstance(t);
			}
			return null;
		}
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Engine.CreateFresh(type);
			so.Message("Awake"); so.Message("OnEnable");
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		void Message(string name)
		{
			for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(this, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, this); }
				return;
			}
		}
	}

	// Pings go nowhere here: the answer never comes (time stays -1).
	public sealed class Ping
	{
		public Ping(string address) { ip = address; }
		public string ip { get; private set; }
		public bool isDone { get { return false; } }
		public int time { get { return -1; } }
	}

	// The Java side is the device stand-in (AndroidDevice): the classes it holds answer, any other is not found.
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidDevice.JavaObject m_Java;
		/// <summary>
		/// Always throws ClassNotFoundException in this stub, whatever the class name; on Android,
		/// Unity's constructor creates a new Java object.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className); }
		internal AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { m_Java.Call(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return (ReturnType)m_Java.Call(methodName, args); }
		public FieldType Get<FieldType>(string fieldName) { return (FieldType)m_Java.Get(fieldName); }
		public void Set<FieldType>(string fieldName, FieldType val) { m_Java.Set(fieldName, val); }
		public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)m_Java.Get(fieldName); }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { m_Java.Set(fieldName, val); }
		/// <summary>
		/// Does nothing in this stub; Unity releases the Java reference here.
		/// </summary>
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { m_Java = AndroidDevice.FindClass(className); }
	}
	public sealed class AndroidJavaException : Exception { public AndroidJavaException(string message) : base(message) { } }

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
		public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, s_Options); }
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }
}

namespace UnityEngine.Assertions
{
	// Failed assertions are logged, as in Unity by default.
	public static class Assert
	{
		static void Fail(string message, string userMessage)
		{
			Debug.LogAssertionInternal(userMessage == null ? message : message + "\n" + userMessage);
		}
		public static void IsNotNull<T>(T value) where T : class { IsNotNull(value, null); }
		public static void IsNotNull<T>(T value, string message) where T : class { if (IsNullValue(value)) Fail("Value was Null", message); }
		static bool IsNullValue(object v) { Object o = v as Object; return o is Object ? o == null : v == null; }
	}
}
