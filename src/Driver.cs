/*
 * Boots and drives the game client from one persistent scene object. Awake claims the singleton
 * slot and routes engine log output to registered handlers. Start begins a callback chain that
 * runs resource manager setup, then all config, then core assets, and ends in Init, which creates
 * the managers and either connects to a server or opens the hall panel. Update then runs those
 * managers each frame, fires callbacks for finished async operations, samples the frame rate, and
 * watches the network connection to drive reconnect attempts, masks and the back-to-login prompt.
 * Static helpers post diagnostic reports to an HTTP log endpoint on background threads, with an IP
 * lookup fallback when the host name cannot be resolved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GameCore;
using DockingModule;

public class Driver : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnApplicationQuit, so other code can poll it to tell that the application is
    /// shutting down.
    /// </summary>
    public static bool isRunning = true;

	/// <summary>
	/// Pending async operations whose callbacks Update fires once each operation reports done;
	/// filled by ExecuteAsync.
	/// </summary>
	[HideInInspector]
	private List<AsyncTask> m_asyncCallbackList = new List<AsyncTask>();

    public const string CONTROL_MODE_TOUCH = "touch";
    public const string CONTROL_MODE_INPUT = "input";

    private const string mDevicePlatform = "android";
    /// <summary>
    /// Endpoint used by SendAPMrequest; when empty, SendLogServer and SendLogServerUnique only
    /// write the local log.
    /// </summary>
    public const string APM_URL = "http://apiapm.example/api/apm/APM_APP_ID";

    public static EnumPlatform m_platform;
    /// <summary>
    /// True for ios or android; computed in Awake and used to add the mobile-only alpha atlas in
    /// LoadResources.
    /// </summary>
    public static bool isMobilePlatform;

    private string controlMode_;
    private bool m_inited;

    /// <summary>
    /// Set by the first Driver to wake; later instances destroy their own GameObject in Awake. The
    /// static MaxDelayTime, LastFps and TotalFrame read through it.
    /// </summary>
    public static Driver singleton;
    public DateTime now;

    /// <summary>
    /// Set while Update is handling a period of lost verification; cleared when verification
    /// returns or the connection drops entirely.
    /// </summary>
    [HideInInspector]
    public bool m_showMask;
    /// <summary>
    /// While set, Update makes a reconnect attempt every three seconds.
    /// </summary>
    private bool m_lostConnect;
    [HideInInspector]
    public bool m_showQueueMask;
    /// <summary>
    /// The value of NetClient.IsConnected() from the previous frame, so Update can detect the
    /// connected-to-disconnected transition exactly once.
    /// </summary>
    private bool m_lastLostConnect;
    private float m_lastLostTime;
    /// <summary>
    /// Reconnect attempts in the current lost period; the first shows the mask, and the second and
    /// later may send the player back to login.
    /// </summary>
    private int m_reconectNum;
    /// <summary>
    /// Whole seconds since the last online log was sent from Update on web and pc.
    /// </summary>
    private int _timeTick;
    private float _lastDateTime;

    /// <summary>
    /// Set by CheckInnerServerlist when the bundled serverlist.txt loads without error.
    /// </summary>
    public static bool m_hasInnerServerlist;

    private PerformanceLogger _perfmormanceLogger;
    /// <summary>
    /// Largest frame delta seen; Update only ever raises it.
    /// </summary>
    private float MaxDelayTime_;
    /// <summary>
    /// tick counts frames since Init; previousTick and lastTime mark the last one-second sample,
    /// and lastFps holds that sample's frame count.
    /// </summary>
    private int tick;
    private int previousTick;
    private float lastTime;
    private int lastFps;

    /// <summary>
    /// Codes already sent by SendLogServerUnique; nothing here removes entries, so each code is
    /// reported once per process.
    /// </summary>
    private static Dictionary<int, bool> s_apmUniqueCode = new Dictionary<int, bool>();

    internal PerformanceLogger PerfLogger
    {
        get { return _perfmormanceLogger; }
    }

    void Awake()
    {
        m_platform = EnumPlatform.android;
        isMobilePlatform = (m_platform == EnumPlatform.ios || m_platform == EnumPlatform.android);

        // Both Application and BuglyAgent deliver messages to OnUnityLogCallback, which passes
        // each one to every handler added through RegisterLogCallback.
        Application.RegisterLogCallback(OnUnityLogCallback);
        BuglyAgent.RegisterLogCallback(OnUnityLogCallback);

        RegisterLogCallback(SdkManager.LogCallBack);

        if (m_platform == EnumPlatform.pc)
        {
            QualitySettings.SetQualityLevel(3);
        }

        // Only the first Driver survives; a duplicate removes its whole GameObject immediately and
        // skips the rest of the setup.
        if (Driver.singleton != null)
        {
            DestroyImmediate(gameObject);
            return;
        }

        Driver.singleton = this;
        // Kept across scene loads so the per-frame work in Update never stops.
        DontDestroyOnLoad(gameObject);

        StartCoroutine(CheckInnerServerlist());

        SdkManager.Init();

        Logger.Init();

        // Only the exact string "true" under the "OpenAllLog" key turns on general, send and
        // receive logging.
        if (Global.Dic.ContainsKey("OpenAllLog") && Global.Dic["OpenAllLog"].ToString() == "true")
        {
            Logger.IsShowLog = true;
            NetClient.ShowSendLog = true;
            NetClient.ShowRecvLog = true;
        }
    }

    void Start()
    {
        if (m_platform == EnumPlatform.web || m_platform == EnumPlatform.pc)
        {
            DockingService.Initialize();
        }

        if (SdkManager.Enable)
        {
            SdkManager.LoadEndBeforeLoginLog();
        }

        if (SdkManager.Enable)
        {
            // Login is started here only for the platform and SDK combinations tested; in every
            // other case this method does not start it.
            if ((m_platform == EnumPlatform.android && SdkManager.m_fnpidraw == 274) || m_platform == EnumPlatform.ios || SdkManager.HaiwaiJmEnabled)
            {
                SdkManager.Login();
            }
        }

        TimerManager.Init();

        // Starts the load chain. ResourceManager is handed ReadFiles, which loads all config and
        // then calls LoadResources, whose LoadMulti completion calls ResourceLoaded and so Init.
        // Init therefore runs only after config and these assets are in.
        ResourceManager.Init(this, ReadFiles);

        Debug.Log("UnityVersion = " + Application.unityVersion);
        _lastDateTime = Time.time;
        _timeTick = 0;

        // The logger also receives log messages and calls FpsMonitor.LogFps, and its
        // UpdatePerformance coroutine runs for the life of this object.
        _perfmormanceLogger = new PerformanceLogger(100);
        RegisterLogCallback(_perfmormanceLogger.Log);
        _perfmormanceLogger.AddCallBack(FpsMonitor.LogFps);
        _perfmormanceLogger.LogStart("fps4 ver:" + Global.currentVersion);
        _perfmormanceLogger.Start();
        StartCoroutine(_perfmormanceLogger.UpdatePerformance());
    }

    /// <summary>
    /// On android only, checks for a serverlist.txt under the base path; on other platforms the
    /// flag stays false.
    /// </summary>
    IEnumerator CheckInnerServerlist()
    {
        if (m_platform == EnumPlatform.android)
        {
            WWW www = new WWW(PathHelper.GetBasePath() + "serverlist.txt");
            yield return www;

            m_hasInnerServerlist = string.IsNullOrEmpty(www.error);
            Debug.Log("m_hasInnerServerlist:" + m_hasInnerServerlist + "\n" + www.url + "\n" + www.error);
        }
    }

    void ReadFiles()
    {
        ConfigManager.LoadAllConfig(LoadResources);
    }

    void LoadResources()
    {
        // ConfigMisc and the game-id mapping load here because config data is ready at this point.
        ConfigMisc.Load();
        SdkManager.InitGameIdMaping();
        // Registered with the resource manager; the number and flag in each item are interpreted
        // by ResourceItem.
        ResourceManager.AddResourceItems(
            new ResourceItem("Shader/Additive", EResType.Shader, 1, true),
            new ResourceItem("Shader/Additive_TintColor", EResType.Shader, 1, true),
            new ResourceItem("Shader/AlphaBlend", EResType.Shader, 1, true),
            new ResourceItem("Shader/AlphaBlend_TintColor", EResType.Shader, 1, true),
            new ResourceItem("Shader/DiffSpec", EResType.Shader, 1, false),
            new ResourceItem("Shader/DiffSpec_Metal", EResType.Shader, 1, false),
            new ResourceItem("Shader/DiffSpec_TwoLit", EResType.Shader, 1, false),
            new ResourceItem("Shader/DiffSpec_TwoLit_Transparent", EResType.Shader, 1, false),
            new ResourceItem("Shader/GrayFilter", EResType.Shader, 1, false),
            new ResourceItem("Shader/GrayFontFilter", EResType.Shader, 1, false),
            new ResourceItem("Shader/LightProbe_Diff", EResType.Shader, 1, false),
            new ResourceItem("Shader/LightProbe_Spec", EResType.Shader, 1, false),
            new ResourceItem("Shader/LightProbe_Spec_Flow", EResType.Shader, 1, false),
            new ResourceItem("Shader/LightProbe_Spec_Transparent", EResType.Shader, 1, false),
            new ResourceItem("Shader/LightProbe_Texture", EResType.Shader, 1, false),
            new ResourceItem("Shader/Multiply", EResType.Shader, 1, true),
            new ResourceItem("Shader/PlayerHeadFlag", EResType.Shader, 1, false),
            new ResourceItem("Shader/RichText", EResType.Shader, 1, false),
            new ResourceItem("Shader/SkyBox", EResType.Shader, 1, false),
            new ResourceItem("Shader/Texture", EResType.Shader, 1, false),
            new ResourceItem("Shader/Texture_Brightness", EResType.Shader, 1, true),
            new ResourceItem("Shader/Texture_Color", EResType.Shader, 1, true),
            new ResourceItem("Shader/Texture_Lightmap", EResType.Shader, 1, true),
            new ResourceItem("Shader/Transparent", EResType.Shader, 1, true),
            new ResourceItem("Shader/Transparent_AlphaAdd", EResType.Shader, 1, false),
            new ResourceItem("Shader/Transparent_AlphaSet_OneSide", EResType.Shader, 1, false),
            new ResourceItem("Shader/Unity/Unity_Diffuse", EResType.Shader, 1, false),
            new ResourceItem("Atlas/Guide", EResType.Atlas, 1, false));

        if (isMobilePlatform)
        {
            ResourceManager.AddResourceItems(
                new ResourceItem("AtlasAlpha/Guide_a", EResType.Atlas, 1, false));
        }

        // These are loaded together, and the chain continues only when LoadMulti calls
        // ResourceLoaded.
        ResourceItem[] items = new ResourceItem[]{
						new ResourceItem("LuaRoot", EResType.Text, 1, false),
						new ResourceItem("Font/Normal", EResType.Font, 1, false),

						new ResourceItem("Atlas/Loading", EResType.Atlas, 1, false),
						new ResourceItem("Atlas/Common2", EResType.Atlas, 1, false),
						new ResourceItem("Atlas/Icon", EResType.Atlas, 1, false),
						new ResourceItem("Atlas/RoleIcon", EResType.Atlas, 1, false),
						new ResourceItem("Shader/SpriteETC", EResType.Shader, 1, false),
						new ResourceItem("Shader/SpriteGrayETC", EResType.Shader, 1, false),
						new ResourceItem("Shader/UI_ShanGuangETC", EResType.Shader, 1, false),

						new ResourceItem("Materials/mat_Gray", EResType.Material, 1, false),
						new ResourceItem("Materials/mat_GrayFont", EResType.Material, 1, false),
						new ResourceItem("Materials/mat_hall_player", EResType.Material, 1, false),
						new ResourceItem("Materials/mat_hall_weapon", EResType.Material, 1, false),

						new ResourceItem("UI/Common/DropList/DropList", EResType.UI, 1, false),
						new ResourceItem("UI/Common/DropList/DropListEx", EResType.UI, 1, false),
						new ResourceItem("UI/Common/DropList/PopList", EResType.UI, 1, false),
						new ResourceItem("UI/Common/DropList/ItemPop", EResType.UI, 1, false),
						new ResourceItem("UI/Common/DropList/ItemDropListRender", EResType.UI, 1, false),
						new ResourceItem("UI/Common/DropList/ItemDropListRenderEx", EResType.UI, 1, false),
						new ResourceItem("UI/Common/PanelMiniTip", EResType.UI, 1, false),
						new ResourceItem("UI/Common/PanelBlack", EResType.UI, 1, false),

						new ResourceItem("Text/ImageRefer", EResType.Text, 1, false),
						new ResourceItem("Text/TextureRefer", EResType.Text, 1, false),
						new ResourceItem("Text/Language", EResType.Text, 1, false),
					};

        ResourceManager.LoadMulti(items, null, ResourceLoaded);
    }

    void ResourceLoaded()
    {
        Init();
    }

    public string controlMode
    {
        get { return controlMode_; }
        set { controlMode_ = value; }
    }

    void Init()
    {
        // Network and settings are set up first; the frame-rate line below reads LocalSetting, so
        // LocalSetting.Init must run before it.
        NetClient.Setup();
        GlobalConfig.Init();
        SGlobalConfig.Init();
        LocalSetting.Init();
        SGameSetting.Init();
        QualityManager.Init();

        RightManager.Init();

        Time.timeScale = 1f;

        Application.targetFrameRate = LocalSetting.GameFps;

        new GlobalBattleParams();

        controlMode = CONTROL_MODE_TOUCH;
        // GM tools are added whenever the local setting asks for them or the game runs in the
        // editor.
        if (LocalSetting.ShowGmPanel || UnityEngine.Application.isEditor)
        {
            gameObject.AddComponent<UIGmPanel>();
            DebugMgr.Init();
            DebugOnly.ObjectExplorerProxy.Init();
        }

        gameObject.AddComponent<ClientSession>();
        gameObject.AddComponent<졶.SceneManager>();
        gameObject.AddComponent<GameInputReceiver>();
        UIImageManager.Init();
        TextureManager.Init();

        UIManager.Init();
        AudioManager.Init();
        GameNetHelper.Init();
        GuideManager.Init();
        PopMenu.Init();
        new GameInput();
        new GameNetManager();
        new 졶.WorldManager();
        new BattleRecordManager();
        new BattleEventManager();
        new SDropItemManager();
        new SEffectManager();

        // Web builds that already have an SDK user id and platform server id, and are not using
        // the debug server list, skip the hall and connect straight away with up to three
        // automatic retries.
        if (m_platform == EnumPlatform.web && !string.IsNullOrEmpty(SdkManager.m_uid) && !string.IsNullOrEmpty(SdkManager.m_platform_server_id)
            && !Global.useDebugServerlistUrl)
        {
            StartCoroutine(LoadServerlist(3));
        }
        else
        {
            UIManager.PopPanel<PanelHall>(new object[] { true, false, false, true }, false, null, true, LayerType.Chat, false, 0.5f);
        }

        // Set before Localizer and FpsMonitor start; from here on Update runs its full per-frame
        // work.
        m_inited = true;
        Localizer.Init();
        FpsMonitor.Init(this);
    }

    /// <summary>
    /// index is the number of automatic retries left after this attempt.
    /// </summary>
    IEnumerator LoadServerlist(int index = 0)
    {
        WWW www = new WWW(PanelHall.GetServerListUrl());
        yield return www;

        // Keeps waiting if the request is still unfinished, and stops as soon as it completes or
        // reports an error.
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return null;
        }

        string msg = "";
        if (string.IsNullOrEmpty(www.error))
        {
            CDict result = CJsonHelper.LoadCDict(Util.GetUTF8String(www.bytes));
            GlobalConfig.defalutMsg = result.Str("defalutMsg");
            GlobalConfig.defalutId = result.Ary<int>("defalutId");
            GlobalConfig.serverlist = result.Ary<CDict>("servers");

            CDict targetServerData = null;
            // Picks the first non-null entry whose "id" equals the converted platform server id;
            // any later matches are ignored.
            if (GlobalConfig.serverlist != null && GlobalConfig.serverlist.Length > 0)
            {
                int platformServerID = SdkManager.ConvertPlatformServerID();
                foreach (CDict itemCd in GlobalConfig.serverlist)
                {
                    if (itemCd == null)
                        continue;

                    if (itemCd.Int("id") == platformServerID)
                    {
                        targetServerData = itemCd;
                        break;
                    }
                }
            }

            if (targetServerData != null)
            {
                // Result 0 means connected, so the server id and name are stored and login
                // verification starts; 1 shows the queue mask; any other value sets a failure
                // message.
                int connectResult = ConnectToServer.ConnectServer(targetServerData);
                if (connectResult == 0)
                {
                    SdkManager.m_serverId = targetServerData.Str("id");
                    SdkManager.m_serverName = targetServerData.Str("name");

                    ConnectToServer.LoginVerify();
                }
                else if (connectResult == 1)
                {
                    Driver.singleton.ShowQueueMask();
                }
                else
                {
                    msg = "Failed to connect to the server";
                }
            }
            else
            {
                msg = "Failed to load server data";
            }
        }
        else
        {
            msg = "Failed to load server data";
            Logger.Error(www.error);
        }

        // Any failure message triggers a retry one second later with one fewer retry left. Init's
        // call with 3 allows up to four attempts in all before the tip panel offers a manual
        // Retry.
        if (!string.IsNullOrEmpty(msg))
        {
            if (index > 0)
            {
                UnityEngine.Debug.Log("连接服务器失败，重试...");
                float delay = 1f;
                Action r = () => StartCoroutine(LoadServerlist(index - 1));
                TimerManager.SetTimeOut(delay, r, false);
            }
            else
            {
                UIManager.ShowTipPanel(msg, RetryLoadServerlist, null, false, false, "Retry", null, 5f, 1);
            }
        }
    }

    /// <summary>
    /// Each manual retry is a single attempt; if it fails, the tip appears again.
    /// </summary>
    void RetryLoadServerlist()
    {
        StartCoroutine(LoadServerlist(0));
    }

    public void ShowQueueMask()
    {
        NetClient.ShowQueue();
    }

    /// <summary>
    /// Builds the click and trail effects lazily, then caches the click effect's transform and its
    /// child particle system. Until all four exist it returns early and tries again the next frame.
    /// </summary>
    void UpdateCursorTrailShow()
    {
        if (!m_inited)
        {
            return;
        }

        if (m_trailEffect == null)
        {
            m_trailEffect = UIEffect.ShowEffect(UIManager.GetLayer(LayerType.Loading), "UI_shubiao01", new Vector3(1000, 0, 0));
        }

        if (m_trailEffect == null || m_trailEffect.m_goEffect == null)
            return;

        if (m_clickDownEffect == null)
        {
            m_clickDownEffect = UIEffect.ShowEffect(UIManager.GetLayer(LayerType.Loading), "UI_shubiao02", new Vector3(1000, 0, 0));
        }

        if (m_clickDownEffect == null || m_clickDownEffect.m_goEffect == null)
            return;

        if (m_clickDownEffectTrans == null)
        {
            m_clickDownEffectTrans = m_clickDownEffect.m_goEffect.transform;
        }
        if (m_clickDownEffectTrans == null)
            return;

        if (m_particleSystem == null)
        {
            m_particleSystem = m_clickDownEffectTrans.Find("liubianxing").GetComponent<ParticleSystem>();
        }
        if (m_particleSystem == null)
            return;

        // In battle the looping particle is stopped. Outside battle, a left press plays both
        // effects at the cursor and brings them to the front, a release clears looping so the
        // particle can run out, and while the button is held the click effect follows the cursor.
        if (UIManager.IsBattle())
        {
            if (m_particleSystem.isPlaying)
            {
                m_particleSystem.Stop();
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                m_clickDownEffect.m_goEffect.GetComponent<ParticleSystem>().Play();
                m_particleSystem.loop = true;

                m_clickDownEffectTrans.SetAsLastSibling();

                m_trailEffect.m_goEffect.transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(Input.mousePosition);
                m_trailEffect.m_goEffect.transform.SetAsLastSibling();
                m_trailEffect.Play(false);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                m_particleSystem.loop = false;
            }
            if (Input.GetMouseButton(0))
            {
                m_clickDownEffectTrans.position = UIManager.m_uiCamera.ScreenToWorldPoint(Input.mousePosition);
            }
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
	{
		// Escape always unlocks the cursor; F11 toggles the lock.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Screen.lockCursor = false;
		}

		if (Input.GetKeyDown(KeyCode.F11))
		{
			Screen.lockCursor = !Screen.lockCursor;
		}
		
		// The steps up to the m_inited check run every frame, even before Init finishes;
		// everything after it waits for Init.
		if( UIManager.IsBattle() )
        {
			GameNetManager.singleton.Update();
        }
		// The battle's heroes update each frame (WorldManager.Update checks it is in battle).
		if (global::졶.WorldManager.singleton != null)
		{
			global::졶.WorldManager.singleton.Update();
		}

		ResourceManager.Update();

        UpdateCursorTrailShow();

        // Walks backwards so RemoveAt does not skip the next entry. Null tasks and tasks without
        // an operation are dropped. A finished task is removed before its callback runs, so a
        // callback that queues another task through ExecuteAsync adds it to the end, which this
        // frame's loop has already passed.
        for (int i = m_asyncCallbackList.Count - 1; i >= 0; --i)
        {
			if (m_asyncCallbackList[i] == null || m_asyncCallbackList[i].callBackAO == null)
			{
				m_asyncCallbackList.RemoveAt(i);
			}
			else if (m_asyncCallbackList[i].callBackAO.isDone)
			{
				Action func = m_asyncCallbackList[i].callBack;
				m_asyncCallbackList.RemoveAt(i);
                if (func != null)
				    func();
			}
        }

        if (!m_inited)
        {
            return;
        }

		float delta = Time.deltaTime;
		if (delta > MaxDelayTime)
		{
			MaxDelayTime = delta;
		}

		// Once at least a second has passed, lastFps becomes the number of frames since the last
		// sample; for example, tick 360 against previousTick 300 gives 60.
		if (Time.time >= lastTime + 1f)
		{
			lastFps = tick - previousTick;
			previousTick = tick;
			lastTime = Time.time;
		}
		tick++;

        if (m_platform == EnumPlatform.web || m_platform == EnumPlatform.pc)
        {
            DockingService.Update();
            // The online log is sent only when the whole-second count is an exact positive
            // multiple of 300. For example, at 300.4 seconds the count is 300, 300 / 300 = 1 with
            // remainder 0, so it sends and the count restarts.
            _timeTick = (int)(Time.time - _lastDateTime);
            if (_timeTick % 300 == 0 && _timeTick / 300 > 0)
            {
                DockingService.SendOnlineLog(UIManager.fullScreen ? "1" : "0");
                _lastDateTime = Time.time;
            }
        }
        
        TimerManager.Update();

        UIManager.Update();
        GuideManager.Update();
        AudioManager.Update();
        SDropItemManager.singleton.Update();
        if (GameInput.singleton != null)
        {
            // Script player input updates unless a GM panel exists with EnableScriptPlayerUpdate
            // turned off.
            if (GMPanel.singleton == null || GMPanel.singleton.EnableScriptPlayerUpdate)
            {
                GameInput.singleton.Update();
            }
        }


        if (Singleton<StrategyMemoryDB>.Instance != null)
        {
            Singleton<StrategyMemoryDB>.Instance.Update();
        }
        BattleRecordManager.singleton.Update();

        // Keeps the root canvas's active state in step with LocalSetting.PanelActive, calling
        // TrySetActive only when the two differ.
        if (UIManager.m_rootCanvas != null && UIManager.m_rootCanvas.gameObject.activeSelf != LocalSetting.PanelActive)
        {
            ExtendFuncHelper.TrySetActive(UIManager.m_rootCanvas.gameObject, LocalSetting.PanelActive);
        }

        NetClient.Update();
        ActivityFrameDataManager.Update();

        // While connected with neither login nor net verification done, the queue mask is shown on
        // each such frame.
        if (NetClient.IsConnected() && !ConnectToServer.LoginVerifySuccess && !NetClient.IsVerified())
        {
            ShowQueueMask();
        }

		// Lost state means connected but unverified, or a battle reconnect in progress. The first
		// frame of it records the time, and after that an attempt runs every three seconds; if
		// lost at 10 s, attempts come just after 13 s and 16 s. The first attempt shows a mask
		// with no timeout, and from the second on any of the four listed key or user errors sends
		// the player back to login.
		if ((NetClient.IsConnected() && !NetClient.IsVerified()) || (GameNetManager.beginReconect && UIManager.IsBattle()))
		{
			if (!m_showMask)
			{
				m_lostConnect = true;
				m_showMask = true;
				m_lastLostTime = Time.time;
			}

            if (m_lostConnect && Time.time > m_lastLostTime + 3f)
            {
                ++m_reconectNum;
                m_lastLostTime = Time.time;

                NetClient.Reconnect();

                if (!NetClient.IsVerified() && m_reconectNum == 1)
                {
                    UIManager.ShowMask("Network problem...Trying to reconnect…", float.PositiveInfinity);
                }

                if (m_reconectNum >= 2)
                {
                    if (NetClient.GetLostNetError() == NetClient.ConnectErrorType.userInvalid ||
                        NetClient.GetLostNetError() == NetClient.ConnectErrorType.negoKeyTimeout ||
                        NetClient.GetLostNetError() == NetClient.ConnectErrorType.negoKeyFailed ||
                        NetClient.GetLostNetError() == NetClient.ConnectErrorType.negoKeyMismatch)
                    {
                        NetClient.BackToLogin(true);
                    }
                }

                Logger.Warning(NetClient.GetLostNetError().ToString());
            }
		}
		else if (m_showMask && NetClient.IsVerified())
		{
			// Verification has returned during a lost period, so the mask is hidden, the counters
			// reset and "net_reconnect" is dispatched to listeners.
			UIManager.HideMask();
			m_lostConnect = false;
			m_showMask = false;
			m_reconectNum = 0;

			GameDispatcher.Dispatch("net_reconnect");
		}

		// Fires once, on the frame the connection goes from connected to not connected.
		// GlobalData.errorMessage replaces the platform message when it is set, and the tip
		// survives scene loads and leads back to login.
		if (m_lastLostConnect && !NetClient.IsConnected())
		{
			if (m_showMask)
			{
				UIManager.HideMask();
				m_showMask = false;
				m_lostConnect = false;
			}
			m_reconectNum = 0;
			string msg;
			if (m_platform == EnumPlatform.web)
			{
				msg = "Please refresh the game (F5)";
			}
			else if (m_platform == EnumPlatform.pc)
			{
				msg = "Please restart the game";
			}
			else
			{
				msg = "Please log in again";
			}
            msg = "Reconnecting failed. " + msg;
			if(!string.IsNullOrEmpty(GlobalData.errorMessage))
			{
				msg = GlobalData.errorMessage;
			}
			PanelTip tipPanel = UIManager.ShowTipPanel(msg, ClientSession.BackToLogin, null, false, false, null, null, 0f, 0);
			if (tipPanel != null)
				tipPanel.DontDestroyOnLoad = true;
        }
		// Must be updated after the check above so the transition is seen on exactly one frame.
		m_lastLostConnect = NetClient.IsConnected();

        QualityManager.Update();
        SoundManager.Instance.Update();
        Localizer.Update();
    }

    /// <summary>
    /// The callback runs from Update, on the main thread, on the first frame the operation's isDone
    /// is true.
    /// </summary>
    public void ExecuteAsync(AsyncOperation async, Action callBack)
    {
        m_asyncCallbackList.Add(new AsyncTask(async, callBack));
    }

    public static bool IsNewServer()
    {
        return GlobalConfig.serverValue.new_server_open;
    }

    public static bool IsCrossServerChannel()
    {
        return false;
    }

    public static bool IsRoleCrossServerName()
    {
        return false;
    }

    public static bool IsAiFakeCrossServerName()
    {
        return false;
    }

    private UIEffect m_clickDownEffect;
    private UIEffect m_trailEffect;
    private Transform m_clickDownEffectTrans;
    private ParticleSystem m_particleSystem;

    /// <summary>
    /// Clears isRunning and closes the performance logger and network client; DockingService,
    /// started only on web and pc, is torn down only on those platforms.
    /// </summary>
    public void OnApplicationQuit()
    {
        isRunning = false;
        _perfmormanceLogger.Close();
        NetClient.Close();
        NetClient.Release();
        if (m_platform == EnumPlatform.web || m_platform == EnumPlatform.pc)
        {
            DockingService.Destroy();
        }
    }

    /// <summary>
    /// Only a resume after successful login verification reconnects and restarts the performance
    /// logger; pausing, and any change before login, does nothing.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (!ConnectToServer.LoginVerifySuccess)
        {
            return;
        }
        if (isPause)
        {
            return;
        }
        NetClient.Reconnect();
        _perfmormanceLogger.Start();
    }

    private void OnApplicationFocus(bool focus)
    {
        GameDispatcher.Dispatch<bool>("ui_focus_change", focus);
    }

    /// <summary>
    /// Labels the performance log with txt and saves a snapshot of the current figures.
    /// </summary>
    public void SetStatus(string txt)
    {
        _perfmormanceLogger.LogStart("fps4 " + txt);
        _perfmormanceLogger.SaveCurrentPerformance();
    }

    /// <summary>
    /// Formats msg with args only when args are given, always writes the local log line, then posts
    /// from a new thread so the frame does not wait on the HTTP call.
    /// </summary>
    public static void SendLogServer(int code, string msg = "", params object[] args)
    {
        if (args != null && args.Length > 0)
        {
            msg = string.Format(msg, args);
        }
        Logger.Log(string.Format("APM Log[{0}]: {1}", code, msg));
        if (string.IsNullOrEmpty(APM_URL))
        {
            return;
        }
        var SendLogThread = new Thread(SendToAPMServer);
        SendLogThread.Start(GetSendLogStr(code, msg));
    }
    /// <summary>
    /// Works like SendLogServer, but a code already in s_apmUniqueCode is not sent again; the local
    /// log line is still written.
    /// </summary>
    public static void SendLogServerUnique(int code, string msg = "", params object[] args)
    {
        if (args != null && args.Length > 0)
        {
            msg = string.Format(msg, args);
        }
        Logger.Log(string.Format("APM Log[{0}]: {1}", code, msg));
        if (string.IsNullOrEmpty(APM_URL))
        {
            return;
        }
        if (s_apmUniqueCode.ContainsKey(code))
        {
            return;
        }
        s_apmUniqueCode.Add(code, true);
        var SendLogThread = new Thread(SendToAPMServer);
        SendLogThread.Start(GetSendLogStr(code, msg));
    }

    /// <summary>
    /// Builds a form-encoded body that begins with "&amp;". server_id falls back to "0" when the
    /// SDK server id is empty, and log_time is whole seconds since the Unix epoch in UTC.
    /// os_version and Mno are sent empty, and Nm is "Wifi" on local-area reachability and "Data"
    /// otherwise, including when the network is unreachable.
    /// </summary>
    private static string GetSendLogStr(int code, string msg)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("&server_id=");
        sb.Append(SdkManager.m_serverId == "" ? "0" : SdkManager.m_serverId);
        sb.Append("&uid=");
        sb.Append(GlobalData.playerUid);
        sb.Append("&log_time=");
        sb.Append((int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds);
        sb.Append("&code=");
        sb.Append(code);
        sb.Append("&code_msg=");
        sb.Append(msg);
        sb.Append("&did=");
        sb.Append(SystemInfo.deviceUniqueIdentifier);
        sb.Append("&device=");
        sb.Append(mDevicePlatform);
        sb.Append("&device_name=");
        sb.Append(SystemInfo.deviceModel);
        sb.Append("&game_version=");
        sb.Append(Global.currentVersion);
        sb.Append("&os=");
        sb.Append(SystemInfo.operatingSystem);
        sb.Append("&os_version=");
        sb.Append("");
        sb.Append("&Mno=");
        sb.Append("");
        sb.Append("&Nm=");
        sb.Append(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "Wifi" : "Data");
        return sb.ToString();
    }

    /// <summary>
    /// Runs on the worker thread, and only WebException is caught. On a name-resolution failure the
    /// host is looked up over HTTP; if an IP is found the report is resent through a proxy at that
    /// IP on port 80. A code 1204 report describing the failure is then sent directly.
    /// </summary>
    private static void SendToAPMServer(object o)
    {
        try
        {
            SendAPMrequest(o.ToString());
        }
        catch (WebException e)
        {
            Debug.Log("尝试DNS重连! 状态值: " + e.Status);
            if (e.Status.ToString().Equals("NameResolutionFailure"))
            {
                var ip = GetIp("apiapm.example");
                if (!ip.Equals("0"))
                {
                    Debug.Log("获取到DNS重连IP: " + ip);
                    SendAPMrequest(o.ToString(), new WebProxy(ip, 80));
                }
				SendAPMrequest(GetSendLogStr(1204, string.Format("ip:{0} status:{1} msg:{2}", ip, e.Status, e.Message)));
            }
        }
    }

    /// <summary>
    /// Posts str to APM_URL with a three-second timeout, through proxy when one is given.
    /// Expect100Continue is off, so the body is sent without waiting for a 100 reply. The response
    /// is closed unread, and any exception passes to the caller.
    /// </summary>
    private static void SendAPMrequest(string str, WebProxy proxy = null)
    {
        var HttpWebRe = (HttpWebRequest)WebRequest.Create(APM_URL);
        HttpWebRe.Method = "POST";
        HttpWebRe.Timeout = 3000;
        if (proxy != null)
        {
            HttpWebRe.Proxy = proxy;
        }
        HttpWebRe.ContentType = "application/x-www-form-urlencoded";
        HttpWebRe.ServicePoint.Expect100Continue = false;
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        HttpWebRe.ContentLength = bytes.Length;
        Stream stream = HttpWebRe.GetRequestStream();
        stream.Write(bytes, 0, bytes.Length);
        stream.Close();
        WebResponse wr = HttpWebRe.GetResponse();
        wr.Close();
    }

    private static string GetIp(string host)
    {
        string ip;
        const string dnsRequestUrl = "http://119.29.29.29/d?dn=";
        Regex reg = new Regex("((2[0-4]\\d|25[0-5]|[01]?\\d\\d?)\\.){3}(2[0-4]\\d|25[0-5]|[01]?\\d\\d?)");
        try
        {
            var dnsRequest = host.Length > 1 ? dnsRequestUrl + host : "";
            var HttpWebReq = (HttpWebRequest)WebRequest.Create(dnsRequest);
            HttpWebReq.Method = "GET";
            HttpWebReq.Timeout = 5000;
            WebResponse wr = HttpWebReq.GetResponse();
            StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8);
            string str = sr.ReadToEnd();
            string[] ipInfo = str.Split(';');
            sr.Close();
            wr.Close();
            ip = reg.IsMatch(ipInfo[0]) ? ipInfo[0] : "0";
        }
        catch
        {
            return "0";
        }
        return ip;
    }

    /// <summary>
    /// Handlers receive every message passed to OnUnityLogCallback; the SDK, the performance logger
    /// and any other caller can subscribe.
    /// </summary>
    public static void RegisterLogCallback(Application.LogCallback handler)
    {
        logMessageReceived += handler;
    }

    public static void UnregisterLogCallback(Application.LogCallback handler)
    {
        logMessageReceived -= handler;
    }

    private static event Application.LogCallback logMessageReceived;

    /// <summary>
    /// Passes the message to every subscriber, and does nothing when none are registered.
    /// </summary>
    private static void OnUnityLogCallback(string logString, string stackTrace, LogType type)
    {
        if (logMessageReceived != null)
        {
            logMessageReceived(logString, stackTrace, type);
        }
    }

    /// <summary>
    /// These static accessors read through singleton, so they work only after Awake has set it.
    /// </summary>
    public static float MaxDelayTime
    {
        get { return singleton.MaxDelayTime_; }
        set { singleton.MaxDelayTime_ = value; }
    }

    public static int LastFps
    {
        get { return singleton.lastFps; }
    }

    public static int TotalFrame
    {
        get { return singleton.tick; }
    }
}
