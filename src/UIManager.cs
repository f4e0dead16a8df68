/*
 * Keeps one cache of UI panels, keyed by class name, and shows them on stacked layers of a single
 * canvas drawn by its own camera. Init must run first: it builds the input event system, the
 * orthographic UI camera, the scaled root canvas and the layer containers that every Show and Pop
 * call parents panels into. Panels are created on first request, stored both in a name dictionary
 * and in a list that Update walks each frame, and reused afterwards. Per-slot "current" fields let
 * a new content, tip, mask, marquee or loading panel hide the one it replaces. GotoPanel maps
 * string keys onto these calls, and DestroyAllPanel empties the cache except for panels flagged to
 * survive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class UIManager
{
	/// <summary>
	/// Default countdown in seconds that HideMask restores into gapTime; ShowMask's default
	/// clearTime is also 8.
	/// </summary>
	private const float MASK_CLEAR_TIME = 8f;

	/// <summary>
	/// Panel instances keyed by the bare class name; every create path checks this first, so a name
	/// maps to one reused instance until a destroy call removes it.
	/// </summary>
	private static Dictionary<string, BasePanel> m_dicPanel = new Dictionary<string, BasePanel>();
	/// <summary>
	/// Memo from Type to Type.Name used by getTypeStr; DestroyAllPanel clears it together with the
	/// panel cache.
	/// </summary>
	private static Dictionary<Type, string> m_cachedPanelName = new Dictionary<Type, string>();
	/// <summary>
	/// The same panels as m_dicPanel in insertion order; Update walks this list every frame, and
	/// DestroyAllPanel rebuilds it alongside the dictionary.
	/// </summary>
	private static List<BasePanel> m_allPanelList = new List<BasePanel>();
	/// <summary>
	/// Seconds between the day-change checks in Update.
	/// </summary>
	private static float checkDayPassTime = 5;
	/// <summary>
	/// Counts down in Update while above zero; reaching zero forces the mask off, whatever
	/// mask_count holds at that moment.
	/// </summary>
	private static float gapTime;//超时消除间隔时间
	public static Camera m_uiCamera;
	/// <summary>
	/// Reference size for the CanvasScaler, set to 960x640 in Init, and also the windowed size used
	/// when leaving full screen.
	/// </summary>
	public static Vector2 m_resolution;
	public static RectTransform m_rootCanvas;
	public static RectTransform m_rootLayer;
	/// <summary>
	/// Layer containers that Init creates once through createLayer; GetLayer hands them out by
	/// LayerType, and they stay null until Init has run.
	/// </summary>
	static RectTransform m_contentLayer;
	static RectTransform m_tvLayer;
	static RectTransform m_popLayer;
	static RectTransform m_chatLayer;
	static RectTransform m_labaLayer;
	public static RectTransform m_guideLayer;
	static RectTransform m_tipLayer;
	public static RectTransform m_loadingLayer;
	public static RectTransform m_antiAddictionLayer;

	/// <summary>
	/// Panel currently held in each slot; the matching Show method hides the previous holder before
	/// storing the new one, so each slot shows one panel at a time through these methods.
	/// </summary>
	static BasePanel m_curContentPanel;
	static BasePanel m_curTvPanel;
	static BasePanel m_curLabaPanel;
	static BasePanel m_curTipPanel;
	static BasePanel m_curMaskPanel;
	static BasePanel m_curMiniTipPanel;
	static PanelLoading m_curLoadingPanel;
	static PanelLoadingWithProBar m_curLoadingWithPro;
	/// <summary>
	/// Day of month recorded in Init and refreshed by Update whenever it changes.
	/// </summary>
	static private int m_daySave = 0;
	/// <summary>
	/// Seconds accumulated since the last day check; reset to zero after each check.
	/// </summary>
	static private float check_time = 0f;
	/// <summary>
	/// Set to true by Init when the device reports touch support; nothing here resets it.
	/// </summary>
	public static bool isTouch = false;

	/// <summary>
	/// 原始高度
	/// </summary>
	public static float oriheight = 0f;
	/// <summary>
	/// 原始宽度
	/// </summary>
	public static float oriwidth = 0f;

    #region  Drop List
    /// <summary>
    /// Drop list in use; it points at one of the three cached instances below, chosen by the
    /// pattern.
    /// </summary>
    static RectTransform mDropList;
    /// <summary>
    /// One instance per pattern, loaded from its prefab on first use and reused afterwards.
    /// </summary>
    static RectTransform oriDropList;
    static RectTransform oriDropListEx;
    static RectTransform oriDropListPop;
    /// <summary>
    /// DataGrid attached to mDropList; it fills the list from the item array and reports clicks.
    /// </summary>
    static DataGrid dropListGrid;
    static UnityEngine.UI.GridLayoutGroup oriDropListGrid;
    static System.Action<ItemDropInfo> onDropListSelected;
    /// <summary>
    /// Array reference last shown; passing the same array again toggles the list closed.
    /// </summary>
    static ItemDropInfo[] curShowDropListDatas;
    /// <summary>
    /// Nesting counter for the mask: each ShowMask adds one, each HideMask subtracts one down to
    /// zero, and the mask closes only when it reaches zero.
    /// </summary>
    static int mask_count = 0;
    #endregion

	/// <summary>
	/// Must run once before any panel call. It builds the event system, camera and canvas (all kept
	/// across scene loads), then the layers, then starts day tracking and UISystem.
	/// </summary>
	public static void Init()
	{
		// Design resolution; the CanvasScaler scales from this size to the real screen.
		int width = 960;
		int height = 640;
		m_resolution = new Vector2(width, height);

        // Adding an input module makes Unity add the EventSystem component it requires, which
        // GetComponent then finds on the same object.
        var eventSystem=new GameObject("EventSystem");
        eventSystem.AddComponent<StandaloneInputModule>();
        eventSystem.AddComponent<TouchInputModule>();
        var system=eventSystem.GetComponent<EventSystem>();
        // Keyboard and gamepad navigation events are off, so arrow keys or submit do not move the
        // selection between widgets.
        system.sendNavigationEvents=false;
        UnityEngine.Object.DontDestroyOnLoad(eventSystem);

        /// 挂到ui camera
		m_uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        /// 只显示ui层的物体，不显示其它场景里的物体
		m_uiCamera.cullingMask = 1 << LayerMask.NameToLayer(UIMaskLayer.UI);
		m_uiCamera.orthographic = true;

		// The orthographic size depends on the screen's aspect ratio; see initUICameraSize.
		initUICameraSize(m_uiCamera);
		// A negative near plane keeps objects slightly in front of the camera inside the view
		// volume; the canvas sits at plane distance 0.
		m_uiCamera.nearClipPlane = -100f;
		m_uiCamera.farClipPlane = 100f;
        /// UI的渲染级别高
		m_uiCamera.depth = 10f;
		m_uiCamera.useOcclusionCulling = false;
		m_uiCamera.backgroundColor = Color.black;
        m_uiCamera.clearFlags = CameraClearFlags.SolidColor;
        UnityEngine.Object.DontDestroyOnLoad(m_uiCamera.gameObject);

        /// 挂到ui canvas
        GameObject canvasGo = new GameObject("UGUIRootCanvas");
        // The canvas object goes on the layer named UI, while the camera's culling mask uses
        // UIMaskLayer.UI; both must name the same layer for the canvas to be drawn.
        canvasGo.layer = LayerMask.NameToLayer("UI");
        Canvas canvas = canvasGo.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        /// 设置cavans的摄像机是ui camera
        canvas.worldCamera = m_uiCamera;
		canvas.pixelPerfect = false;
        // Distance 0 places the canvas at the camera's own position; the clip range of -100 to 100
        // still contains it.
        canvas.planeDistance = 0;

        CanvasScaler scaler = canvasGo.AddComponent<CanvasScaler>();
        scaler.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
        scaler.referenceResolution = m_resolution;
        // With the default match value of 0 the scale follows width: a 1920x1080 screen gives 1920
        // / 960 = 2.
        scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;

        canvasGo.AddComponent<GraphicRaycaster>();
        UnityEngine.Object.DontDestroyOnLoad(canvasGo);
        // The root must be set before createLayer runs, because each layer is attached under it.
        m_rootCanvas = canvasGo.GetRectTransform();

        // Layers are created in this fixed order.
        m_rootLayer = createLayer("rootLayer");
        m_contentLayer = createLayer("contentLayer");
        m_popLayer = createLayer("popLayer");
        m_tvLayer = createLayer("tvLayer");
        m_chatLayer = createLayer("chatLayer");
        m_labaLayer = createLayer("labaLayer");
        m_tipLayer = createLayer("tipLayer");
        m_guideLayer = createLayer("guideLayer");
        m_antiAddictionLayer = createLayer("antiaddiction");
        m_loadingLayer = createLayer("loadingLayer");
        // Seed value for the day-change check in Update.
        m_daySave = TimeUtil.GetNowTime().Day;
        check_time = 0;
        UISystem.Init();

        if (Input.touchSupported)
        {
            isTouch = true;
        }
		// Canvas size read once at the end of Init; nothing in this class updates these values
		// later.
		oriheight = canvasGo.GetRectTransform().sizeDelta.y;
		oriwidth = canvasGo.GetRectTransform().sizeDelta.x;
    }

	/// <summary>
	/// A regulation described by l10n.
	/// 打开优惠券规则描述
	/// </summary>
	/// <param name="ruleTarget"></param>
	public static void PopRulePanel(string ruleTarget)
	{
		// Opens PanelRuleBase on the POP layer with a mask, passing the rule key as its only
		// parameter.
		UIManager.PopPanel<PanelRuleBase>(new object[] { ruleTarget }, true);
	}

	/// <summary>
	/// 是否全屏
	/// </summary>
	public static bool fullScreen
	{
		get
		{
			return Screen.fullScreen;
		}
		set
		{
			// Turning full screen on uses the monitor's current resolution; turning it off returns
			// to the 960x640 design size in a window.
			if (value == true)
			{
				var res = Screen.currentResolution;
				Screen.SetResolution(res.width, Screen.currentResolution.height, true);
			}
			else
			{
				Screen.SetResolution((int)m_resolution.x, (int)m_resolution.y, false);
			}
		}
	}

	/// <summary>
	/// 根据类型获取层（RectTransform）
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static RectTransform GetLayer(LayerType value)
	{
		// Stays null for a LayerType with no case below, or before Init has created the layers.
		RectTransform layer = null;
		switch (value)
		{
			case LayerType.Root:
				layer = m_rootLayer; break;
			case LayerType.Content:
				layer = m_contentLayer; break;
			case LayerType.TV:
				layer = m_tvLayer; break;
			case LayerType.Chat:
				layer = m_chatLayer; break;
			case LayerType.Laba:
				layer = m_labaLayer; break;
			case LayerType.Tip:
				layer = m_tipLayer; break;
			case LayerType.POP:
				layer = m_popLayer; break;
			case LayerType.Loading:
				layer = m_loadingLayer; break;
			case LayerType.AnitAddiction:
				layer = m_antiAddictionLayer; break;
			case LayerType.Guide:
				layer = m_guideLayer; break;
		}
		return layer;
	}

	/// <summary>
	/// uiCamera大小初始化
	/// iphone4s(3:2)
	/// iphone4(16:9)
	/// </summary>
	/// <param name="m_camera"></param>
	public static void initUICameraSize(Camera m_camera)
	{
		// Worked numbers: 960x640 gives aspect 1.5, so the size is 10; a 4:3 screen (aspect 1.333)
		// gives 15 / 1.333 = 11.25, a taller view. At 1.5 both branches give 10 (15 / 1.5), so
		// there is no jump.
		float aspect = Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height);
		if (aspect < 1.5f)
		{
			m_camera.orthographicSize = 15f / aspect;
		}
		else
		{
			m_camera.orthographicSize = 10f;
		}
	}

	/// <summary>
	/// 创建层
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	static RectTransform createLayer(string name)
	{
		// A CanvasRenderer plus a RectTransform make a UI node; anchors from 0 to 1 with a zero
		// sizeDelta stretch it over the whole canvas.
		GameObject go = new GameObject(name);
		go.AddComponent<CanvasRenderer>();
		RectTransform rect = go.AddComponent<RectTransform>();
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.sizeDelta = Vector2.zero;
		// SetUILocation places the node under the root canvas, so m_rootCanvas must already be
		// assigned.
		rect.SetUILocation(m_rootCanvas);
		return rect;
	}

    /// <summary>
    /// 发送键值对类型的协议到服务器
    /// 处理客户端切换到各种页面
    /// <param name="panelKey">页面key</param>
    /// </summary>
	public static bool GotoPanel(string panelKeyName, string gameRule = null)
	{
		// The key format is name or name#argument; for example "url#target" splits into "url" and
		// "target". The ShowPanel, event and url cases read index 1, so they need the '#' part.
		string[] panelKey = panelKeyName.Split('#');

		/// 允许UIManager之外的系统处理或拦截切界面事件
		if (HookManager.Dispatch(HookType.UI_Goto_Before, 0, panelKey, gameRule))
			return true;

        // "ShowPanel#ClassName" opens any content panel by its class name through reflection.
        if (panelKey[0] == "ShowPanel")
        {
            UIManager.ShowPanel(panelKey[1]);
        }
        else
        {
            // Fixed keys map to fixed panels: overlays go through PopPanel, full-screen content
            // goes through ShowPanel.
            switch (panelKey[0])
            {
                case "main":
                    UIManager.ShowPanel<PanelMain2>();
                    break;

                case "share":
                    UIManager.PopPanel<PanelShareFrame>();
                    break;

                case "hero":
                    UIManager.ShowPanel<PanelShop>();
                    break;

                case "pvp":
                    UIManager.PopPanel<PanelPvPMode>();
                    break;

                case "pve":
                    UIManager.PopPanel<PanelDifficulty>();
                    break;

                case "chat":
                    UIManager.PopChatPanel<PanelChatSmall>();
                    break;

                case "ranklist":
                    UIManager.ShowPanel<PanelRankList>();
                    break;

                case "recharge":
                    // Recharge is popped on the POP layer with a mask, no parent, no re-show and
                    // no tween; the last argument is tween = false.
                    UIManager.PopPanel<PanelRecharge>(null, true, null, false, LayerType.POP, false);
                    break;

                case "activity":
                    UIManager.ShowPanel<PanelLoginReward>();
                    break;

                case "mission":
                    UIManager.ShowPanel<PanelDailyMission>();
                    break;

                case "shareshop":
                    // Same panel as the activity key, but the key itself is passed as its
                    // parameter.
                    UIManager.ShowPanel<PanelLoginReward>(new object[] { "shareshop" });
                    break;

                case "mall":
                    UIManager.ShowPanel<PanelMall>();
                    break;

                case "mallitem":
                    UIManager.ShowPanel<PanelMall>(new object[] { "tabOff" });
                    break;

                case "match":
                    // Starts matchmaking directly, without opening a panel here.
                    Game.PlayerProxy.StartQuickMatch();
                    break;

                case "friend":
                    UIManager.ShowPanel<PanelFriend>();
                    break;

                case "runeShop":
                    UIManager.ShowPanel<PanelRune>(new object[] { "runeShop" });
                    break;

                case "event":
                    UIManager.PopPanel<PanelEvent>(new object[] { panelKey[1] });
                    break;

                case "new_hand":
                    UIManager.PopPanel<PanelNewHandSignIn>();
                    break;

                case "fbShare":
                    // Sharing depends on the platform: iOS passes a fixed remote image address,
                    // Android passes a streaming-assets image, and other platforms do nothing.
                    if (Driver.m_platform == EnumPlatform.ios)
                    {
                        SdkManager.ShareToVkOrFBNet("http://cdn.example/static/content/share/share.jpg", "", "", "");
                    }
                    else if (Driver.m_platform == EnumPlatform.android)
                    {
                        var url = ResourceManager.GetStreamingImage("share.png");
                        SdkManager.appNSLog("shareURL:" + url);
                        SdkManager.ShareToVkOrFB(url, "", "", "");
                    }
                    break;

                case "fbInvite":
                    SdkManager.GetFriendList();
                    break;


                // Web builds ask the page to open the address with target _blank; other builds
                // hand it to Application.OpenURL.
                case "url":
                    if (Driver.m_platform == EnumPlatform.web)
                        PlatformAPI.Call("openURL", panelKey[1], "_blank");
                    else
                        Application.OpenURL(panelKey[1]);
                    break;

                // For an unknown key the result is whatever the After hook reports, so false means
                // no handler took the key.
                default:
                    {
                        /// 允许UIManager之外的系统处理或拦截切界面事件
                        if (HookManager.Dispatch(HookType.UI_Goto_After, 0, panelKey, gameRule))
                            return true;
                        else
                            return false;
                    }
            }
        }

        /// 允许UIManager之外的系统处理或拦截切界面事件
        if (HookManager.Dispatch(HookType.UI_Goto_After, 0, panelKey, gameRule))
            return true;

        // Known keys return true whether or not the After hook handled them.
        return true;
    }

	/// <summary>
	/// AddMissingComponent reuses an existing CanvasGroup. blocksRaycasts = false makes the object
	/// and its children ignore clicks while staying visible.
	/// </summary>
	public static void SetClickEvent(GameObject go, bool enableClick)
	{
		CanvasGroup newCanvasGroup = go.AddMissingComponent<CanvasGroup>();
		newCanvasGroup.blocksRaycasts = enableClick;
	}

	/// <summary>
	/// 通过类型获取类型字符串,有些需求获取不到类的名字
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	private static string getTypeStr<T>()
	{
		// Keys are the bare Type.Name with no namespace; ShowPanel and PopPanel later pass this
		// same string to Type.GetType.
		Type type = typeof(T);
		if (!m_cachedPanelName.ContainsKey(type))
		{
			m_cachedPanelName.Add(type, type.Name);
		}
		return m_cachedPanelName[type];
	}

	/// <summary>
	/// Same lookup as the generic form, for a Type known only at run time.
	/// </summary>
	private static string getTypeStr(Type type)
	{
		if (!m_cachedPanelName.ContainsKey(type))
		{
			m_cachedPanelName.Add(type, type.Name);
		}
		return m_cachedPanelName[type];
	}

	/// <summary>
	/// Acts only on a panel that has already been created; otherwise nothing happens.
	/// </summary>
	public static void HidePanel<T>() where T : BasePanel, new()
	{
		var panel = GetPanel<T>();
		if (panel != null)
		{
			panel.HidePanel();
		}
	}

	public static void HidePanel(string panelName)
	{
		var panel = GetPanel(panelName);
		if (panel != null)
		{
			panel.HidePanel();
		}
	}

	/// <summary>
	/// Goes through the name-based overload, which uses the class name as the key and resolves it
	/// back to a Type.
	/// </summary>
	public static T ShowPanel<T>(object[] @params = null, bool tweenAlpha = true) where T : BasePanel, new()
	{
		var type = getTypeStr<T>();
		return ShowPanel(type, @params, tweenAlpha) as T;
	}

	public static BasePanel ShowPanel(string panelName, object[] @params = null, bool tweenAlpha = true)
	{
		// With a bare name, Type.GetType searches the calling assembly and mscorlib, so panel
		// classes opened by name must be found there.
		Type type = System.Type.GetType(panelName);

		if (!m_dicPanel.ContainsKey(panelName))
		{
			System.Reflection.Assembly asm = type.Assembly;
			// CreateInstance needs a public parameterless constructor for the panel class.
			BasePanel panel = asm.CreateInstance(panelName) as BasePanel;
			m_dicPanel.Add(panelName, panel);
			m_allPanelList.Add(m_dicPanel[panelName]);
		}

		// The previous content panel is hidden and content sounds stop before the switch, even
		// when the same panel is shown again.
		if (m_curContentPanel != null)
		{
			AudioManager.CloseContentUISound();
			m_curContentPanel.HidePanel();
		}

		m_curContentPanel = m_dicPanel[panelName];

		var baseCreateView = m_dicPanel[panelName];
		baseCreateView.SetParams(@params);
		// Shown on the content layer with no mask (second argument, in the same order as
		// PopPanel's call) and a 0.75 mask alpha; tweenAlpha is passed last.
		baseCreateView.ShowPanel(m_contentLayer, false, null, 0.75f, false, tweenAlpha);
		return baseCreateView;
	}

	/// <summary>
	/// Re-shows an existing instance. Unlike the name form, it returns early if the panel is
	/// already open, so the current content panel stays as it is.
	/// </summary>
	public static void ShowPanel(BasePanel panel, object[] @params = null)
	{
		if (panel.IsOpen())
			return;

		if (m_curContentPanel != null)
		{
			AudioManager.CloseContentUISound();
			m_curContentPanel.HidePanel();
		}

		m_curContentPanel = panel;
		m_curContentPanel.SetParams(@params);
		m_curContentPanel.ShowPanel(m_contentLayer, false, null, 0.75f);
	}

	/// <summary>
	/// 显示菜单界面
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	public static void PopRootPanel<T>() where T : BasePanel, new()
	{
		// Root-layer panels take no parameters.
		var type = getTypeStr<T>();

		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, (BasePanel)Activator.CreateInstance(typeof(T)));
			m_allPanelList.Add(m_dicPanel[type]);
		}

		// If the panel is already open it is left untouched and not shown again.
		if (m_dicPanel[type].IsOpen())
		{
			return;
		}

		m_dicPanel[type].ShowPanel(m_rootLayer);
	}

	/// <summary>
	/// 显示菜单界面
	/// </summary>
	/// <param name="panelName"></param>
	/// <returns></returns>
	public static BasePanel PopPanel(string panelName, object[] @params = null, bool addMask = true, BasePanel parentPanel = null, bool reShow = false, LayerType layer = LayerType.POP, bool tween = true, float maskAlpha = 0.5f)
	{
		// Pop panels can stack: unlike ShowPanel, nothing hides the previous pop, and the caller
		// can choose any LayerType.
		Type type = System.Type.GetType(panelName);
		if (!m_dicPanel.ContainsKey(panelName))
		{
			m_dicPanel.Add(panelName, type.Assembly.CreateInstance(panelName) as BasePanel);

			m_allPanelList.Add(m_dicPanel[panelName]);
		}

		var panel = m_dicPanel[panelName];
		// Parameters are applied before the open check, so an open panel gets the new ones even
		// without reShow; reShow also calls OnShow to refresh it.
		panel.SetParams(@params);
		if (panel.IsOpen())
		{
			if (reShow) panel.OnShow();
			return panel;
		}

		//战斗场景，则显示pop面板时，无遮罩，,战斗中的说明面板除外
		if ((IsBattle())
            && !(panel is PanelSkillInfo)
            && !(panel is PanelGuide)
            && !(panel is PanelMissionComplete))
		{
			// In battle, pops get no mask, except these three explanatory panels, which keep the
			// caller's addMask.
			addMask = false;
		}

		panel.ShowPanel(GetLayer(layer), addMask, null, maskAlpha, tween);
		// Both links are set: the parent records the child and the child records its parent.
		if (parentPanel != null)
		{
			parentPanel.AddChildPanel(panel);
			panel.SetParent(parentPanel);
		}

		return panel;
	}

	public static T PopPanel<T>(object[] @params = null, bool addMask = true, BasePanel parentPanel = null,
		bool reShow = false, LayerType layer = LayerType.POP, bool tween = true, float maskAlpha = 0.5f) where T : BasePanel, new()
	{
		var type = getTypeStr<T>();
		return PopPanel(type, @params, addMask, parentPanel, reShow, layer, tween,maskAlpha) as T;
	}

	/// <summary>
	/// 初始化界面本身，但不显示
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	public static T CreatePanel<T>() where T : BasePanel, new()
	{
		// Creates and caches the panel without showing it; if an instance is already cached, that
		// instance is returned.
		var type = getTypeStr<T>();

		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, (BasePanel)Activator.CreateInstance(typeof(T)));
			m_allPanelList.Add(m_dicPanel[type]);
		}

		var panel = m_dicPanel[type];

		return panel as T;
	}

    /// <summary>
    /// Walks the direct children of the POP layer and takes each GameObject name as a panel key.
    /// Children that are listed in exceptArray, or whose name is not a cached open panel, are left
    /// alone.
    /// </summary>
    public static void HidePopPanelExcept(List<string> exceptArray)
    {
        var rect = GetLayer(LayerType.POP);
        int count = rect.childCount;
        for (int i = 0; i < count; ++i)
        {
            var trans = rect.GetChild(i);
            string panelName = trans.gameObject.name;
            if (exceptArray.IndexOf(panelName) == -1 && IsOpen(panelName))
            {
                GetPanel(panelName).HidePanel();
            }
        }
    }

	/// <summary>
	/// 聊天的弹出
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="parent"></param>
	/// <returns></returns>
	public static T PopChatPanel<T>(object[] @params = null, bool addMask = false, BasePanel parentPanel = null) where T : BasePanel, new()
	{
		// Chat pops go to the chat layer, have no mask by default, and are shown on every call
		// without an open check.
		var type = getTypeStr<T>();
		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, (BasePanel)Activator.CreateInstance(typeof(T)));
			m_allPanelList.Add(m_dicPanel[type]);
		}

		var basePanel = m_dicPanel[type];
		basePanel.SetParams(@params);
		basePanel.ShowPanel(m_chatLayer, addMask, null);

		if (parentPanel != null)
		{
			parentPanel.AddChildPanel(basePanel);
			basePanel.SetParent(parentPanel);
		}

		return basePanel as T;
	}

	/// <summary>
	/// 显示不支持的功能弹窗
	/// </summary>
	public static void ShowNoThisFunc()
	{
		// The message differs between non-mobile and mobile builds.
		if (!Driver.isMobilePlatform)
		{
			PanelMiniTip.instance.ShowMessage("The platform version doesn't support the function");
		}
		else
		{
			PanelMiniTip.instance.ShowMessage("Autoupdate version doesn't support the function. Please download the latest installation package from the official website.");
		}
	}

	/// <summary>
	/// 浮动文字提示
	/// </summary>
	/// <param name="message"></param>
	public static PanelMiniTip ShowMiniTipPanel(MiniTipsData message = null, Vector2 pos = new Vector2())
	{
		// Uses one shared PanelMiniTip instance; a null message only hides the current tip,
		// otherwise the tip is shown again on the tip layer with the message and position.
		string type = typeof(PanelMiniTip).Name;
		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, new PanelMiniTip());
			m_allPanelList.Add(m_dicPanel[type]);
		}

		if (m_curMiniTipPanel != null)
		{
			m_curMiniTipPanel.HidePanel();
		}

		if (message == null)
		{
			if (m_curMiniTipPanel != null)
			{
				m_curMiniTipPanel.HidePanel();
			}
		}
		else
		{
			m_curMiniTipPanel = m_dicPanel[type];
			((PanelMiniTip)m_curMiniTipPanel).SetParams(new object[] { message, pos });
			m_curMiniTipPanel.ShowPanel(m_tipLayer);
		}

		// Returns the last mini tip shown, even when message is null, or null if none has been
		// shown yet.
		return m_curMiniTipPanel as PanelMiniTip;
	}

	/// <summary>
	/// 显示弹出的提示信息面板
	/// </summary>
	/// <param name="message"></param>
	/// <param name="onOk"></param>
	/// <param name="showCancel"></param>
	/// <param name="onCancel"></param>
	/// <param name="okLabel"></param>
	/// <param name="cancelLabel"></param>
	private static T ShowTipPanel<T>(
		string message,
		Action onOk = null,
		Action onCancel = null,
		bool showCloseBtn = true,
		bool showCancel = false,
		string okLabel = null,
		string cancelLabel = null,
		float countDownSec = 0,
		int countDownType = 0,
		string title = null,
		bool canScroll = false,
		float width = 0,
		float height = 0,
		bool leftAlign = false,
		bool topAlign = false
		) where T : PanelTip, new()
	{
		// Empty text shows nothing and returns null, leaving any current tip in place.
		if (string.IsNullOrEmpty(message))
		{
			return null;
		}
		var type = getTypeStr<T>();

		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, new T());
			m_allPanelList.Add(m_dicPanel[type]);
		}

		// One tip at a time across all PanelTip types: the previous tip is hidden even if it is of
		// a different class.
		if (m_curTipPanel != null)
		{
			m_curTipPanel.HidePanel();
		}

		// All options travel in one TipPanelParams object, passed as the single parameter.
		var tipMsg = new TipPanelParams();
		tipMsg.title = title;
		tipMsg.message = message;
		tipMsg.leftAlign = leftAlign;
		tipMsg.topAlign = topAlign;
		tipMsg.canScroll = canScroll;
		tipMsg.width = width;
		tipMsg.height = height;
		tipMsg.onOk = onOk;
		tipMsg.onCancel = onCancel;
		tipMsg.showCancel = showCancel;
		tipMsg.showCloseBtn = showCloseBtn;
		tipMsg.okLabel = okLabel;
		tipMsg.cancelLabel = cancelLabel;
		tipMsg.countDownSec = countDownSec;
		tipMsg.countDownType = countDownType;

		m_curTipPanel = m_dicPanel[type];
		m_curTipPanel.SetParams(new object[] { tipMsg });
		// Tips are shown on the tip layer with a mask at alpha 0.75.
		m_curTipPanel.ShowPanel(m_tipLayer, true, null, 0.75f);

		return m_curTipPanel as T;
	}

	public static PanelTip ShowTipPanel(
		string message,
		Action onOk,
		Action onCancel = null,
		bool showCloseBtn = true,
		bool showCancel = false,
		string okLabel = null,
		string cancelLabel = null,
		float countDownSec = 0,
		int countDownType = 0,
		string title = null
		)
	{
		return ShowTipPanel<PanelTip>(message, onOk, onCancel, showCloseBtn, showCancel, okLabel, cancelLabel, countDownSec, countDownType, title);
	}

	public static PanelTip ShowTipPanel(string message, string title = null)
	{
		// A plain notice: no callbacks, no close or cancel button, no countdown.
		return ShowTipPanel<PanelTip>(message, null, null, false, false, null, null, 0f, 0, title);
	}

	public static PanelTipMulText ShowTipMulTextPanel(string message,string title=null,float width= 610,float height= 440)
	{
        // A scrollable, fixed-size text box (610x440 by default) with left and top alignment.
        return ShowTipPanel<PanelTipMulText>(message, null, null, false, false, null, null, 0f, 0, title, true,width,height,true,true);
	}

    public static PanelTipMulText ShowTipMulLineTextPanel(string message, string title = null,float width = 610, float height = 440)
    {
        // 服务器换行标示非常讨厌
        message = message.Replace("\\n", "<br/>");

        // The replace above turns the two characters backslash and n, as in "a\nb" received as
        // text, into "a<br/>b"; a real newline character is not changed.
        return ShowTipMulTextPanel(message, title,width,height);
    }

	/// <summary>
	/// Asks for a player's details, which open in the player info panel when they arrive.
	/// </summary>
	public static void ShowPlayerInfoTip(long playerId)
	{
		// Only the request is sent here; no panel is opened in this method.
		FriendModel.GetViewPlayerById(playerId);
	}

	/// <summary>
	/// A floating text for duration seconds (TipsManager).
	/// </summary>
	public static void ShowTipText(string message, Vector4 color, Vector2 pos, float duration = 3f)
	{
		TipsManager.Instance.ShowTips(message, color, pos, 3, duration);
	}

	/// <summary>
	/// Shows a server message: as a floating message during battle, so the fight is not
	/// blocked, and as a tip panel elsewhere.
	/// </summary>
	public static void PopChatOrMsg(string message)
	{
		// Null or empty messages are ignored.
		if (string.IsNullOrEmpty(message))
		{
			return;
		}
		if (IsBattle())
		{
			PanelMiniTip.instance.ShowMessage(message);
		}
		else
		{
			ShowTipPanel(message);
		}
	}

	public static void HideTipPanel()
	{
		if (m_curTipPanel != null)
		{
			m_curTipPanel.HidePanel();
		}
	}

	/// <summary>
	/// 显示遮罩层
	/// </summary>
	/// <param name="message"></param>
	public static void ShowMask(string message, float clearTime = 8f)
	{
		// Each call adds one to mask_count and restarts the auto-clear countdown at clearTime. The
		// mask stays up until the same number of HideMask calls follow or the countdown runs out.
		string type = typeof(PanelMask).Name;
		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, new PanelMask());
			m_allPanelList.Add(m_dicPanel[type]);
		}

		if (m_curMaskPanel != null)
		{
			// The shared instance is hidden first, so ShowPanel runs on a closed panel with the
			// new message.
			m_curMaskPanel.HidePanel();
		}

        mask_count++;
		gapTime = clearTime;
		m_curMaskPanel = m_dicPanel[type];
		m_curMaskPanel.SetParams(new object[] { message });
		m_curMaskPanel.ShowPanel(m_tipLayer, true);
	}
	/// <summary>
	/// 强制隐藏
	/// </summary>
	public static void HideMask()
	{
		// Resetting gapTime to the default keeps a countdown running, so a mask left up by
		// unmatched ShowMask calls is still cleared later by Update.
		gapTime = MASK_CLEAR_TIME;
        // Worked case: two ShowMask calls give a count of 2; the first HideMask leaves 1 and the
        // mask stays up, the second reaches 0 and hides it. Further calls stay at 0.
        mask_count = Mathf.Max(0, mask_count = mask_count - 1);
		if (mask_count == 0 && m_curMaskPanel != null)
		{
			m_curMaskPanel.HidePanel();
		}
	}


	/// <summary>
	/// 显示加载面板
	/// </summary>
	public static void ShowLoading(List<ResourceItem> resources, Action callBack = null)
	{
		// Sets DontDestroyOnLoad on the panel, so DestroyAllPanel keeps it. The resource list is
		// copied to an array and passed together with the callback as parameters.
		string type = typeof(PanelLoading).Name;
		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, new PanelLoading());
			m_allPanelList.Add(m_dicPanel[type]);
		}

		if (m_curLoadingPanel != null)
		{
			m_curLoadingPanel.HidePanel();
		}
		m_curLoadingPanel = m_dicPanel[type] as PanelLoading;
		m_curLoadingPanel.DontDestroyOnLoad = true;
		m_curLoadingPanel.SetParams(new object[] { resources.ToArray(), callBack });
		m_curLoadingPanel.ShowPanel(m_loadingLayer);
	}

	/// <summary>
	/// Same flow as ShowLoading, using the progress-bar panel, a mask at alpha 1, and delay_watch
	/// passed as a third parameter.
	/// </summary>
	public static void ShowLoadingWithProBar(List<ResourceItem> resoruces, Action callBack = null, float delay_watch = 0f)
	{
		string type = typeof(PanelLoadingWithProBar).Name;
		if (!(m_dicPanel.ContainsKey(type)))
		{
			m_dicPanel.Add(type, new PanelLoadingWithProBar());
			m_allPanelList.Add(m_dicPanel[type]);
		}
		if (m_curLoadingWithPro != null)
			m_curLoadingWithPro.HidePanel();

		m_curLoadingWithPro = m_dicPanel[type] as PanelLoadingWithProBar;
		m_curLoadingWithPro.DontDestroyOnLoad = true;
		m_curLoadingWithPro.SetParams(new object[] { resoruces.ToArray(), callBack, delay_watch });
		m_curLoadingWithPro.ShowPanel(m_loadingLayer, true, null, 1f);
	}

	/// <summary>
	///  跑马灯
	/// </summary>
	/// <param name="message"></param>
	public static void ShowTv(string message)
	{
		// During battle, marquee messages are dropped entirely, not queued.
		if (IsBattle()) return;
		// The message is queued on PanelTv first; if the panel is already open, only the queue
		// changes.
		PanelTv.AddMsg(message);

		string type = typeof(PanelTv).Name;
		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, new PanelTv());
			m_allPanelList.Add(m_dicPanel[type]);
		}

		if (m_dicPanel[type].IsOpen())
		{
			return;
		}

		if (m_curTvPanel != null)
		{
			m_curTvPanel.HidePanel();
		}

		m_curTvPanel = m_dicPanel[type];
		m_curTvPanel.ShowPanel(m_tvLayer);
	}


	/// <summary>
	/// 喇叭消息
	/// </summary>
	/// <param name="record"></param>
	public static void ShowLaba(ChatRecord record)
	{
		// Unlike ShowTv, broadcast messages are also queued and shown during battle.
		PanelLaba.AddMsg(record);

		string type = typeof(PanelLaba).Name;
		if (!m_dicPanel.ContainsKey(type))
		{
			m_dicPanel.Add(type, new PanelLaba());
			m_allPanelList.Add(m_dicPanel[type]);
		}

		if (m_dicPanel[type].IsOpen())
		{
			return;
		}

		if (m_curLabaPanel != null)
		{
			m_curLabaPanel.HidePanel();
		}

		m_curLabaPanel = m_dicPanel[type];
		m_curLabaPanel.ShowPanel(m_labaLayer);
	}

	static BasePanel m_LastPanel;
	static object[] m_LastParam;

	/// <summary>
	/// Remembers a panel and its parameters so that ShowLastPanel can restore them once.
	/// </summary>
	public static void SaveLastShowPanel(BasePanel panel, object[] param)
	{
		m_LastPanel = panel;
		m_LastParam = param;
	}

	/// <summary>
	/// 演出完成时显示
	/// 如果无界面返回false
	/// </summary>
	/// <returns></returns>
	public static bool ShowLastPanel()
	{
		// Uses up the saved entry, so a second call returns false until SaveLastShowPanel runs
		// again. It goes through the BasePanel overload, so a panel that is already open is not
		// shown again.
		if (m_LastPanel != null)
		{
			ShowPanel(m_LastPanel, m_LastParam);
			m_LastPanel = null; m_LastParam = null;
			return true;
		}
		else
		{
			return false;
		}
	}

	public static BasePanel GetLastPanel()
	{
		return m_LastPanel;
	}

    #region Drop List

    /// <summary>
    /// Upward variant: the offset is plus half the target's height (its top edge), or minus half
    /// for the Pop pattern; ShowDropList then lifts the list by its own height. A target 40 high
    /// gives an offset of 20.
    /// </summary>
    [Obsolete("Change to PopMenu")]
    public static void ShowDropListUp(ItemDropInfo[] list, System.Action<ItemDropInfo> callBack, Transform parent, GameObject targetGameObject, float itemWidth = 90f, float itemHeight = 50f, DropListPattern pattern = DropListPattern.Normal)
    {
        var targetRect = targetGameObject.GetComponent<RectTransform>();
        Vector2 offset = new Vector2(0, targetRect.sizeDelta.y * 0.5f);
        if (pattern == DropListPattern.Pop)
        {
            offset.y = -targetRect.sizeDelta.y * 0.5f;
        }
        ShowDropList(list, callBack, parent, targetRect.transform, offset, Direction.Up, itemWidth, itemHeight, pattern);
    }

    /// <summary>
    /// Downward variant: the offset is minus half the target's height (its bottom edge), or plus
    /// half for the Pop pattern, and the list hangs below that point.
    /// </summary>
    [Obsolete("Change to PopMenu")]
    public static void ShowDropList(ItemDropInfo[] list, System.Action<ItemDropInfo> callBack, Transform parent, GameObject targetGameObject, float itemWidth = 90f, float itemHeight = 50f, DropListPattern pattern = DropListPattern.Normal)
    {
        var targetRect = targetGameObject.GetComponent<RectTransform>();
        Vector2 offset = new Vector2(0, targetRect.sizeDelta.y * -0.5f);
        if (pattern == DropListPattern.Pop)
        {
            offset.y = targetRect.sizeDelta.y * 0.5f;
        }
        ShowDropList(list, callBack, parent, targetRect.transform, offset, Direction.Down, itemWidth, itemHeight, pattern);
    }

    /// <summary>
    /// whether the drop list is being displayed
    /// </summary>
    public static bool DropListVisible
    {
        get
        {
            if (mDropList != null && mDropList.gameObject.activeInHierarchy)
            {
                return true;
            }
            return false;
        }
    }

    [Obsolete("Change to PopMenu")]
    public static void ShowDropList(ItemDropInfo[] list, System.Action<ItemDropInfo> callBack, Transform parent, Transform posTarget, Vector2 offset, Direction dir = Direction.Down, float itemWidth = 90f, float itemHeight = 50f, DropListPattern pattern = DropListPattern.Normal)
    {
        
        // When logging is on, builds one line of all labels, such as "A;B;C;".
        if (Logger.IsShowLog)
        {
            string str = "";
            for (int i = 0; i < list.Length; i++)
            {
                str += list[i].label + ";";
            }
            Logger.Log(str);
        }
        //此界面已打开，关闭界面。
        if (list.Length == 0 || list == curShowDropListDatas) 
        {
            // The check above compares references: passing the same array instance again closes
            // the list, and so does an empty array. A new array with equal contents opens the list
            // again.
            HideDropList();
            curShowDropListDatas = null;
            return;
        }
        curShowDropListDatas = list;

        // Picks the cached instance for the pattern; an unrecognized pattern uses the normal one.
        switch (pattern)
        {
            case DropListPattern.Normal:
                mDropList = oriDropList;
                break;
            case DropListPattern.Ex:
                mDropList = oriDropListEx;
                break;
            case DropListPattern.Pop:
                mDropList = oriDropListPop;
                break;
            default:
                mDropList = oriDropList;
                break;
        }

        // The first use of a pattern loads its prefab and caches it for later calls.
        if (mDropList == null)
        {
            switch (pattern)
            {
                case DropListPattern.Normal:
                    oriDropList = ResourceManager.LoadUI("UI/Common/DropList/DropList").GetComponent<RectTransform>();
                    mDropList = oriDropList;
                    break;
                case DropListPattern.Ex:
                    oriDropListEx = ResourceManager.LoadUI("UI/Common/DropList/DropListEx").GetComponent<RectTransform>();
                    mDropList = oriDropListEx;
                    break;
                case DropListPattern.Pop:
                    oriDropListPop = ResourceManager.LoadUI("UI/Common/DropList/PopList").GetComponent<RectTransform>();
                    mDropList = oriDropListPop;
                    break;
                default:
                    oriDropList = ResourceManager.LoadUI("UI/Common/DropList/DropList").GetComponent<RectTransform>();
                    mDropList = oriDropList;
                    break;
            }
        }
        oriDropListGrid = mDropList.GetComponent<GridLayoutGroup>();

        // The DataGrid is added once and reused; no item is selected automatically, so the
        // callback fires only on a click.
        dropListGrid = mDropList.gameObject.AddMissingComponent<DataGrid>();
        dropListGrid.autoSelectFirst = false;

        // Each pattern uses its own item prefab, but every pattern uses the same
        // ItemDropListRender class.
        switch (pattern)
        {
            case UIManager.DropListPattern.Normal:
                dropListGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Common/DropList/ItemDropListRender"), typeof(ItemDropListRender));
                break;
            case DropListPattern.Ex:
                dropListGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Common/DropList/ItemDropListRenderEx"), typeof(ItemDropListRender));
                break;
            case DropListPattern.Pop:
                dropListGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Common/DropList/ItemPop"), typeof(ItemDropListRender));
                break;
            default:
                dropListGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Common/DropList/ItemDropListRender"), typeof(ItemDropListRender));
                break;
        }

        onDropListSelected = callBack;
        // Attached to the parent without keeping its world position, then moved to the target's
        // world position and shifted by the offset in anchored units.
        mDropList.SetParent(parent, false);
        mDropList.position = posTarget.position;
        mDropList.anchoredPosition += offset;
        mDropList.gameObject.TrySetActive(true);

        dropListGrid.Data = list;
        // onDroplistItemClick hides the list before calling the stored callback.
        dropListGrid.onItemSelected = onDroplistItemClick;
        dropListGrid.UpdateView();
        Logger.Log("show drop list....");

        // As the last sibling, the list draws above the other children of its parent.
        mDropList.SetAsLastSibling();

        if (pattern != DropListPattern.Normal)
        {
            // Only the width is set here; the height field is 0.
            mDropList.sizeDelta = new Vector2(itemWidth, 0);
        }
        else
        {
            mDropList.sizeDelta = new Vector2(itemWidth, 0);
        }

        oriDropListGrid.cellSize = new Vector2(itemWidth, itemHeight);

        if (pattern == DropListPattern.Ex)
        {
            // The Ex pattern pads 10 units on each side, so the width grows by 20: itemWidth 90
            // gives 110.
            mDropList.sizeDelta = new Vector2(itemWidth + 20, 0);
            oriDropListGrid.padding = new RectOffset(10, 10, 10, 10);
        }

        if (dir == Direction.Up)
        {
            // An upward list rises by its total height, n cells plus n - 1 gaps: 3 items 50 high
            // with spacing 5 move up 3 * 55 - 5 = 160.
            mDropList.anchoredPosition += new Vector2(0, (oriDropListGrid.cellSize.y + oriDropListGrid.spacing.y) * list.Length - (list.Length > 0 ? oriDropListGrid.spacing.y : 0));
        }

        if (pattern == UIManager.DropListPattern.Pop)
        {
            string name = dir == Direction.Down ? "bgSmall7" : "bgSmall7";
            // Pop lists take their background sprite from the Common2 atlas.
            mDropList.GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Common2", name));
        }

        // Renderer order is rebuilt after the list has been moved under its parent and raised.
        SortingOrderRenderer.RebuildAll();
    }

    [Obsolete("Change to PopMenu")]
    public static void HideDropList()
    {
        // Clearing the remembered array means the next ShowDropList opens the list instead of
        // toggling it.
        curShowDropListDatas = null;
        if (mDropList != null)
        {
            mDropList.gameObject.TrySetActive(false);
        }
    }

    private static void onDroplistItemClick(object data)
    {
        // Hidden before the callback runs, so a callback that opens a new list is not undone.
        HideDropList();

        if (onDropListSelected != null)
        {
            onDropListSelected(data as ItemDropInfo);
        }
    }

    public enum Direction
    {
        Up,
        Down
    }

    /// <summary>
    /// Chooses both the prefab and the item prefab; Ex adds padding, and Pop adds a background
    /// sprite and flips the vertical offset.
    /// </summary>
    public enum DropListPattern
    {
        Normal,
        Ex,
        Pop
    }

    #endregion

	/// <summary>
	/// 返回上一个界面
	/// 包括PopPanel
	/// </summary>
	public static void BackPanel()
	{
		// Back is handed to the current content panel's OnBack; nothing happens when no content
		// panel is set.
		if (m_curContentPanel != null) m_curContentPanel.OnBack();
	}

	/// <summary>
	/// True once the panel has been created, whether it is open or not.
	/// </summary>
	public static bool HasPanel<T>() where T : BasePanel, new()
	{
		var type = getTypeStr<T>();
		return m_dicPanel.ContainsKey(type);
	}

	public static bool IsOpen<T>() where T : BasePanel, new()
	{
		var type = getTypeStr<T>();
		return m_dicPanel.ContainsKey(type) && m_dicPanel[type].IsOpen();
	}

	public static bool IsOpen(string panelName)
	{
		return m_dicPanel.ContainsKey(panelName) && m_dicPanel[panelName].IsOpen();
	}

	/// <summary>
	/// False for a panel that has not been created, without creating it.
	/// </summary>
	public static bool IsInited<T>() where T : BasePanel, new()
	{
		var type = getTypeStr<T>();
		return m_dicPanel.ContainsKey(type) && m_dicPanel[type].IsInited();
	}

	public static T GetPanel<T>() where T : BasePanel, new()
	{
		string typeStr = getTypeStr<T>();
		if (m_dicPanel.ContainsKey(typeStr))
			return m_dicPanel[typeStr] as T;

		return null;
	}

	/// <summary>
	/// Checks the normal battle panel first, then the guide battle panel, and returns whichever is
	/// cached, open or not.
	/// </summary>
	public static BasePanel GetBattlePanel()
	{
		string typeStr = typeof(PanelSBattle).Name;
		if (m_dicPanel.ContainsKey(typeStr))
			return m_dicPanel[typeStr];

		typeStr = typeof(PanelGuideBattle).Name;
		if (m_dicPanel.ContainsKey(typeStr))
			return m_dicPanel[typeStr];

		return null;
	}

	public static BasePanel GetPanel(string panelName)
	{
		if (m_dicPanel.ContainsKey(panelName))
			return m_dicPanel[panelName];

		return null;
	}

	/// <summary>
	/// 战斗中
	/// </summary>
	/// <returns></returns>
	public static bool IsBattle()
	{
		// Battle means the battle panel is open or the active scene's name starts with "map_"; a
		// scene named map_01 counts even with no panel open.
		string levelName = SceneManager.GetActiveScene().name;
		return IsOpen<PanelSBattle>() || levelName.StartsWith("map_");
	}

	static public void DestroyAllPanel()
	{
        // Clears the broadcast panel's static current record.
        PanelLaba.nowRecord = null;
        List<KeyValue<string, BasePanel>> dontdestorylist = new List<KeyValue<string, BasePanel>>();
        // Destroyed panels are not removed while the dictionary is being enumerated; the whole
        // dictionary is rebuilt after the loop instead. The loop walks a copy, because a panel's
        // hide may pop another (PanelNewHeroSkinShare pops the next queued reward).
        foreach(KeyValuePair<string, BasePanel> kvp in new List<KeyValuePair<string, BasePanel>>(m_dicPanel))
        {
            // Panels flagged DontDestroyOnLoad, as the loading panels set themselves, are kept and
            // added back after the clear; all other panels are destroyed.
            if(kvp.Value.DontDestroyOnLoad == false)
            {
                kvp.Value.DestroyPanel();
            }
            else
            {
                dontdestorylist.Add(new KeyValue<string, BasePanel>(kvp.Key,kvp.Value));
            }
        }
        m_dicPanel.Clear();
        m_allPanelList.Clear();
        // The name cache is cleared as well; getTypeStr refills entries as they are needed.
        m_cachedPanelName.Clear();
        for (int i = 0; i < dontdestorylist.Count;i++ )
        {
            var tmp = dontdestorylist[i];
            m_dicPanel.Add(tmp.key, tmp.value);
            m_allPanelList.Add(tmp.value);
        }
        // Only the content slot is reset; the other current-panel fields keep their references.
        m_curContentPanel = null;

        // Sound state from both audio managers is cleared together with the panels.
        AudioManager.Clear();
        SoundManager.Instance.Clear();
	}

	/// <summary>
	/// 销毁
	/// </summary>
	static public void DestroyUnusedPanel()
	{
		// Keys are collected first and removed after the loop, because removing from a Dictionary
		// while enumerating it throws.
		List<string> delArray = new List<string>();
		foreach (KeyValuePair<string, BasePanel> kvp in m_dicPanel)
		{
			// Every closed panel is destroyed and dropped from the name dictionary, including
			// panels flagged DontDestroyOnLoad.
			if (kvp.Value.IsOpen() == false)
			{
				delArray.Add(kvp.Key);
				kvp.Value.DestroyPanel();
			}
		}
		for (var i = 0; i < delArray.Count; i++)
		{
			m_dicPanel.Remove(delArray[i]);
		}
		delArray.Clear();
	}

	/// <summary>
	/// Must be called every frame by the owner; it drives the day check, the mask timeout, and each
	/// initialized panel's own Update.
	/// </summary>
	public static void Update()
	{
		check_time += Time.deltaTime;
		// Every 5 seconds the day of month is compared with the saved one; when it changes, for
		// example from 31 to 1 after midnight, the event list is requested from the server once.
		if (check_time > checkDayPassTime)
		{
			int nowDay = TimeUtil.GetNowTime().Day;
			if (nowDay != m_daySave)
			{
				NetClient.Send(new tos_player_event_list());
				m_daySave = nowDay;
			}
			check_time = 0f;
		}

		// Worked case: ShowMask with 8 sets gapTime to 8; after 8 seconds of frames it falls to 0
		// or below, mask_count is set to 0, and HideMask hides the mask. HideMask then sets
		// gapTime back to 8.
		if (gapTime > 0)
		{
			gapTime -= Time.deltaTime;
			if (gapTime <= 0f)
			{
				gapTime = 0;
                mask_count = 0;
				HideMask();
			}
		}

		// Only panels that are initialized get updated, each followed by its sub-views in
		// m_viewList order; panels not yet initialized are skipped.
		for (int i = 0; i < m_allPanelList.Count; i++)
		{
			if (m_allPanelList[i].IsInited())
			{
				m_allPanelList[i].Update();
				for (int j = 0; j < m_allPanelList[i].m_viewList.Count; j++)
				{
					m_allPanelList[i].m_viewList[j].Update();
				}
			}
		}
	}

	/// <summary>
	/// 当前的content界面
	/// </summary>
	public static BasePanel CurContentPanel { set { m_curContentPanel = value; } get { return m_curContentPanel; } }
}

/// <summary>
/// 层类型
/// </summary>
public enum LayerType
{
	/// <summary>
	/// 根层
	/// </summary>
	Root,
	/// <summary>
	/// 内容层
	/// </summary>
	Content,
	/// <summary>
	/// 弹出层
	/// </summary>
	POP,
	/// <summary>
	/// 指引层
	/// </summary>
	Guide,
	/// <summary>
	/// 跑马灯层
	/// </summary>
	TV,
	/// <summary>
	/// 喇叭
	/// </summary>
	Laba,
	/// <summary>
	/// 聊天
	/// </summary>
	Chat,
	/// <summary>
	/// 提示层
	/// </summary>
	Tip,
	/// <summary>
	/// 加载界面
	/// </summary>
	Loading,
	/// <summary>
	/// 防沉迷
	/// </summary>
	AnitAddiction
}
