/*
 * Builds an in-game IMGUI debug window that lists commands in a tree of menus and runs the chosen
 * one against the live scene, quality settings or the battle server. At Start, add_all registers
 * every command through AddCommand, which splits each slash-separated path into GMNode children
 * and a final item carrying a default input string and a handler. OnGUI draws the window each
 * frame: clicking a child node descends into it, and clicking an item either runs it at once or
 * selects it so its parameters can be edited before Execute. ExcuteCommand splits the input text
 * into mInputParams before calling the node, so handlers read their arguments from that shared
 * array and report through mAnswerStr. Many toggles keep their own flag and cached component sets
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GMPanel : MonoBehaviour
{
	/// <summary>
	/// Window id for GUILayout.Window, taken from the whole seconds elapsed since startup when the
	/// component is created.
	/// </summary>
	private int mWindowId = (int)Time.realtimeSinceStartup;

	private string mWindowTitle = "GM Panel";

	private const float sDefaultWindowWidth = 300f;

	private const float sDefaultWindowHeight = 300f;

	private float mWindowWidth = 300f;

	private float mWindowHeight = 300f;

	private Rect mWindowRect = new Rect(0f, 0f, 300f, 300f);

	/// <summary>
	/// Sized to the screen at creation; passed to GUI.DragWindow it covers the whole window, so the
	/// window drags from any point.
	/// </summary>
	private Rect mDragWindowRect = new Rect(0f, 0f, Screen.width, Screen.height);

	/// <summary>
	/// Index of the selected item in mCurNode, or -1 when none is selected; Execute runs this item,
	/// and descending or going Back resets it.
	/// </summary>
	private int mCurItemIndex = -1;

	private Vector2 mScrollViewVector = default(Vector2);

	/// <summary>
	/// Root of the command tree; every AddCommand path is resolved starting here.
	/// </summary>
	private GMNode mRootNode;

	/// <summary>
	/// Node whose items and children are listed; mStackNodes holds the nodes above it so Back can
	/// return one level at a time.
	/// </summary>
	private GMNode mCurNode;

	private static GMPanel mSingleton;

	/// <summary>
	/// Text in the input area, which ExcuteCommand passes to the node and splits into mInputParams.
	/// </summary>
	private string mAnswerInputStr;

	/// <summary>
	/// Space-split input, e.g. "SetResolution 960 640" gives ["SetResolution", "960", "640"];
	/// handlers read their arguments from index 1 on.
	/// </summary>
	private string[] mInputParams;

	/// <summary>
	/// Message shown under the toolbar; ExcuteCommand clears it before a handler runs and fills in
	/// "Completed" if the handler left it empty.
	/// </summary>
	private string mAnswerStr;

	private List<GMNode> mStackNodes;

	private bool enableRenderers = true;

	/// <summary>
	/// Cached by SearchInAnyScene and kept between calls, so a toggle reaches the components found
	/// on earlier searches while they still exist.
	/// </summary>
	private HashSet<Renderer> renderers = new HashSet<Renderer>();

	private bool enableCanvas = true;

	private HashSet<Canvas> canvases = new HashSet<Canvas>();

	private bool enableLights = true;

	private HashSet<Light> lights = new HashSet<Light>();

	private bool mScriptPlayerUpdateEnabled = true;

	private bool mScriptCrossWallUpdateEnabled = true;

	private bool mScriptActEnabled = true;

	public bool EnableCulling = true;

	public bool EnableAudioSource = true;

	private bool enableMapRenderers = true;

	private bool enableHeroServerRenderers = true;

	private bool enableHeroServerColliders = true;

	private bool enableHeroServerGameObject = true;

	private bool enableSEffectRenderers = true;

	private bool enableSceneItemRoot = true;

	private bool enableSEffect = true;

	private bool enableShadows = true;

	private bool enableEdgeDetectionEffect = true;

	/// <summary>
	/// Depth mode last pushed to every camera by ToogleDepthTexture; it starts at None, so the
	/// first call switches to Depth.
	/// </summary>
	private DepthTextureMode depthTextureMode = DepthTextureMode.None;

	private bool enableLightProbe = true;

	private bool mIsUseSimpleShaders;

	/// <summary>
	/// Lightmaps saved by ToggleLightmaps when it turns them off, so the next call can put them
	/// back.
	/// </summary>
	private LightmapData[] mLightmapDatas;

	/// <summary>
	/// Found on the first TooglePostEffect call and reused afterwards.
	/// </summary>
	private EdgeDetectionEffect mEdgeDetectionEffect;

	public static GMPanel singleton => mSingleton;

	/// <summary>
	/// Re-enables a panel already in the scene, or else creates one on a new GameObject kept across
	/// scene loads by DontDestroyOnLoad and stores it as the singleton.
	/// </summary>
	public static void Create()
	{
		GMPanel gMPanel = UnityEngine.Object.FindObjectOfType<GMPanel>();
		if (gMPanel != null)
		{
			gMPanel.enabled = true;
		}
		else
		{
			GameObject gameObject = new GameObject();
			gameObject.name = "GMPanel";
			mSingleton = gameObject.AddComponent<GMPanel>();
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// These getters only expose flags; the matching toggles in this class flip the flag and report
	/// it, and have effect only where other code reads the getter.
	/// </summary>
	public bool EnableScriptPlayerUpdate => mScriptPlayerUpdateEnabled;

	public bool EnableScriptCrossWallUpdate => mScriptCrossWallUpdateEnabled;

	public bool EnableScriptAct => mScriptActEnabled;

	public bool EnableSEffectRenderers => enableSEffectRenderers;

	public bool EnableSEffect => enableSEffect;

	/// <summary>
	/// Each path's last segment is the button label and the earlier segments are the menus; the
	/// second argument is the text put in the input box, whose first word is the command name and
	/// whose later words are parameters. EXCUTE_IMMEDIATELY items run on click, the rest wait for
	/// Execute.
	/// </summary>
	private void add_all()
	{
		AddCommand("Battle/AI/Add Friend AI", "AddFriendAI 1003", AddFriendAI);
		AddCommand("Battle/AI/Add Enemy AI", "AddEnemyAI 1002", AddEnemyAI);
		AddCommand("Performance/Quality Setting/Light Switch", "ToogleLights", ToogleLights, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Quality Setting/Shadow Switch", "ToogleShadow", ToogleShadow, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Quality Setting/Anti-aliasing Quality", "SetAALv 4", SetAALv);
		AddCommand("Performance/Quality Setting/Switch Shader", "ChangeShader", ChangeShader, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Quality Setting/Texture Quality", "SetMasterTextureLv 0", SetMasterTextureLv);
		AddCommand("Performance/Quality Setting/Later Effect Switch", "TooglePostEffect", TooglePostEffect, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Quality Setting/Depth Map Switch", "ToogleDepthTexture", ToogleDepthTexture, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Quality Setting/Light Probe Switch", "ToogleLightProbe", ToogleLightProbe, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Quality Setting/Zoomed Graphic Resolution", "ScaleResolution 0.5", ScaleResolution);
		AddCommand("Performance/Quality Setting/Graphic Resolution Setting", "SetResolution 960 640", SetResolution);
		AddCommand("Performance/Quality Setting/Print Quality Setting", "PrintQualitySettings", PrintSysInfos<QualityManager>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Renderer/Map Renderer Switch", "ToogleMapRenderers", ToogleMapRenderers, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Renderer/HeroServer Renderer Switch", "ToogleHeroServerRenderers", ToogleHeroServerRenderers, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Renderer/SEffect Renderer Switch", "ToogleSEffectRenderers", ToogleSEffectRenderers, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Character Collider Switch", "ToogleHeroColliders", ToogleHeroColliders, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Character Target Switch", "ToogleHeroGameObject", ToogleHeroGameObject, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/SEffect Resource Loading Switch", "ToogleSEffect", ToogleSEffect, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/SceneItemRoot Switch", "ToogleSceneItemRoot", ToogleSceneItemRoot, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/UI Camera Switch", "ToogleUiCamera", ToogleUiCamera, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Scene Camera Switch", "ToogleSceneCamera", ToogleSceneCamera, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Script PlayerUpdate Switch", "ToogleScriptPlayerUpdate", ToogleScriptPlayerUpdate, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Script CrossWallUpdate Switch", "ToogleScriptCrossWallUpdate", ToogleScriptCrossWallUpdate, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Script Act Switch", "ToogleScriptAct", ToogleScriptAct, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/Remove Shelter", "ToogleCulling", ToogleCulling, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Switch/AudioSource Switch", "ToogleAudioSource", ToogleAudioSource, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Destroy/Destroy UI", "DestroyUI", DestroyUI);
		AddCommand("Performance/Destroy/Destroy All Rendering Objects", "DestroyAllRenderers", DestroyAllRenderers<Renderer>);
		AddCommand("Performance/Destroy/Destroy All GameOBject", "DestroyAllGameObjects", DestroyAllGameObjects);
		AddCommand("Performance/Statistics/GameObject Statistics", "PrintObjectNum<GameObject>", PrintObjectNum<GameObject>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Statistics/Renderer Statistics", "PrintObjectNum<Renderer>", PrintObjectNum<Renderer>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Statistics/Collider Statistics", "PrintObjectNum<Collider>", PrintObjectNum<Collider>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Statistics/MeshCollider Statistics", "PrintObjectNum<MeshCollider>", PrintObjectNum<MeshCollider>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Statistics/RectTransform Statistics", "PrintObjectNum<RectTransform>", PrintObjectNum<RectTransform>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Statistics/ParticleSystem Statistics", "PrintObjectNum<ParticleSystem>", PrintObjectNum<ParticleSystem>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Statistics/Animator Statistics", "PrintObjectNum<Animator>", PrintObjectNum<Animator>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Statistics/AudioSource Statistics", "PrintObjectNum<AudioSource>", PrintObjectNum<AudioSource>, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Frame Rate/Unlimited Frame Rate", "SetTargetFrameRate -1", SetFrameRate, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Frame Rate/Set Frame Rate", "SetTargetFrameRate 30", SetFrameRate);
		AddCommand("Performance/Frame Rate/Current Frame Rate Limit", "PrintTargetFrameRate", PrintTargetFrameRate, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Frame Rate/Current Frame Rate", "PrintCurFrameRate", PrintCurFrameRate, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Performance/Others/Set Physical Update Time", "SetFixedDeltaTime 0.02", SetFixedDeltaTimeStep);
		AddCommand("Others/Graphic/Lightmap on or off", "ToggleLightmaps", ToggleLightmaps, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Others/Graphic/LightmapDatas?", "HasLightmapDatas", HasLightmapDatas, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Others/Clear PlayerPrefs", "ClearPlayerPrefs", ClearPlayerPrefs, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Others/Touch on", "SetTouchMode", SetTouchMode, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Others/ Set Lod Lightmap", "SetLodLightmap", SetLodLightmap, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Others/Info/Print graphics card info", "PrintGraphicsInfos", PrintGraphicsInfos, GMItemType.EXCUTE_IMMEDIATELY);
		AddCommand("Others/Info/Print system info", "PrintSysInfos", PrintSysInfos<SystemInfo>, GMItemType.EXCUTE_IMMEDIATELY);
	}

	/// <summary>
	/// Order matters: the root must exist before add_all walks it, and PrintAnswer gives mAnswerStr
	/// a value before the first OnGUI, where DrawToolbar reads its Length.
	/// </summary>
	private void Start()
	{
		mRootNode = new GMNode();
		mCurNode = mRootNode;
		mAnswerInputStr = "";
		PrintAnswer("");
		mStackNodes = new List<GMNode>();
		add_all();
	}

	private void OnGUI()
	{
		// The scale is set before the window is drawn so it applies to the whole panel.
		ResizeGUI();
		mWindowRect = GUILayout.Window(mWindowId, mWindowRect, DrawGMPannel, mWindowTitle);
		GUI.Box(mWindowRect, "");
	}

	/// <summary>
	/// Window contents: the toolbar and command list, then Destroy (removes only this component and
	/// clears the singleton), Off (disables it, so OnGUI stops until Create re-enables it) and
	/// Back.
	/// </summary>
	private void DrawGMPannel(int id)
	{
		DrawToolbar();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Destroy"))
		{
			mSingleton = null;
			UnityEngine.Object.Destroy(this);
		}
		if (GUILayout.Button("Off"))
		{
			base.enabled = false;
		}
		if (GUILayout.Button("Back"))
		{
			// At the root the stack is empty, so Back only clears the input and selection.
			if (mStackNodes.Count > 0)
			{
				int index = mStackNodes.Count - 1;
				mCurNode = mStackNodes[index];
				mStackNodes.RemoveAt(index);
			}
			mAnswerInputStr = "";
			mCurItemIndex = -1;
		}
		GUILayout.EndHorizontal();
		GUI.DragWindow(mDragWindowRect);
	}

	private void DrawToolbar()
	{
		GUILayout.BeginHorizontal();
		mAnswerInputStr = GUILayout.TextArea(mAnswerInputStr);
		if (GUILayout.Button("Execute"))
		{
			// With an item selected Execute runs it with the edited text; with none selected
			// SearchMethod only reports an empty input.
			if (mCurItemIndex != -1)
			{
				ExcuteCommand(-1);
			}
			else
			{
				SearchMethod();
			}
		}
		GUILayout.EndHorizontal();
		if (mAnswerStr.Length > 0)
		{
			GUILayout.Label(mAnswerStr);
		}
		mScrollViewVector = GUILayout.BeginScrollView(mScrollViewVector);
		if (mCurNode != null)
		{
			for (int i = 0; i < mCurNode.itemNames.Count; i++)
			{
				// Clicking an item loads its default input; immediate items run straight away with
				// their index, and the others become the selection so the parameters can be edited
				// first.
				if (GUILayout.Button(i + " " + mCurNode.itemNames[i]))
				{
					mAnswerInputStr = mCurNode.itemDefaultInputs[i];
					if (mCurNode.itemTypes[i] == GMItemType.EXCUTE_IMMEDIATELY)
					{
						ExcuteCommand(i);
						continue;
					}
					mCurItemIndex = i;
					PrintAnswer("");
				}
			}
			List<GMNode> children = mCurNode.children;
			for (int j = 0; j < children.Count; j++)
			{
				if (GUILayout.Button(j + " " + children[j].name + "/..."))
				{
					// The current node is pushed before descending so Back can pop it.
					mStackNodes.Add(mCurNode);
					mCurNode = children[j];
					mCurItemIndex = -1;
				}
			}
		}
		GUILayout.EndScrollView();
	}

	private void AddCommand(string path, string defaultInput, GMItemType itemType = GMItemType.NORMAL)
	{
		AddCommand(path, defaultInput, null, itemType);
	}

	/// <summary>
	/// Walks or grows the tree one segment at a time, e.g. "Performance/Quality Setting/Light
	/// Switch" splits into 3 parts: parentCount is 2, so it goes through "Performance" and "Quality
	/// Setting" and adds the item "Light Switch" on the last node reached. A path with no slash
	/// adds the item to the root.
	/// </summary>
	private void AddCommand(string path, string defaultInput, System.Action onExcute, GMItemType itemType = GMItemType.NORMAL)
	{
		string[] array = path.Split('/');
		GMNode gMNode = mRootNode;
		int parentCount = array.Length - 1;
		for (int i = 0; i < parentCount; i++)
		{
			gMNode = gMNode.AddChildIfNeed(array[i]);
		}
		gMNode.AddItem(array[array.Length - 1], defaultInput, onExcute, itemType);
	}

	private void SearchMethod()
	{
		if (mAnswerInputStr.Length == 0)
		{
			mAnswerStr = "Enter GM command";
		}
	}

	/// <summary>
	/// Reads the rate from the second word; Unity treats -1 as the platform default rate, which is
	/// what the "Unlimited" entry sends.
	/// </summary>
	private void SetFrameRate()
	{
		if (mInputParams.Length < 2)
		{
			PrintAnswer("Command error. Can't find framerate parameter");
			return;
		}
		// Convert.ToInt32 throws FormatException on non-numeric text.
		int targetFrameRate = Convert.ToInt32(mInputParams[1]);
		Application.targetFrameRate = targetFrameRate;
		PrintAnswer("Successful. Current frame rate:" + Application.targetFrameRate);
	}

	private void PrintTargetFrameRate()
	{
		PrintAnswer("Current:" + Application.targetFrameRate);
	}

	private void PrintCurFrameRate()
	{
		PrintAnswer("Current:" + Driver.LastFps);
	}

	private void SetFixedDeltaTimeStep()
	{
		// E.g. 0.02 gives 50 physics steps per second of game time.
		float fixedDeltaTime = Convert.ToSingle(mInputParams[1]);
		Time.fixedDeltaTime = fixedDeltaTime;
	}

	private void ClearPlayerPrefs()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Flips UIManager.isTouch each call.
	/// </summary>
	private void SetTouchMode()
	{
		if (UIManager.isTouch)
		{
			UIManager.isTouch = false;
		}
		else
		{
			UIManager.isTouch = true;
		}
	}

	/// <summary>
	/// Asks the server to add the robot whose id is the first parameter (1003 by default) to the
	/// main hero's camp; AddEnemyAI sends the same message for the enemy camp.
	/// </summary>
	private void AddFriendAI()
	{
		int robot_id = Convert.ToInt32(mInputParams[1]);
		NetClient.Send(new tos_fight_add_robot
		{
			camp = BattleDataCenter.singleton.heroMainCamp,
			robot_id = robot_id,
			name = "Friendly stake"
		});
	}

	private void AddEnemyAI()
	{
		int robot_id = Convert.ToInt32(mInputParams[1]);
		NetClient.Send(new tos_fight_add_robot
		{
			camp = BattleDataCenter.singleton.enemyCamp,
			robot_id = robot_id,
			name = "Friendly stake"
		});
	}

	/// <summary>
	/// For each LOD group with more than one level whose first level's first renderer is
	/// lightmapped, gives the first renderer of every lower level the same lightmap index with
	/// scale (1,1) and offset (0,0), so it samples the whole lightmap texture. Other renderers in a
	/// level are left unchanged.
	/// </summary>
	private void SetLodLightmap()
	{
		LODGroup[] array = UnityEngine.Object.FindObjectsOfType<LODGroup>();
		foreach (LODGroup lODGroup in array)
		{
			LOD[] lODs = lODGroup.GetLODs();
			if (lODs.Length <= 1)
			{
				continue;
			}
			LOD lOD = lODs[0];
			if (lOD.renderers.Length <= 0)
			{
				continue;
			}
			Renderer renderer = lOD.renderers[0];
			if (renderer.lightmapIndex >= 0)
			{
				for (int j = 1; j < lODs.Length; j++)
				{
					LOD lOD2 = lODs[j];
					if (lOD2.renderers.Length > 0)
					{
						Renderer renderer2 = lOD2.renderers[0];
						renderer2.lightmapIndex = renderer.lightmapIndex;
						renderer2.lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets enabled on every still-existing member of a cached set and reports the new state, or
	/// reports that the set is empty.
	/// </summary>
	private void SwitchBehaviours<T>(HashSet<T> set, bool switchState) where T : Behaviour
	{
		if (set.Count > 0)
		{
			foreach (T item in set)
			{
				if (item != null)
				{
					item.enabled = switchState;
				}
			}
			PrintAnswer("Completed. Current:" + switchState);
		}
		else
		{
			PrintAnswer("Can't find components");
		}
	}

	/// <summary>
	/// The set is refreshed before flipping, so lights loaded since the last call are switched as
	/// well.
	/// </summary>
	private void ToogleLights()
	{
		SearchInAnyScene(lights);
		enableLights = !enableLights;
		SwitchBehaviours(lights, enableLights);
	}

	private void ToogleShadow()
	{
		SearchInAnyScene(lights);
		enableShadows = !enableShadows;
		foreach (Light light in lights)
		{
			// Turning shadows back on sets Soft on every cached light, whatever mode each had
			// before.
			light.shadows = ((!enableShadows) ? LightShadows.None : LightShadows.Soft);
		}
		PrintAnswer("Completed. Current:" + enableShadows);
	}

	private void ToogleCanvasRenderers()
	{
		SearchInAnyScene(canvases);
		enableCanvas = !enableCanvas;
		SwitchBehaviours(canvases, enableCanvas);
		mAnswerStr = "Current status:" + enableCanvas;
	}

	private void ToogleRenderers()
	{
		SearchInAnyScene(renderers);
		enableRenderers = !enableRenderers;
		foreach (Renderer renderer in renderers)
		{
			renderer.enabled = enableRenderers;
		}
		mAnswerStr = "Current status:" + enableRenderers;
	}

	/// <summary>
	/// Acts only when the active scene name starts with "map_"; it then looks for an object named
	/// after the scene, e.g. "map_01" gives "map_01_prefab". The flag flips and is reported even
	/// when nothing is found.
	/// </summary>
	private void ToogleMapRenderers()
	{
		enableMapRenderers = !enableMapRenderers;
		string name = SceneManager.GetActiveScene().name;
		if (name.StartsWith("map_"))
		{
			GameObject gameObject = GameObject.Find(name + "_prefab");
			if ((bool)gameObject)
			{
				Renderer[] componentsInChildren = gameObject.GetComponentsInChildren<Renderer>();
				foreach (Renderer renderer in componentsInChildren)
				{
					renderer.enabled = enableMapRenderers;
				}
			}
		}
		mAnswerStr = "Current status:" + enableMapRenderers;
	}

	/// <summary>
	/// Only HeroServer entries with a model object are affected; the flag flips even if HeroModule
	/// is absent.
	/// </summary>
	private void ToogleHeroServerRenderers()
	{
		enableHeroServerRenderers = !enableHeroServerRenderers;
		if (HeroModule.singleton != null)
		{
			Dictionary<int, HeroBase> dictHero = HeroModule.singleton.GetDictHero();
			foreach (KeyValuePair<int, HeroBase> item in dictHero)
			{
				if (item.Value is HeroServer && item.Value.modelUnit != null && item.Value.modelUnit.gameObject != null)
				{
					Renderer[] componentsInChildren = item.Value.modelUnit.gameObject.GetComponentsInChildren<Renderer>();
					foreach (Renderer renderer in componentsInChildren)
					{
						renderer.enabled = enableHeroServerRenderers;
					}
				}
			}
		}
		mAnswerStr = "Current status:" + enableHeroServerRenderers;
	}

	private void ToogleSEffectRenderers()
	{
		enableSEffectRenderers = !enableSEffectRenderers;
		mAnswerStr = "Current status:" + enableSEffectRenderers;
	}

	private void ToogleHeroColliders()
	{
		enableHeroServerColliders = !enableHeroServerColliders;
		if (HeroModule.singleton != null)
		{
			Dictionary<int, HeroBase> dictHero = HeroModule.singleton.GetDictHero();
			foreach (KeyValuePair<int, HeroBase> item in dictHero)
			{
				if (item.Value is HeroServer && item.Value.modelUnit != null && item.Value.modelUnit.gameObject != null)
				{
					Collider[] componentsInChildren = item.Value.modelUnit.gameObject.GetComponentsInChildren<Collider>();
					foreach (Collider collider in componentsInChildren)
					{
						collider.enabled = enableHeroServerColliders;
					}
				}
			}
		}
		mAnswerStr = "Current status:" + enableHeroServerColliders;
	}

	private void ToogleHeroGameObject()
	{
		enableHeroServerGameObject = !enableHeroServerGameObject;
		if (HeroModule.singleton != null)
		{
			Dictionary<int, HeroBase> dictHero = HeroModule.singleton.GetDictHero();
			foreach (KeyValuePair<int, HeroBase> item in dictHero)
			{
				if (item.Value is HeroServer && item.Value.modelUnit != null && item.Value.modelUnit.gameObject != null)
				{
					// The active state is set through TrySetActive on the model object itself, not
					// on its renderers.
					item.Value.modelUnit.gameObject.TrySetActive(enableHeroServerGameObject);
				}
			}
		}
		mAnswerStr = "Current status:" + enableHeroServerGameObject;
	}

	private void ToogleSEffect()
	{
		enableSEffect = !enableSEffect;
		mAnswerStr = "Current status:" + enableSEffect;
	}

	private void ToogleSceneItemRoot()
	{
		enableSceneItemRoot = !enableSceneItemRoot;
		GameObject gameObject = GameObject.Find("SceneItemRoot");
		if ((bool)gameObject)
		{
			// When off the root is moved to a fixed offset position, and when back on it goes to
			// the origin, whatever position it had before.
			gameObject.transform.position = ((!enableSceneItemRoot) ? new Vector3(4399f, 4399f, 4399f) : Vector3.zero);
		}
		mAnswerStr = "Current status:" + enableSceneItemRoot;
	}

	/// <summary>
	/// Flips the camera's current enabled state rather than a stored flag, so it stays in step with
	/// changes made elsewhere.
	/// </summary>
	private void ToogleUiCamera()
	{
		Camera component = GameObject.Find("UICamera").GetComponent<Camera>();
		component.enabled = !component.enabled;
		mAnswerStr = "Current status:" + component.enabled;
	}

	private void ToogleSceneCamera()
	{
		Camera component = GameObject.Find("SceneCameraSlot/SceneCamera").GetComponent<Camera>();
		component.enabled = !component.enabled;
		mAnswerStr = "Current status:" + component.enabled;
	}

	private void ToogleScriptPlayerUpdate()
	{
		mScriptPlayerUpdateEnabled = !mScriptPlayerUpdateEnabled;
		mAnswerStr = "Current status:" + mScriptPlayerUpdateEnabled;
	}

	private void ToogleScriptCrossWallUpdate()
	{
		mScriptCrossWallUpdateEnabled = !mScriptCrossWallUpdateEnabled;
		mAnswerStr = "Current status:" + mScriptCrossWallUpdateEnabled;
	}

	private void ToogleScriptAct()
	{
		mScriptActEnabled = !mScriptActEnabled;
		mAnswerStr = "Current status:" + mScriptActEnabled;
	}

	private void ToogleCulling()
	{
		EnableCulling = !EnableCulling;
		mAnswerStr = "Current status:" + EnableCulling;
		if (CameraManager.singleton != null && CameraManager.singleton.camera != null)
		{
			CameraManager.singleton.camera.useOcclusionCulling = EnableCulling;
		}
	}

	private void ToogleAudioSource()
	{
		EnableAudioSource = !EnableAudioSource;
		mAnswerStr = "Current status:" + EnableAudioSource;
		// Uses the overload that searches afresh on each call, so only the AudioSources returned
		// by that search are set.
		SwitchBehaviours<AudioSource>(EnableAudioSource);
	}

	/// <summary>
	/// The flag flips even when no EdgeDetectionEffect exists, and then only an error message is
	/// shown.
	/// </summary>
	private void TooglePostEffect()
	{
		enableEdgeDetectionEffect = !enableEdgeDetectionEffect;
		if (mEdgeDetectionEffect == null)
		{
			mEdgeDetectionEffect = UnityEngine.Object.FindObjectOfType<EdgeDetectionEffect>();
		}
		if (mEdgeDetectionEffect != null)
		{
			mEdgeDetectionEffect.enabled = enableEdgeDetectionEffect;
			PrintAnswer("Successful. Current:" + mEdgeDetectionEffect.enabled);
		}
		else
		{
			PrintAnswer("Can't find EdgeDetectionEffect");
		}
	}

	private void ToogleDepthTexture()
	{
		depthTextureMode = ((depthTextureMode != DepthTextureMode.None) ? DepthTextureMode.None : DepthTextureMode.Depth);
		Camera[] array = UnityEngine.Object.FindObjectsOfType<Camera>();
		foreach (Camera camera in array)
		{
			camera.depthTextureMode = depthTextureMode;
		}
		PrintAnswer("Completed. Current:" + depthTextureMode);
	}

	private void ToogleLightProbe()
	{
		SearchInAnyScene(renderers);
		enableLightProbe = !enableLightProbe;
		foreach (Renderer renderer in renderers)
		{
			if (renderer != null)
			{
				renderer.useLightProbes = enableLightProbe;
			}
		}
		PrintAnswer("Completed. Current:" + enableLightProbe);
	}

	/// <summary>
	/// Scales the current screen size, e.g. 1920x1080 with 0.5 becomes 960x540; the results are
	/// truncated to integers, and the new mode is full screen.
	/// </summary>
	private void ScaleResolution()
	{
		float scale = Convert.ToSingle(mInputParams[1]);
		int width = Screen.width;
		int height = Screen.height;
		int newWidth = (int)((float)width * scale);
		int newHeight = (int)((float)height * scale);
		Screen.SetResolution(newWidth, newHeight, fullscreen: true);
	}

	private void SetResolution()
	{
		int width = Convert.ToInt32(mInputParams[1]);
		int height = Convert.ToInt32(mInputParams[2]);
		Screen.SetResolution(width, height, fullscreen: true);
	}

	private void PrintQualitySettings()
	{
	}

	/// <summary>
	/// Unity's masterTextureLimit drops that many mip levels from every texture: 0 is full
	/// resolution, 1 half, 2 a quarter.
	/// </summary>
	private void SetMasterTextureLv()
	{
		int masterTextureLimit = Convert.ToInt32(mInputParams[1]);
		QualitySettings.masterTextureLimit = masterTextureLimit;
		PrintAnswer("Completed. Current:" + QualitySettings.masterTextureLimit);
	}

	/// <summary>
	/// Unity accepts 0, 2, 4 or 8 samples; the value read back after setting is printed.
	/// </summary>
	private void SetAALv()
	{
		int antiAliasing = Convert.ToInt32(mInputParams[1]);
		QualitySettings.antiAliasing = antiAliasing;
		PrintAnswer("Completed. Current:" + QualitySettings.antiAliasing);
	}

	private void ChangeShader()
	{
		mIsUseSimpleShaders = !mIsUseSimpleShaders;
		QualityManager.UseSimpleShaders(mIsUseSimpleShaders);
	}

	/// <summary>
	/// The cached canvas set is refreshed first; the whole GameObject holding each canvas is
	/// destroyed, not just the Canvas.
	/// </summary>
	private void DestroyUI()
	{
		SearchInAnyScene(canvases);
		foreach (Canvas canvas in canvases)
		{
			if ((bool)canvas)
			{
				UnityEngine.Object.Destroy(canvas.gameObject);
			}
		}
	}

	private void DestroyAllRenderers<T>() where T : Component
	{
		T[] array = UnityEngine.Object.FindObjectsOfType<T>();
		foreach (T val in array)
		{
			UnityEngine.Object.Destroy(val.gameObject);
		}
	}

	/// <summary>
	/// Any object holding a GMPanel, a Camera or a DebugMgr component is skipped, so the panel and
	/// the cameras stay in place.
	/// </summary>
	private void DestroyAllGameObjects()
	{
		Transform[] array = UnityEngine.Object.FindObjectsOfType<Transform>();
		foreach (Transform transform in array)
		{
			GameObject gameObject = transform.gameObject;
			if (!(gameObject.GetComponent<GMPanel>() != null) && !(gameObject.GetComponent<Camera>() != null) && !(gameObject.GetComponent<DebugMgr>() != null))
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
	}

	/// <summary>
	/// Appends each parameterless static SystemInfo getter whose name contains "graphics", e.g.
	/// get_graphicsDeviceName as "graphicsDeviceName: ...", to mAnswerStr, which ExcuteCommand has
	/// just cleared, so the list both shows in the panel and goes to Logger.Error.
	/// </summary>
	private void PrintGraphicsInfos()
	{
		MethodInfo[] methods = typeof(SystemInfo).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		foreach (MethodInfo methodInfo in methods)
		{
			if (methodInfo.GetParameters().Length <= 0 && methodInfo.Name.IndexOf("get_") != -1)
			{
				string propertyName = methodInfo.Name.Replace("get_", "");
				if (propertyName.IndexOf("graphics") != -1)
				{
					mAnswerStr += propertyName + ": " + methodInfo.Invoke(null, null) + "\n";
				}
			}
		}
		Logger.Error(mAnswerStr, null);
	}

	/// <summary>
	/// Reflects over the static parameterless getters of T, strips the "get_" prefix and invokes
	/// each, building lines such as "SystemInfo.deviceModel: ..." that go to Logger.Error in one
	/// message.
	/// </summary>
	private void PrintSysInfos<T>()
	{
		string name = typeof(T).Name;
		MethodInfo[] methods = typeof(T).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		string info = "";
		foreach (MethodInfo methodInfo in methods)
		{
			if (methodInfo.GetParameters().Length <= 0 && methodInfo.Name.IndexOf("get_") != -1)
			{
				string propertyName = methodInfo.Name.Replace("get_", "");
				info += name + "." + propertyName + ": " + methodInfo.Invoke(null, null) + "\n";
			}
		}
		Logger.Error(info, null);
		mAnswerStr = "Already printed to log";
	}

	/// <summary>
	/// Turning off saves the current array in mLightmapDatas; turning on assigns whatever was saved
	/// last.
	/// </summary>
	private void ToggleLightmaps()
	{
		if (ArrayUtil.IsNullOrEmpty(LightmapSettings.lightmaps))
		{
			LightmapSettings.lightmaps = mLightmapDatas;
			mAnswerStr = "Lightmap activated";
		}
		else
		{
			mLightmapDatas = LightmapSettings.lightmaps;
			LightmapSettings.lightmaps = null;
			mAnswerStr = "Lightmap Off";
		}
	}

	private void HasLightmapDatas()
	{
		if (ArrayUtil.IsNullOrEmpty(LightmapSettings.lightmaps))
		{
			mAnswerStr = "No LightmapDatas";
		}
		else
		{
			mAnswerStr = "Have LightmapDatas";
		}
	}

	/// <summary>
	/// Every message gets a time prefix, so after PrintAnswer mAnswerStr is never empty and
	/// ExcuteCommand does not replace it with "Completed".
	/// </summary>
	private void PrintAnswer(string str)
	{
		mAnswerStr = "[" + DateTime.Now.ToLongTimeString() + "] ";
		if (!string.IsNullOrEmpty(str))
		{
			mAnswerStr += str;
		}
	}

	/// <summary>
	/// A non-negative index selects that item first; -1 reruns the current selection. Parameters
	/// are parsed before the node runs, because the handlers read mInputParams.
	/// </summary>
	private void ExcuteCommand(int index = -1)
	{
		if (index != -1)
		{
			mCurItemIndex = index;
		}
		if (mCurItemIndex != -1)
		{
			mInputParams = mAnswerInputStr.Split(' ');
			mAnswerStr = "";
			mCurNode.Execute(mCurItemIndex, mAnswerInputStr);
			if (string.IsNullOrEmpty(mAnswerStr))
			{
				PrintAnswer("Completed");
			}
		}
		else
		{
			PrintAnswer("Failed: mCurItemIndex == -1");
		}
	}

	private bool CheckParamCount(int minCount)
	{
		if (mInputParams.Length < minCount)
		{
			mAnswerStr = "Command error. Parameter error.";
			return false;
		}
		return true;
	}

	/// <summary>
	/// Adds every object the search returns and then drops entries that now compare equal to null,
	/// which is how destroyed Unity objects compare. Removals are gathered in a list first because
	/// a HashSet cannot change while it is enumerated.
	/// </summary>
	private void SearchInAnyScene<T>(HashSet<T> set) where T : UnityEngine.Object
	{
		T[] array = UnityEngine.Object.FindObjectsOfType<T>();
		foreach (T val in array)
		{
			if ((bool)val && !set.Contains(val))
			{
				set.Add(val);
			}
		}
		List<T> list = new List<T>();
		foreach (T item in set)
		{
			if (item == null)
			{
				list.Add(item);
			}
		}
		foreach (T item2 in list)
		{
			set.Remove(item2);
		}
	}

	/// <summary>
	/// The output glues name and label together, e.g. "UnityEngine.Renderer" with 12 found becomes
	/// "RendererAmount:12".
	/// </summary>
	private void PrintObjectNum<T>() where T : UnityEngine.Object
	{
		PrintAnswer(typeof(T).ToString().Replace("UnityEngine.", "") + "Amount:" + UnityEngine.Object.FindObjectsOfType<T>().Length);
	}

	/// <summary>
	/// Unlike the set overload, this searches afresh each call and reports nothing.
	/// </summary>
	private void SwitchBehaviours<T>(bool isEnableAudioSource) where T : Behaviour
	{
		T[] array = UnityEngine.Object.FindObjectsOfType<T>();
		for (int i = 0; i < array.Length; i++)
		{
			array[i].enabled = isEnableAudioSource;
		}
	}

	/// <summary>
	/// Screen dpi is divided by 160, e.g. 320 dpi gives 2x; 170 dpi gives 1.0625, which is under
	/// 1.1, so the matrix is left as it is.
	/// </summary>
	private void ResizeGUI()
	{
		float scale = Screen.dpi / 160f;
		if (scale >= 1.1f)
		{
			GUI.matrix = Matrix4x4.Scale(new Vector3(scale, scale, scale));
		}
	}
}
