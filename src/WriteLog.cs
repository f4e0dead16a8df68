/*
 * Writes each log message received through Driver.RegisterLogCallback to outLog.txt in the
 * persistent data folder, starting a fresh file each run. The callback only queues formatted lines
 * in a static list, and Update appends them to the file every frame.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
public class WriteLog : MonoBehaviour {
	private static bool hasInit = false;
	public static void Init() {
		// hasInit keeps repeated calls from creating a second logger object.
		if (hasInit)
		{
			return;
		}
		hasInit = true;
		GameObject obj = new GameObject("WriteLog");
		DontDestroyOnLoad(obj);
		if (obj.GetComponent<WriteLog>() == null)
		{
			obj.AddComponent<WriteLog>();
		}
	}
	private string filePath;
	void Start () {
        filePath = Application.persistentDataPath + "/outLog.txt";
        if(File.Exists (filePath))
        {
            File.Delete (filePath);
        }
        Driver.RegisterLogCallback(LogCallHandle);
	}
	static List<string> ls = new List<string> ();
	void Update () {
		if (ls.Count > 0) {
			string[] sArray = ls.ToArray ();
			foreach (string s in sArray) {
				StreamWriter stream = new StreamWriter (filePath, true, System.Text.Encoding.UTF8);
				try {
					// WriteLine adds its own line break after the \r\n, so entries are separated
					// by a blank line.
					stream.WriteLine (s + "\r\n");
				} finally {
					if (stream != null)
						stream.Dispose();
				}
				ls.Remove (s);
			}
		}
	}
	void LogCallHandle(string condition, string stackTrace, LogType type)
	{
		condition = System.DateTime.Now.ToString("MM-dd HH:mm:ss") + string.Format("\t#[{0}]: ", type) + "\t: " + condition.TrimEnd() + "\t [TRACE]: " + stackTrace;
        ls.Add (condition);
	}
}
