using UnityEngine;
using System;



public class ObjectConsoleConfig
{
	public const string VOID = "System.Void"; 
}



/// <summary>
/// One floating window per inspected object; destroying its GameObject closes it.
/// </summary>
public class ObjectConsole : MonoBehaviour
{
	int windowId;
	Rect windowRect;
	string winTitle = "";
	Vector2 scrollViewVector;

	ObjectInspector inspector;


	public static void CreateObjectConsole(object target)
	{
		GameObject go = new GameObject();
		go.name = typeof(ObjectConsole).Name;

		ObjectConsole console = go.AddComponent<ObjectConsole>();
		console.SetTarget(target);
	}

	public void SetTarget(object target)
	{
		// SetTarget must run after Awake, since inspector is created there; AddComponent runs
		// Awake first.
		inspector.SetTarget(target);

		TargetData targetData = inspector.GetTargetData();


		winTitle = targetData.winTitle;
	}


	void Awake()
	{
		// Window ids come from the component's instance id, so each console has its own id.
		windowId = GetInstanceID();

		windowRect = new Rect(50,50, 400, 300);

		winTitle = "ObjectConsole";


		scrollViewVector = new Vector2();


		inspector = new ObjectInspector(null);
	}

	void OnGUI()
	{
		windowRect = GUILayout.Window(windowId, windowRect, OnConsoleWindow, winTitle);
	}

	void OnConsoleWindow(int windowID)
	{
		scrollViewVector = GUILayout.BeginScrollView(scrollViewVector);
		inspector.Draw();
		GUILayout.EndScrollView();


		if(GUILayout.Button("Off", new GUILayoutOption[]{}))
			Destroy(this.gameObject);

		// A full-size drag rect lets the whole window act as the drag handle.
		GUI.DragWindow(new Rect(0,0, 2147483647, 2147483647));
	}
}
