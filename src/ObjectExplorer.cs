/*
 * A singleton MonoBehaviour that draws a draggable IMGUI window listing objects held through weak
 * references. The objects come from three lists: ones added by hand, components found by scanning
 * the scene, and static-field values found by scanning game assemblies. CreateInstance builds a
 * persistent GameObject carrying a disabled copy of the component. AutoRetrieveComps and
 * AutoRetrieveNonUnityDatas start coroutines that repeat once a second and spread their reflection
 * work over frames. OnWindow draws filter toggles and a search box; typing rebuilds
 * searchedObjects from entries whose type name contains every keyword, and clicking an entry opens
 * an ObjectConsole for it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;



public class ObjectExplorer : MonoBehaviour
{
	/// <summary>
	/// Stays null until CreateInstance runs, so instance returns null before that.
	/// </summary>
	static ObjectExplorer s_instance=null;
	public static ObjectExplorer instance
	{
		get
		{
			return s_instance;
		}
	}


	public static void CreateInstance()
	{
		// Repeated calls do nothing once the instance exists.
		if(s_instance==null)
		{
			GameObject go = new GameObject();
			go.name = "__" + (typeof(ObjectExplorer).Name)+ "__";
			// Keeps the explorer alive across scene loads.
			DontDestroyOnLoad(go);

			s_instance = go.AddComponent<ObjectExplorer>();

			// Starts disabled so no window is drawn until something sets enabled; the "Off" button
			// disables it again.
			s_instance.enabled = false;
		}
	}


	int windowId;
	Rect windowRect;
	string winTitle = "";
	Vector2 scrollViewVector;


	/// <summary>
	/// Weak references let listed objects be garbage collected; entries whose targets are gone are
	/// skipped when drawn or searched.
	/// </summary>
	List<WeakReference> manuallyAddedObjects;
	List<WeakReference> autoRetrievedGos;
	List<WeakReference> autoRetrievedDatas;

	List<WeakReference> searchedObjects;







	string searchText = "";
	bool searchGo=true;
	bool searchCompOn = true;
	bool searchDataOn = true;
	bool manuallyAddedOn = true;
	bool autoRetrievedOn = true;







	
	public void Init()
	{
		
	}

	/// <summary>
	/// Goes through AddToList, so adding the same object twice keeps one entry.
	/// </summary>
	public void AddObject(object val)
	{
		AddToList(manuallyAddedObjects, val);
	}

	public void RemoveObject(object val)
	{
		RemoveFromList(manuallyAddedObjects, val);
	}




	public void AutoRetrieveNonUnityDatas()
	{
		StartCoroutine(IAutoRetrieveNonUnityDatas());
	}

	public void AutoRetrieveComps()
	{
		StartCoroutine(IAutoRetrieveComps());
	}












	void Awake()
	{
		// Seconds since startup, truncated, serve as the window id: 12.7 s gives 12.
		windowId = (int)Time.realtimeSinceStartup;

		windowRect = new Rect(50,50, 400, 300);

		winTitle = GetType().Name;


		scrollViewVector = new Vector2();


		manuallyAddedObjects=new List<WeakReference>();
		autoRetrievedGos=new List<WeakReference>();
		autoRetrievedDatas=new List<WeakReference>();

		searchedObjects=new List<WeakReference>();





		searchText="";
		searchGo=true;
		searchCompOn = true;
		searchDataOn = true;
		manuallyAddedOn = true;
		autoRetrievedOn = true;
	}

	void OnGUI()
	{
		windowRect = GUILayout.Window(windowId, windowRect, OnWindow, winTitle);
	}

	void OnWindow(int windowID)
	{
		//toggles
		GUILayout.BeginHorizontal();
		searchCompOn = GUILayout.Toggle(searchCompOn, " Comp", GUILayout.ExpandWidth(false));
		searchGo = GUILayout.Toggle(searchGo, " GO", GUILayout.ExpandWidth(false));
		searchDataOn = GUILayout.Toggle(searchDataOn, " Data", GUILayout.ExpandWidth(false));

		GUILayout.Space(30);
		manuallyAddedOn = GUILayout.Toggle(manuallyAddedOn, " ManuallyAdded", GUILayout.ExpandWidth(false));
		autoRetrievedOn = GUILayout.Toggle(autoRetrievedOn, " AutoRetrieved", GUILayout.ExpandWidth(false));
		GUILayout.EndHorizontal();

		//searchbar
		string newSearchText = GUILayout.TextField(searchText);
		// Results are rebuilt only when the text changes, so objects found after that appear in
		// the results only after the next edit.
		if(searchText!=newSearchText)
		{
			searchText = newSearchText;
			OnSearchTextChanged();
		}


		scrollViewVector = GUILayout.BeginScrollView(scrollViewVector);



		// With any search text, only the search results are listed and the toggles are ignored.
		if(searchText.Length>0)
		{
			RefreshListView(searchedObjects);
		}
		else
		{
			if(manuallyAddedOn)
			{
				RefreshListView(manuallyAddedObjects);
			}

			// autoRetrievedGos holds the scanned components, so they are listed under the Comp
			// toggle.
			if(autoRetrievedOn && searchCompOn)
			{
				RefreshListView(autoRetrievedGos);
			}

			if(autoRetrievedOn && searchDataOn)
			{
				RefreshListView(autoRetrievedDatas);
			}
		}


		GUILayout.EndScrollView();


		if(GUILayout.Button("Off", new GUILayoutOption[]{}))
			enabled = false;

		// The drag rectangle covers the whole window, so it can be dragged from any point not
		// taken by a control.
		GUI.DragWindow(new Rect(0,0, 2147483647, 2147483647));
	}

	void RefreshListView(List<WeakReference> weakRefList)
	{
		foreach(WeakReference weakRef in weakRefList)
		{
			if(weakRef.IsAlive && weakRef.Target!=null)
			{
				object val = weakRef.Target;

				string winName = val.GetType().Name;
				if(GUILayout.Button(winName, new GUILayoutOption[]{}))
				{
					// Each click creates a new console for the object.
					ObjectConsole.CreateObjectConsole(val); 
				}
			}
		}
	}

	void OnSearchTextChanged()
	{
		searchedObjects.Clear();

		// Splits on single spaces: "player ctrl" gives "player" and "ctrl". Double spaces produce
		// empty keywords; IndexOf finds an empty string at 0, so these filter nothing.
		string[] keywords = searchText.ToLower().Split(' ');

		// An object held in more than one list is added to the results once for each list.
		SearchObjects(keywords, manuallyAddedObjects);
		SearchObjects(keywords, autoRetrievedGos);
		SearchObjects(keywords, autoRetrievedDatas);
	}

	void SearchObjects(string[] keywords, List<WeakReference> weakRefs)
	{
		foreach(WeakReference weakRef in weakRefs)
		{
			if(weakRef.IsAlive && weakRef.Target!=null)
			{
				object target = weakRef.Target;


				string typeName = target.GetType().Name.ToLower();

				//every keywords needs to be contained in the typename
				bool add = true;
				for(int i=0; i<keywords.Length; i++)
				{
					// "playercontroller" with the keywords "player" and "ctrl" fails on "ctrl" and
					// is left out.
					if(typeName.IndexOf(keywords[i])==-1)
					{
						add = false;
						break;
					}
				}


				//add object to the search results
				if(add)
					searchedObjects.Add(weakRef);
			}
		}
	}


	void AddToList(List<WeakReference> weakRefs, object val)
	{
		foreach(WeakReference weakRef in weakRefs)
		{
			// Both sides are typed object, so == compares references.
			if(weakRef.Target==val)
				return;
		}

		weakRefs.Add(new WeakReference(val));
	}
	void RemoveFromList(List<WeakReference> weakRefs, object val)
	{
		foreach(WeakReference weakRef in weakRefs)
		{
			if(weakRef.Target==val)
			{
				// Returns straight after Remove so the foreach never continues over the changed
				// list.
				weakRefs.Remove(weakRef);
				return;
			}
		}
	}


	IEnumerator IAutoRetrieveNonUnityDatas()
	{
		while(true)
		{
			// Each full pass over the assemblies starts one second after the previous pass ends.
			yield return new WaitForSeconds(1);

			Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();
			for(int asmi=0; asmi<assemblys.Length; asmi++)
			{
				Assembly asm = assemblys[asmi];

				bool isGameRelated = IsGameRelated(asm.FullName);
				if(!isGameRelated)
					continue;

				// The yields after each assembly, type and field spread the scan over many frames
				// so that no single frame stalls.
				yield return null;

				Type[] types = asm.GetTypes();
				for(int typei=0; typei<types.Length; typei++)
				{
					Type type = types[typei];

					yield return null;

					// Only static fields are read, because there is no instance to read instance
					// fields from.
					FieldInfo[] finfos = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic);
					foreach(FieldInfo finfo in finfos)
					{
						yield return null;

						//exclude fields with complicated types and declaring types
						if(finfo.FieldType.ContainsGenericParameters
						|| finfo.DeclaringType.ContainsGenericParameters)
							continue;




						//exclude fields whose type isn't defined in the game assembly
						if(finfo.FieldType.AssemblyQualifiedName.IndexOf("Assembly-CSharp") == -1)
							continue;


						try
						{
							// A static field is read with a null target; any exception here goes
							// to the catch, and the scan moves on to the next field.
							object val = finfo.GetValue(null);
							if(val==null)
								continue;

							if(val is MonoBehaviour) // a type that specific to unity3d, the rest are most likely custom classes that we want to discover
								continue;
							if(val is GameObject)
								continue;

							// Values that can be written as a string are simple values with
							// nothing to browse, so they are skipped.
							if(MiscUtil.CanConvertFromString(val))
								continue;

							// Types without instance fields are skipped; they hold no data to
							// inspect.
							if(val.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic).Length==0)
								continue;



							AddToList(autoRetrievedDatas, val);
						}
						catch(Exception ex)
						{
							FixBugUtil.DoNothing(ex);
						}
					}
				}//for type
			}//for asm
		}
	}//end coroutine

	bool IsGameRelated(string fullName)
	{
		if(fullName==null)
			return false;


		// Matches on a substring, so any assembly whose full name contains "Assembly-CSharp"
		// counts as game code.
		if(fullName.IndexOf("Assembly-CSharp") != -1)
			return true;


		return false;
	}


	IEnumerator IAutoRetrieveComps()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);

			// Dead references are pruned before each pass, so the list does not grow with
			// destroyed components.
			ValidateWeakRefs(autoRetrievedGos);



			Type objectExplorerType = typeof(ObjectExplorer);
			Type objectConsoleType = typeof(ObjectConsole);

			MonoBehaviour[] comps = GameObject.FindObjectsOfType<MonoBehaviour>();
			foreach(MonoBehaviour comp in comps)
			{
				Type t = comp.GetType();
				// Exact type comparison keeps the explorer and the console themselves out of the
				// list.
				if(t==objectExplorerType || t==objectConsoleType)
				{
					yield return null;
					continue;
				}


				AddToList(autoRetrievedGos, comp);

				yield return null;
			}
		}
	}





	void ValidateWeakRefs(List<WeakReference> weakRefs)
	{
		// Removal happens after the scan because changing a List while enumerating it throws.
		List<WeakReference> invalids = GetInvalidWeakRefs(weakRefs);
		foreach(WeakReference temp in invalids)
		{
			weakRefs.Remove(temp);
		}
	}

	List<WeakReference> GetInvalidWeakRefs(List<WeakReference> weakRefs)
	{
		List<WeakReference> invalids = new List<WeakReference>();
		foreach(WeakReference weakRef in weakRefs)
		{
			if(!weakRef.IsAlive)
				invalids.Add(weakRef);
		}

		return invalids;
	}




}
