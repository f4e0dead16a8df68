using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Threading;
using System.Reflection;

namespace gz_x6_ctk
{
    /// <summary>
    /// The component and the camera, canvas and event system it creates are all torn down by
    /// DestroySelf once the client assembly's Driver component has been added.
    /// </summary>
    class UpdateWorker : MonoBehaviour
    {
        /// <summary>
        /// Sent as the device field of every report built by BuildApmParams.
        /// </summary>
        private const string device = "android";
        /// <summary>
        /// Endpoint PostApm posts reports to; ApmLog and ApmLogOnce skip the network send when it
        /// is empty.
        /// </summary>
        private const string logUrl = "http://apm-collector.example/api/apm/APM_APP_ID";
        private const int apmCrash = 4;
        private GameObject goEventSystem;
        private Camera UICamera;
        private GameObject uguiRootCanvas;

        private Image imgProgress;
        private Image imgCircle;
        private Text txtVersion;
        private Text txtProgress;
        private Text txtLog;
        private Text txtTotalDownloadSize;
        private Text txtCurrentDownloadSize;
        private GameObject goTip;
        private Button btnStopDownload;
        private bool usingHttpsRes = false;

        /// <summary>
        /// Handshake between dialogs and coroutines: a coroutine sets Waiting, shows a tip, then
        /// polls every frame until a button callback writes Confirm or Cancel.
        /// </summary>
        private enum LoadedCloseCause { Waiting, Confirm, Cancel };
        private LoadedCloseCause loadedCloseCause;
        private bool forceStopDownload;

        /// <summary>
        /// The one in-flight request shared across methods. DownloadText and the Load helpers
        /// assign it, GetVersionInfo and GetBytes read, dispose and null it, and Update reads its
        /// progress; a null value makes Update show full progress.
        /// </summary>
        private WWW www;
        /// <summary>
        /// Last error text recorded by GetVersionInfo, reset on each call; Init and DownloadText
        /// append it to their APM messages.
        /// </summary>
        private string wwwErr;
        /// <summary>
        /// Status line that Update copies into txtLog every frame; LOG, LogError and
        /// AfterCheckUpdate write it.
        /// </summary>
        private string wwwLog;
        /// <summary>
        /// Progress inputs for Update. totalDownloadSize, currentSize and fileSize are kilobytes:
        /// the whole download, the files already finished and the file in flight. currentTotalSize
        /// is a base percentage that CheckRes steps through 8, 9, 10, 98 and 99, and
        /// LoadClientAssembly sets to 100.
        /// </summary>
        private bool showDownloadSize;
        private int totalDownloadSize;
        private int currentCnt;
        private int totalCnt;
        private int currentSize;
        private int currentTotalSize;
        private int fileSize;
        private string currentFile;
        /// <summary>
        /// Flags set from the hidden test menu in OnGUI. CheckUpdate reads skipUpdate and
        /// useTestUpdateUrl when the menu's quit button starts it.
        /// </summary>
        private bool isTestMode;
        private bool skipUpdate;
        private bool useTestUpdateUrl;
        /// <summary>
        /// updateMode comes from the server's UpdateMode value. patchMode becomes 1 when update
        /// mode 1 meets a small package's first run, which switches CheckRes to also fetching one
        /// packed .dat file.
        /// </summary>
        private int updateMode;
        private int patchMode;
        /// <summary>
        /// Parser state ProcessData keeps across calls: bytes still owed to the current record, the
        /// MemoryStream collecting that record, the total input consumed, and how many bytes of a
        /// split 4-byte length header already sit in headerBuffer.
        /// </summary>
        private int remainFileSize;
        private MemoryStream fileStream;
        private int processedSize;
        private int headerCachedLength;
        /// <summary>
        /// Bundles Init opens for the loading UI, kept so the cleanup loop at the end of Init can
        /// unload and dispose them together.
        /// </summary>
        private List<WWW> assetBundleList = new List<WWW>();
        /// <summary>
        /// URLs already reported after three failed attempts, so DownloadText sends at most one
        /// report per URL per session even when the user keeps choosing Retry.
        /// </summary>
        private Dictionary<string, bool> hasWwwErr = new Dictionary<string, bool>();
        /// <summary>
        /// Pass collects digits typed on the test-mode keypad; curPass holds the CRC string of the
        /// last entered code, which OnGUI compares with a fixed CRC string to unlock the menu.
        /// </summary>
        private string Pass = "";
        private string curPass = "";
        /// <summary>
        /// File name read from the current patch record by SaveFile and consumed by GetSavePath.
        /// </summary>
        private string currentSaveFileName = "";
        private byte[] headerBuffer = new byte[4];

        /// <summary>
        /// Folder segment under the patch version on the update server that holds the patch
        /// FileList.txt, meta.txt and the .dat file.
        /// </summary>
        private const string productVersionPrefix = "patch";
        /// <summary>
        /// Built once during type initialisation and shared by every GetCRC32 call.
        /// </summary>
        private static readonly uint[] crcTable = GenerateCRCTable();
        /// <summary>
        /// Codes already sent by ApmLogOnce; being static, it spans all instances for the life of
        /// the process.
        /// </summary>
        private static Dictionary<int, bool> _logHasSend = new Dictionary<int, bool>();

        /// <summary>
        /// Base URL for LoadStreamingAssets; GetURLFromPlatform returns the Android jar: form
        /// pointing inside the APK.
        /// </summary>
        public static string StreamingAssetsUrl
        {
            get { return GetURLFromPlatform(); }
        }

        public static string StreamingAssetsPath
        {
            get { return Application.dataPath + "/StreamingAssets/"; }
        }

        /// <summary>
        /// Base for every File and Directory call: relative paths such as VersionInfo/FileList.txt
        /// are appended to it, so they must not start with a slash.
        /// </summary>
        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath + "/"; }
        }

        /// <summary>
        /// URL form of the persistent folder, used by LoadPersistentData so that WWW can read local
        /// files.
        /// </summary>
        public static string PersistentDataUrl
        {
            get { return "file:///" + Application.persistentDataPath + "/"; }
        }

        /// <summary>
        /// Relative folders under the persistent data path. TempDownload holds files while an
        /// update is in progress, Resources holds files that override packaged ones in
        /// LoadExternalText, and VersionInfo holds the Key=Value version files.
        /// </summary>
        public static string TempDownloadFolder
        {
            get { return "TempDownload/"; }
        }

        public static string ResourcesFolder
        {
            get { return "Resources/"; }
        }

        public static string VersionInfoFolder
        {
            get { return "VersionInfo/"; }
        }

        /// <summary>
        /// Creates the scene objects the loading UI needs before Start: an event system with input
        /// modules, an orthographic UI camera and a camera-space root canvas that later panels are
        /// parented to.
        /// </summary>
        private void Awake()
        {
            forceStopDownload = false;
            loadedCloseCause = LoadedCloseCause.Waiting;
            // Keeps the screen from dimming or locking while downloads run.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            goEventSystem = new GameObject("EventSystem");
            goEventSystem.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
            goEventSystem.AddComponent<UnityEngine.EventSystems.TouchInputModule>();

            UICamera = new GameObject("UICamera").AddComponent<Camera>();
            UICamera.clearFlags = CameraClearFlags.Depth;
            UICamera.orthographic = true;
            // This clear flag replaces the Depth value set above, so the camera clears to solid
            // black.
            UICamera.clearFlags = CameraClearFlags.SolidColor;
            UICamera.backgroundColor = Color.black;
            // A negative near plane lets UI placed in front of or behind the camera's plane still
            // render, since the canvas sits at planeDistance 0.
            UICamera.nearClipPlane = -100;
            UICamera.farClipPlane = 100;
            UICamera.depth = 10;
            // Narrow screens get a taller view: at 4:3 the ratio is about 1.333 and
            // orthographicSize becomes 15 / 1.333 = 11.25, while 16:9 (1.777) is at least 1.5 and
            // keeps 10.
            float ratio = 1.0f * Screen.width / Screen.height;
            if (ratio < 1.5f)
            {
                UICamera.orthographicSize = 15.0f / ratio;
            }
            else
            {
                UICamera.orthographicSize = 10f;
            }

            uguiRootCanvas = new GameObject("UGUIRootCanvas");
            uguiRootCanvas.layer = LayerMask.NameToLayer("UI");
            Canvas canvas = uguiRootCanvas.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = UICamera;
            canvas.pixelPerfect = true;
            canvas.planeDistance = 0;
            // UI is laid out for 960x640; Expand scales by the smaller of the width and height
            // factors so the whole reference area stays visible.
            CanvasScaler canvasScaler = uguiRootCanvas.AddComponent<CanvasScaler>();
            canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvasScaler.referenceResolution = new Vector2(960, 640);
            canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            uguiRootCanvas.AddComponent<UnityEngine.UI.GraphicRaycaster>();
        }

        private void Start()
        {
            StartCoroutine(Init());
        }

        /// <summary>
        /// Loads the background panel, reads the package's GameDefine.txt and the persistent
        /// version files into Global, chooses whether stale persistent resources must be wiped,
        /// builds the progress panel, then either opens test mode or starts CheckUpdate. A version
        /// file that exists but yields no entries ends the coroutine with yield break, so no update
        /// check starts.
        /// </summary>
        private IEnumerator Init()
        {
            AssetBundle loadedBundle;
            // LoadExternalText prefers a downloaded copy under persistent Resources over the
            // packaged one. Each bundle opened here stays loaded in assetBundleList until the
            // cleanup loop near the end of Init.
            WWW bundleWww = LoadExternalText("Atlas/UpdateWorkerBg.assetbundle");
            assetBundleList.Add(bundleWww);
            // In a coroutine started by StartCoroutine, yielding a WWW suspends until that request
            // has finished.
            yield return bundleWww;
            if (!string.IsNullOrEmpty(bundleWww.error))
            {
                ApmLog(1001, bundleWww.error);
            }
            loadedBundle = bundleWww.assetBundle;

            bundleWww = LoadExternalText("UI/Update/PanelUpdateBg.assetbundle");
            assetBundleList.Add(bundleWww);
            yield return bundleWww;
            if (!string.IsNullOrEmpty(bundleWww.error))
            {
                ApmLog(1001, bundleWww.error);
            }
            UnityEngine.Object go = bundleWww.assetBundle.LoadAsset("PanelUpdateBg");
            if (go)
            {
                GameObject fillBg = Instantiate(go) as GameObject;
                if (fillBg)
                {
                    // worldPositionStays false keeps the prefab's local layout relative to the
                    // canvas instead of its world placement.
                    fillBg.transform.SetParent(uguiRootCanvas.transform, false);                    
                }
                else {
                    ApmLog(1001, "PanelUpdateBg 实例化失败");
                }
            }
            // Yields one frame before the version files are read.
            yield return 0;

            // GameDefine.txt is read only from the package. Its Key=Value lines become global
            // configuration; a missing key turns into an empty string through GetCfgValue.
            www = LoadStreamingAssets(VersionInfoFolder + "GameDefine.txt");
            yield return www;
            // Waits frame by frame until the request is done or has an error, so GetVersionInfo
            // reads a finished request.
            while (!www.isDone && string.IsNullOrEmpty(www.error))
            {
                yield return null;
            }
            // GetVersionInfo consumes and disposes www, and records any failure reason in wwwErr.
            Dictionary<string, string> gameDefineVersionInfo = GetVersionInfo();
            if (gameDefineVersionInfo == null)
            {
                ApmLog(1002, wwwErr);
            }
            Global.Dic["UpdateUrl"] = GetCfgValue(gameDefineVersionInfo, "UpdateUrl");
            Global.appVersion = GetCfgValue(gameDefineVersionInfo, "Version");
            Global.Dic["LocalBigVersion"] = GetCfgValue(gameDefineVersionInfo, "BigVersion");
            Global.gameDefineServerlistUrl = GetCfgValue(gameDefineVersionInfo, "ServerlistUrl");
            Global.Dic["GameDefineIdentifer"] = GetCfgValue(gameDefineVersionInfo, "Identifer");
            Global.Dic["GameDefineSDKName"] = GetCfgValue(gameDefineVersionInfo, "SDKName");
            Global.Dic["GameDefineLang"] = GetCfgValue(gameDefineVersionInfo, "Lang");
            Global.Dic["GameDefineIsSmallPkg"] = GetCfgValue(gameDefineVersionInfo, "IsSmallPkg");
            Global.Dic["LocalSmallVersion"] = GetCfgValue(gameDefineVersionInfo, "SmallVersion");
            Global.Dic["IsGpPkg"] = GetCfgValue(gameDefineVersionInfo, "IsGpPkg");            

            LogBuildIn("更新地址:" + Global.Dic["UpdateUrl"]);
            LogBuildIn("包内版本号:" + Global.appVersion);
            LogBuildIn("包内大包版本号:" + Global.Dic["LocalBigVersion"]);
            LogBuildIn("服务器列表地址:" + Global.gameDefineServerlistUrl);
            LogBuildIn("版本内小版本表地址:" + Global.Dic["LocalSmallVersion"]);

            // AppVersion.txt records which package version the persistent resources belong to;
            // CheckRes rewrites it on every run.
            if (IsExists(VersionInfoFolder + "AppVersion.txt"))
            {
                www = LoadPersistentData(VersionInfoFolder + "AppVersion.txt");
                yield return www;
                while (!www.isDone && string.IsNullOrEmpty(www.error))
                {
                    yield return null;
                }
                Dictionary<string, string> appVersionInfo = GetVersionInfo();
                // A readable but empty or failed file stops Init here, after reporting code 1003.
                if (appVersionInfo == null || appVersionInfo.Count == 0)
                {
                    ApmLog(1003, wwwErr);
                    yield break;
                }
                string appVersion = GetCfgValue(appVersionInfo, "Version");
                Global.Dic["SdAppVersion"] = appVersion;
                LogBuildIn("资源版本版本号:" + appVersion);

                // Example: the package is 1.3.0 but AppVersion.txt says 1.2.0 and
                // GameDefineIsSmallPkg is "0", so VersionInfo, TempDownload and Resources are
                // emptied. Otherwise files downloaded for the old package would keep overriding
                // the new package's files through LoadExternalText. Small packages, marked "1",
                // keep their downloads.
                if ((string.IsNullOrEmpty(appVersion) || appVersion != Global.appVersion) &&
                    Global.Dic["GameDefineIsSmallPkg"].ToString() == "0")
                {
                    ClearVersionInfo();
                }
            }
            else
            {
                LogBuildIn("资源版本版本号:首次打开");
                ClearVersionInfo();
            }
            // CurrentVersion.txt is written by CheckRes after an update completes; without it the
            // current version is taken to be the package version.
            if (IsExists(VersionInfoFolder + "CurrentVersion.txt"))
            {
                www = LoadPersistentData(VersionInfoFolder + "CurrentVersion.txt");
                yield return www;
                while (!www.isDone && string.IsNullOrEmpty(www.error))
                {
                    yield return null;
                }
                Dictionary<string, string> currentVersionInfo = GetVersionInfo();
                if (currentVersionInfo == null || currentVersionInfo.Count == 0)
                {
                    ApmLog(1004, wwwErr);
                    yield break;
                }

                Global.currentVersion = GetCfgValue(currentVersionInfo, "Version");
                LogBuildIn("当前版本号:" + Global.currentVersion);
            }
            else
            {
                Global.currentVersion = Global.appVersion;
                LogBuildIn("当前版本号:首次打开," + Global.currentVersion);
            }
            // The small version defaults to "0" until CheckRes writes CurrentSmallVersion.txt.
            if (IsExists(VersionInfoFolder + "CurrentSmallVersion.txt"))
            {
                www = LoadPersistentData(VersionInfoFolder + "CurrentSmallVersion.txt");
                yield return www;
                while (!www.isDone && string.IsNullOrEmpty(www.error))
                {
                    yield return null;
                }
                Dictionary<string, string> currentSmallVersionInfo = GetVersionInfo();
                if (currentSmallVersionInfo == null || currentSmallVersionInfo.Count == 0)
                {
                    ApmLog(1004, wwwErr);
                    yield break;
                }
                Global.Dic["currentSmallVersion"] = GetCfgValue(currentSmallVersionInfo, "SmallVersion");
                LogBuildIn("当前小版本号:" + Global.Dic["currentSmallVersion"]);
            }
            else
            {
                Global.Dic["currentSmallVersion"] = "0";
                LogBuildIn("当前小版本号:首次打开," + Global.Dic["currentSmallVersion"]);
            }
            Dictionary<string, string> outsideDic = new Dictionary<string, string>();
            // The persistent FileList.txt exists after any completed update; otherwise the
            // package's list is used. Lines carrying a third field are also copied into outsideDic
            // by GetVersionInfo.
            if (IsExists(VersionInfoFolder + "FileList.txt"))
            {
                www = LoadPersistentData(VersionInfoFolder + "FileList.txt");
            }
            else
            {
                www = LoadStreamingAssets(VersionInfoFolder + "FileList.txt");
            }
            yield return www;
            while (!www.isDone && string.IsNullOrEmpty(www.error))
            {
                yield return null;
            }
            // Both dictionaries go into Global.Dic; CheckRes later skips every key found in
            // OutsideDic.
            Dictionary<string, string> localVersionDic = GetVersionInfo(outsideDic);
            Global.Dic["LocalVersionDic"] = localVersionDic;
            Global.Dic["OutsideDic"] = outsideDic;

            if (Global.Dic["LocalVersionDic"] == null)
            {
                ApmLog(1005, wwwErr);
            }

            // FileSize.txt maps file names to byte sizes and is chosen the same way as
            // FileList.txt.
            if (IsExists(VersionInfoFolder + "FileSize.txt"))
            {
                www = LoadPersistentData(VersionInfoFolder + "FileSize.txt");
            }
            else
            {
                www = LoadStreamingAssets(VersionInfoFolder + "FileSize.txt");
            }
            yield return www;
            while (!www.isDone && string.IsNullOrEmpty(www.error))
            {
                yield return null;
            }
            Global.Dic["LocalFileSizeDic"] = GetVersionInfo();
            if (Global.Dic["LocalFileSizeDic"] == null)
            {
                ApmLog(1006, wwwErr);
            }

            bundleWww = LoadExternalText("Atlas/UpdateWorker.assetbundle");
            assetBundleList.Add(bundleWww);
            yield return bundleWww;
            if (!string.IsNullOrEmpty(bundleWww.error))
            {
                ApmLog(1007, bundleWww.error);
            }
            loadedBundle = bundleWww.assetBundle;

            bundleWww = LoadExternalText("AtlasAlpha/UpdateWorker_a.assetbundle");
            assetBundleList.Add(bundleWww);
            yield return bundleWww;
            if(!string.IsNullOrEmpty(bundleWww.error))
            {
                ApmLog(1007, bundleWww.error);
            }
            // The alpha texture and the SpriteETC shader loaded here are handed to
            // SetAlphaSpriteShader when the progress panel is built.
            Texture2D alphaTex = bundleWww.assetBundle.mainAsset as Texture2D;

            bundleWww = LoadExternalText("Shader/SpriteETC.assetbundle");
            assetBundleList.Add(bundleWww);
            yield return bundleWww;
            if (!string.IsNullOrEmpty(bundleWww.error))
            {
                ApmLog(1007, bundleWww.error);
            }
            Shader spriteETC = bundleWww.assetBundle.mainAsset as Shader;

            // The noVersion flag only suppresses the cache-busting query, which
            // LoadStreamingAssets adds only on the web player.
            bundleWww = LoadExternalText("Font/Normal.assetbundle", true);
            assetBundleList.Add(bundleWww);
            yield return bundleWww;
            if (!string.IsNullOrEmpty(bundleWww.error))
            {
                ApmLog(1007, bundleWww.error);
            }
            loadedBundle = bundleWww.assetBundle;

            bundleWww = LoadExternalText("UI/Update/PanelUpdate.assetbundle");
            assetBundleList.Add(bundleWww);
            yield return bundleWww;
            if (!string.IsNullOrEmpty(bundleWww.error))
            {
                ApmLog(1007, bundleWww.error);
            }
            go = bundleWww.assetBundle.LoadAsset("PanelUpdate");
            if (go)
            {
                GameObject bg = Instantiate(go) as GameObject;
                if (bg)
                {
                    Transform t = bg.transform;
                    try
                    {
                        // All lookups share one try block: the first missing child stops the
                        // remaining lookups and is reported with 1007. Fields left null are
                        // tolerated, because Update and ShowTip check for null.
                        SetAlphaSpriteShader(bg, spriteETC, alphaTex);
                        t.SetParent(uguiRootCanvas.transform, false);
                        imgProgress = t.Find("imgPgBar/imgProgress").GetComponent<Image>();
                        imgCircle = t.Find("imgCircle").GetComponent<Image>();
                        txtProgress = t.Find("imgPgBar/txtProgress").GetComponent<Text>();
                        txtLog = t.Find("txtMsg").GetComponent<Text>();
                        txtTotalDownloadSize = t.Find("txtTotalProgress").GetComponent<Text>();
                        txtCurrentDownloadSize = t.Find("txtTotalDetailProgress").GetComponent<Text>();
                        txtVersion = t.Find("txtVersion").GetComponent<Text>();
                        goTip = t.Find("PanelTip").gameObject;
                    }
                    catch(Exception e)
                    {
                        ApmLog(1007, e.Message);
                    }
                    
                    // The stop button starts hidden, with ForceStopDownload as its handler.
                    btnStopDownload = t.Find("btnStopDownload").GetComponent<Button>();
                    if (btnStopDownload)
                    {
                        btnStopDownload.gameObject.SetActive(false);
                        btnStopDownload.onClick.AddListener(ForceStopDownload);
                    }
                }
                else
                {
                    ApmLog(1007, "PanelUpdate 实例化失败");
                }
            } else
            {
                ApmLog(1007, "PanelUpdate 为空");
            }
            // Shows the version in effect after the persistent files were read, not the server's
            // latest.
            if (txtVersion)
            {
                txtVersion.text = "Current Version:" + Global.currentVersion;
            }

            // Unload(false) frees the bundle data but keeps objects already loaded from it, such
            // as the instantiated panels, the font, the shader and the alpha texture.
            for(int i = 0; i < assetBundleList.Count; i++)
            {
                assetBundleList[i].assetBundle.Unload(false);
                assetBundleList[i].Dispose();
            }
            assetBundleList.Clear();
            yield return new WaitForSeconds(0.5f);

            // After the half-second pause, input at that moment decides the path: five or more
            // touches, or A, D and G held together, open the keypad drawn by OnGUI instead of
            // starting CheckUpdate.
            if (Input.touchCount >= 5 || (Input.GetKey(KeyCode.A) &&
                    Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.G)))
            {
                isTestMode = true;
            }
            else
            {
                StartCoroutine(CheckUpdate());
            }
        }

        /// <summary>
        /// Fetches the server's Version.txt and VersionCheckDic.txt, writes the server version
        /// fields into Global.Dic, and, when CheckDiffFileList reports a difference, also fetches
        /// the server FileList and FileSize for that version. It then hands over to InitAndroidSdk.
        /// </summary>
        private IEnumerator CheckUpdate()
        {
            string updateUrl = Global.Dic["UpdateUrl"].ToString();
            // With update skipped or no URL, the server fields are filled from local data, with
            // small version 0 and an empty patch and update mode.
            if (skipUpdate || string.IsNullOrEmpty(updateUrl))
            {
                Global.Dic["ServerVersion"] = Global.currentVersion;
                Global.Dic["ServerBigVersion"] = Global.Dic["LocalBigVersion"];
                Global.Dic["ServerSmallVersion"] = "0";
                Global.Dic["ServerVersionPatch"] = string.Empty;
                Global.Dic["UpdateMode"] = string.Empty;
            }
            else
            {
                Dictionary<string, string> updateInfo = null;
                LOG("Checking version update...");
                // Manual pumping: each frame MoveNext advances DownloadText by one yield. Current
                // is a WWW or null while the request runs, neither of which casts to a dictionary,
                // so the loop ends only on the parsed result. The id query from GetExpiresTime
                // changes every second, which makes each URL unique.
                IEnumerator versionDownload = DownloadText(updateUrl + "Version.txt?id=" + GetExpiresTime(), GetVersionInfo, 1008);
                while (updateInfo == null)
                {
                    versionDownload.MoveNext();
                    updateInfo = versionDownload.Current as Dictionary<string, string>;
                    yield return null;
                }
                // The test update address switches to the Prepare* keys of the same Version.txt
                // rather than to another URL.
                Global.Dic["ServerVersion"] = GetCfgValue(updateInfo, useTestUpdateUrl ? "PrepareVersion" : "Version");
                Global.Dic["ServerBigVersion"] = GetCfgValue(updateInfo, useTestUpdateUrl ? "PrepareBigVersion" : "BigVersion");
                Global.Dic["iOSUpdateAddress"] = GetCfgValue(updateInfo, "iOSUpdateAddress");
                Global.Dic["ServerSmallVersion"] = GetCfgValue(updateInfo, useTestUpdateUrl ? "PrepareSmallVersion" : "SmallVersion");
                Global.Dic["ServerVersionPatch"] = GetCfgValue(updateInfo, useTestUpdateUrl ? "PreparePatchVersion" : "PatchVersion");
                Global.Dic["UpdateMode"] = GetCfgValue(updateInfo, "UpdateMode");
                usingHttpsRes = !string.IsNullOrEmpty(GetCfgValue(updateInfo, "UsingHttpsRes")) &&
                                    GetCfgValue(updateInfo, "UsingHttpsRes") == "1";
            }
            LogBuildIn("最新版本号：" + Global.Dic["ServerVersion"]);
            LogBuildIn("最新大包版本号：" + Global.Dic["ServerBigVersion"]);
            LogBuildIn("大包资源号：" + Global.Dic["ServerVersionPatch"]);

            Dictionary<string, string> outsideDic_check = new Dictionary<string, string>();
            Dictionary<string, string> checkDic = null;
            // VersionCheckDic is fetched in every case, skipped updates included; entries with a
            // third field land in outside_check, stored as VersionCheckServerlistDic.
            IEnumerator checkDownload = DownloadText(updateUrl + "VersionCheckDic.txt?id=" + GetExpiresTime(), GetVersionInfo, 1009, null, outsideDic_check);
            while (checkDic == null)
            {
                checkDownload.MoveNext();
                checkDic = checkDownload.Current as Dictionary<string, string>;
                yield return null;
            }
            Global.Dic["VersionCheckDic"] = checkDic;
            Global.Dic["VersionCheckServerlistDic"] = outsideDic_check;
            Global.Dic["UsingHttpsRes"] = usingHttpsRes ? "1" : "0";
            if (!useTestUpdateUrl && !skipUpdate)
            {
                // Example: the package version is 1.2.0 and VersionCheckDic has 1.2.0=1.1.9, so
                // the server version becomes 1.1.9 with the local big version and small version 0.
                // Without a match, a positive PanelHall.CompareVersion of package against server
                // pins the server version to the current one.
                if (checkDic.ContainsKey(Global.appVersion) && !string.IsNullOrEmpty(checkDic[Global.appVersion]))
                {
                    Global.Dic["ServerVersion"] = checkDic[Global.appVersion];
                    Global.Dic["ServerBigVersion"] = Global.Dic["LocalBigVersion"];
                    Global.Dic["ServerSmallVersion"] = "0";
                    LogBuildIn("VersionCheckDic匹配：包内" + Global.appVersion + "-->" + checkDic[Global.appVersion]);
                }
                else if (PanelHall.CompareVersion(Global.appVersion, Global.Dic["ServerVersion"] as string) > 0)
                {
                    Global.Dic["ServerVersion"] = Global.currentVersion;
                    Global.Dic["ServerBigVersion"] = Global.Dic["LocalBigVersion"];
                    Global.Dic["ServerSmallVersion"] = "0";
                    LogBuildIn("包内版本号大于最新版本号：ServerVersion改为" + Global.currentVersion);
                }                
            }

            // When versions differ, the lists come from the version's own folder, for example
            // UpdateUrl + "1.2.4/VersionInfo/FileList.txt?id=…". OutsideDic is replaced by the
            // server list's outside entries.
            if (CheckDiffFileList())
            {
                string serverVersion = Global.Dic["ServerVersion"].ToString();
                Dictionary<string, string> outsideDic_VersionDic = new Dictionary<string, string>();
                Dictionary<string, string> serverVersionDic = null;
                IEnumerator fileListDownload = DownloadText(updateUrl + serverVersion + "/" + VersionInfoFolder + "FileList.txt?id=" + GetExpiresTime(), GetVersionInfo, 1010, null, outsideDic_VersionDic);
                while (serverVersionDic == null)
                {
                    fileListDownload.MoveNext();
                    serverVersionDic = fileListDownload.Current as Dictionary<string, string>;
                    yield return null;
                }
                Global.Dic["ServerVersionDic"] = serverVersionDic;
                Global.Dic["OutsideDic"] = outsideDic_VersionDic;

                Dictionary<string, string> serverFileSizeDic = null;
                fileListDownload = DownloadText(updateUrl + serverVersion + "/" + VersionInfoFolder + "FileSize.txt?id=" + GetExpiresTime(), GetVersionInfo, 1011);
                while (serverFileSizeDic == null)
                {
                    fileListDownload.MoveNext();
                    serverFileSizeDic = fileListDownload.Current as Dictionary<string, string>;
                    yield return null;
                }
                Global.Dic["ServerFileSizeDic"] = serverFileSizeDic;
            }
            else
            {
                // No difference: the server dictionaries are the same objects as the local ones,
                // so CheckRes finds no changed CRC.
                Global.Dic["ServerVersionDic"] = Global.Dic["LocalVersionDic"];
                Global.Dic["ServerFileSizeDic"] = Global.Dic["LocalFileSizeDic"];
            }
            // InitAndroidSdk calls into the Android activity and then starts CheckRes.
            InitAndroidSdk();
        }

        private void LoadMainAssembly()
        {
            StartCoroutine(LoadClientAssembly());
        }

        /// <summary>
        /// Returns true when server version folders must be fetched. Example: current 1.2.3 with
        /// small version 4 against server 1.2.3 with small version 5 gives true, as does any server
        /// version ending in 999. A changed big version gives false unless the 999 rule applies,
        /// leaving CheckRes to its store-update branches.
        /// </summary>
        private bool CheckDiffFileList()
        {
            string serverVersion = Global.Dic["ServerVersion"].ToString();
            string serverSmallVersion = Global.Dic["ServerSmallVersion"].ToString();
            string currentSmallVersion = Global.Dic["currentSmallVersion"].ToString();
            if (serverVersion.EndsWith("999"))
            {
                return true;
            }
            return !IsBigVersionChanged() &&
                (((Global.currentVersion != serverVersion ||
                   (!string.IsNullOrEmpty(serverSmallVersion) && Global.currentVersion == serverVersion && currentSmallVersion != serverSmallVersion)) &&
                  !string.IsNullOrEmpty(serverVersion)) ||
                 IsSmallPkgFirstRun());
        }

        /// <summary>
        /// False when either big version is empty, so a missing BigVersion key never triggers a
        /// full-package prompt.
        /// </summary>
        private bool IsBigVersionChanged()
        {
            string localBigVersion = Global.Dic["LocalBigVersion"].ToString();
            string serverBigVersion = Global.Dic["ServerBigVersion"].ToString();
            return !string.IsNullOrEmpty(localBigVersion) && !string.IsNullOrEmpty(serverBigVersion) && localBigVersion != serverBigVersion;
        }

        /// <summary>
        /// Applies an update. It builds the lists of changed and missing files, asks for
        /// confirmation when the download is large, downloads into TempDownload with CRC checks,
        /// copies into Resources, rewrites FileList, FileSize and the version files, and then
        /// launches the client assembly. serverVersionDic overrides Global.Dic["ServerVersionDic"]
        /// when given, as AfterCheckUpdate does.
        /// </summary>
        private IEnumerator CheckRes(Dictionary<string, string> serverVersionDic = null)
        {
            currentTotalSize = 0;
            string updateUrl = Global.Dic["UpdateUrl"].ToString();
            Dictionary<string, string> localVersionDic = Global.Dic["LocalVersionDic"] as Dictionary<string, string>;
            Dictionary<string, string> outsideDic = Global.Dic.ContainsKey("OutsideDic") ? Global.Dic["OutsideDic"] as Dictionary<string, string> : null;
            string serverVersion = Global.Dic["ServerVersion"].ToString();
            string serverSmallVersion = Global.Dic["ServerSmallVersion"].ToString();
            string serverVersionPatch = Global.Dic["ServerVersionPatch"].ToString();
            if (serverVersionDic == null)
            {
                serverVersionDic = Global.Dic["ServerVersionDic"] as Dictionary<string, string>;
            }
            try
            {
                CreateDir(VersionInfoFolder);
                // Writing AppVersion.txt first makes the next Init's package-version comparison
                // match; a write failure is reported once with 1012 and does not stop the update.
                File.WriteAllText(PersistentDataPath + VersionInfoFolder + "AppVersion.txt", "Version=" + Global.appVersion);
            }
            catch (Exception e)
            {
                ApmLogOnce(1012, e.Message);
            }

            if (CheckDiffFileList())
            {
                // Base percentage for the progress display while lists are prepared.
                currentTotalSize = 8;
                Dictionary<string, string> serverFileSizeDic = null;
                // CheckUpdate normally cached the server sizes already; they are downloaded here
                // only when absent.
                if (!Global.Dic.ContainsKey("ServerFileSizeDic"))
                {
                    IEnumerator sizeDownload = DownloadText(updateUrl + serverVersion + "/" + VersionInfoFolder + "FileSize.txt?id=" + GetExpiresTime(), GetVersionInfo, 1011);
                    while (serverFileSizeDic == null)
                    {
                        sizeDownload.MoveNext();
                        serverFileSizeDic = sizeDownload.Current as Dictionary<string, string>;
                        yield return null;
                    }
                    Global.Dic["ServerFileSizeDic"] = serverFileSizeDic;
                }
                else
                {
                    serverFileSizeDic = Global.Dic["ServerFileSizeDic"] as Dictionary<string, string>;
                }

                currentTotalSize = 9;
                int patchLength = 0;
                // int.Parse throws on a non-numeric UpdateMode, so that value must be a plain
                // integer or empty.
                if (Global.Dic.ContainsKey("UpdateMode") && !string.IsNullOrEmpty(Global.Dic["UpdateMode"].ToString()))
                {
                    updateMode = int.Parse(Global.Dic["UpdateMode"].ToString());
                }
                // Patch mode fetches UpdateUrl + patch version + "/patch/VersionInfo/FileList.txt"
                // and "/patch/meta.txt". Their CRCs are merged into the local list, so files the
                // .dat supplies are not also downloaded one by one.
                if (updateMode == 1 && IsSmallPkgFirstRun())
                {
                    patchMode = 1;
                    Dictionary<string, string> patchFileList = null;
                    IEnumerator patchListDownload = DownloadText(updateUrl + serverVersionPatch + "/" + productVersionPrefix + "/" + VersionInfoFolder + "FileList.txt?id=" + GetExpiresTime(), GetVersionInfo, 1011);
                    while (patchFileList == null)
                    {
                        patchListDownload.MoveNext();
                        patchFileList = patchListDownload.Current as Dictionary<string, string>;
                        yield return null;
                    }

                    Dictionary<string, string> patchMeta = null;
                    IEnumerator metaDownload = DownloadText(updateUrl + serverVersionPatch + "/" + productVersionPrefix + "/meta.txt?id=" + GetExpiresTime(), GetVersionInfo, 1011);
                    while (patchMeta == null)
                    {
                        metaDownload.MoveNext();
                        patchMeta = metaDownload.Current as Dictionary<string, string>;
                        yield return null;
                    }
                    // meta.txt must contain a Length key holding the .dat size in bytes; it is
                    // added to the total shown to the user.
                    patchLength = int.Parse(patchMeta["Length"]);
                    foreach (KeyValuePair<string, string> pair in patchFileList)
                    {
                        // localVersionDic is the same object held in
                        // Global.Dic["LocalVersionDic"], so the merge is visible there too.
                        localVersionDic[pair.Key] = pair.Value;
                    }
                }

                List<string> downloadList = new List<string>();
                List<string> updateList = new List<string>();
                // updateList holds every key whose server CRC differs from the local one, and
                // files listed in outsideDic are skipped entirely. downloadList is the subset not
                // already in TempDownload with the right CRC, so files left by an interrupted run
                // are reused yet still copied into Resources.
                foreach (KeyValuePair<string, string> pair in serverVersionDic)
                {
                    if (outsideDic == null || !outsideDic.ContainsKey(pair.Key))
                    {
                        string localCrc = localVersionDic.ContainsKey(pair.Key) ? localVersionDic[pair.Key] : null;
                        if (localCrc != pair.Value)
                        {
                            updateList.Add(pair.Key);
                            if (!IsExists(TempDownloadFolder + pair.Key) ||
                                GetFileCrc(File.ReadAllBytes(PersistentDataPath + TempDownloadFolder + pair.Key)) != pair.Value)
                            {
                                downloadList.Add(pair.Key);
                            }
                        }
                    }
                }

                currentTotalSize = 10;
                // Unknown or unparsable sizes count as 0 bytes.
                int totalSize = 0;
                for (int i = 0; i < downloadList.Count; i++)
                {
                    int size = 0;
                    if (serverFileSizeDic.ContainsKey(downloadList[i]))
                    {
                        int.TryParse(serverFileSizeDic[downloadList[i]], out size);
                    }
                    totalSize += size;
                }
                totalSize += patchLength;
                // Integer division first: 3,145,728 bytes gives 3072 KB, which is at least 1024,
                // so "3" MB is shown. 700,000 bytes gives 683 KB, and 900 bytes gives 0, raised to
                // 1 KB by Mathf.Max.
                float showSize = Mathf.Max(1, totalSize / 1024);
                string sizeUnit = "KB";
                if (showSize >= 1024f)
                {
                    showSize /= 1024f;
                    sizeUnit = "MB";
                }
                string networkTip = "";
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    networkTip = "You are using WiFi now.\n";
                }
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    networkTip = "You are using mobile network (2G/3G/4G) now. Are you sure you want to consume data to update resources?\n";
                }

                // A small package's first run over WiFi downloads without asking; the tip panel is
                // hidden directly.
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork && IsSmallPkgFirstRun())
                {
                    LogBuildIn("小包且第一次通过wifi下载资源，开始更新");
                    loadedCloseCause = LoadedCloseCause.Confirm;
                    goTip.SetActive(false);
                }
                else if (totalSize > 2097152)
                {
                    // Only updates over 2,097,152 bytes (2 MB) reach this branch and its
                    // confirmation dialog; smaller ones fall to the silent branch below.
                    LOG("Obtain update log");
                    www = LoadUrl(updateUrl + serverVersion + "/UpdateLog.txt?id=" + GetExpiresTime());
                    yield return www;
                    while (!www.isDone && string.IsNullOrEmpty(www.error))
                    {
                        yield return null;
                    }
                    string updateLog = "";
                    // The update log may be served as a bundle whose main asset is a TextAsset, or
                    // as plain text.
                    if (www.assetBundle != null && www.assetBundle.mainAsset is TextAsset)
                    {
                        updateLog = (www.assetBundle.mainAsset as TextAsset).text;
                    }
                    else if (!string.IsNullOrEmpty(www.text))
                    {
                        updateLog = www.text;
                    }
                    if (www.assetBundle != null)
                    {
                        www.assetBundle.Unload(false);
                    }
                    www.Dispose();
                    www = null;

                    LOG("Confirm to download");
                    // Singleline lets the tag span newlines. For a small package's first run only
                    // the text inside <smallpkgtip> is shown; otherwise the tagged block is
                    // removed.
                    Regex smallPkgTipRegex = new Regex("<smallpkgtip>(.*)</smallpkgtip>", RegexOptions.Singleline);
                    Match smallPkgTip = smallPkgTipRegex.Match(updateLog);
                    if (smallPkgTip.Success && IsSmallPkgFirstRun())
                    {
                        updateLog = smallPkgTip.Groups[1].Value;
                    }
                    updateLog = smallPkgTipRegex.Replace(updateLog, "");
                    // ShowTip's showCancel defaults to false, so this dialog shows only the OK
                    // button.
                    ShowTip(string.Format(networkTip + "The latest version is " + serverVersion + ". You need to download approximately {0}{1}\n\n{2}",
                            showSize.ToString("0.##"), sizeUnit, updateLog),
                        OnDownloadConfirm, OnDownloadCancel);
                    // Cancel quits the application; Confirm falls through to the download.
                    while (loadedCloseCause == LoadedCloseCause.Waiting)
                    {
                        yield return null;
                    }
                    if (loadedCloseCause == LoadedCloseCause.Cancel)
                    {
                        LOG("Download cancelled by user");
                        Application.Quit();
                        yield break;
                    }
                }
                else
                {
                    LogBuildIn("更新包小于1024K，开始静默更新");
                    loadedCloseCause = LoadedCloseCause.Confirm;
                }

                LOG("Downloading...");
                showDownloadSize = true;
                // From here the percentage is 10 + 88 * downloaded KB / total KB, computed in
                // Update.
                totalDownloadSize = totalSize / 1024;
                currentTotalSize = 10;
                currentSize = 0;
                currentCnt = 0;
                totalCnt = downloadList.Count;
                LogBuildIn("待下载数量:" + totalCnt);
                // The .dat is downloaded whole into memory without a CRC check and unpacked by
                // ProcessData into TempDownload. Every file then found there joins updateList so
                // it is copied into Resources.
                if (patchMode == 1)
                {
                    byte[] patchData = null;
                    IEnumerator patchDownload = DownloadText(updateUrl + serverVersionPatch + "/" + productVersionPrefix + "/" + serverVersionPatch + ".dat", GetBytes, 1013);
                    totalCnt++;
                    fileSize = patchLength / 1024;
                    while (patchData == null)
                    {
                        patchDownload.MoveNext();
                        patchData = patchDownload.Current as byte[];
                        yield return null;
                    }
                    ProcessData(patchData, patchData.Length);
                    foreach (string file in Directory.GetFiles(PersistentDataPath + TempDownloadFolder, "*", SearchOption.AllDirectories))
                    {
                        string fileName = file.Replace(PersistentDataPath + TempDownloadFolder, "");
                        if (!updateList.Contains(fileName))
                        {
                            updateList.Add(fileName);
                        }
                    }
                    currentCnt++;
                    currentSize += patchLength / 1024;
                }

                // Each file is fetched from the server version folder with its expected CRC, so
                // DownloadText retries until the bytes match or the user gives up.
                for (int i = 0; i < downloadList.Count; i++)
                {
                    if (serverFileSizeDic.ContainsKey(downloadList[i]))
                    {
                        int.TryParse(serverFileSizeDic[downloadList[i]], out fileSize);
                    }
                    // fileSize in KB lets Update add the in-flight fraction: a 400 KB file at
                    // progress 0.5 adds 200 KB.
                    fileSize /= 1024;
                    currentFile = downloadList[i];
                    byte[] fileData = null;
                    IEnumerator fileDownload = DownloadText(updateUrl + serverVersion + "/" + downloadList[i], GetBytes, 1013, serverVersionDic[downloadList[i]]);
                    while (fileData == null)
                    {
                        fileDownload.MoveNext();
                        fileData = fileDownload.Current as byte[];
                        yield return null;
                    }
                    // Files land in TempDownload first; nothing in Resources changes until all
                    // downloads finish.
                    WriteFile(TempDownloadFolder + downloadList[i], fileData);
                    currentCnt++;
                    int downloadedSize = 0;
                    if (serverFileSizeDic.ContainsKey(downloadList[i]))
                    {
                        int.TryParse(serverFileSizeDic[downloadList[i]], out downloadedSize);
                    }
                    currentSize += downloadedSize / 1024;
                }

                currentTotalSize = 98;
                if (btnStopDownload != null)
                {
                    btnStopDownload.gameObject.SetActive(false);
                }
                fileSize = 0;
                showDownloadSize = false;
                LOG("Downloaded");
                LOG("Integrate Resources");
                // The copy overwrites existing files; a source missing from TempDownload is only
                // logged. Any exception ends the copy loop, is reported once with 1015, and the
                // run continues.
                try
                {
                    for (int i = 0; i < updateList.Count; i++)
                    {
                        string srcFile = PersistentDataPath + TempDownloadFolder + updateList[i];
                        string destFile = PersistentDataPath + ResourcesFolder + updateList[i];
                        CreateDir(ResourcesFolder + updateList[i]);
                        if (File.Exists(srcFile))
                        {
                            File.Copy(srcFile, destFile, true);
                            LogBuildIn("资源整合", "拷贝" + srcFile + "到" + destFile);
                        }
                        else
                        {
                            LogBuildIn("", srcFile);
                        }
                    }
                }
                catch (Exception e)
                {
                    ApmLogOnce(1015, e.Message);
                }

                LOG("Save file list", PersistentDataPath + VersionInfoFolder + "FileList.txt");
                StringBuilder fileListBuilder = new StringBuilder();
                // The saved FileList keeps outside entries marked with a third field, the format
                // GetVersionInfo reads back on the next Init.
                foreach (KeyValuePair<string, string> pair in serverVersionDic)
                {
                    if (outsideDic.ContainsKey(pair.Key))
                    {
                        fileListBuilder.AppendLine(pair.Key + "=" + pair.Value + "=outside");
                    }
                    else
                    {
                        fileListBuilder.AppendLine(pair.Key + "=" + pair.Value);
                    }
                }
                StringBuilder fileSizeBuilder = new StringBuilder();
                foreach (KeyValuePair<string, string> pair in serverFileSizeDic)
                {
                    fileSizeBuilder.AppendLine(pair.Key + "=" + pair.Value);
                }
                // The file lists are written before the version ids, and all of it before
                // TempDownload is deleted. A run stopped before the end leaves the old
                // CurrentVersion.txt and the temporary files, so the next run recomputes
                // downloadList and reuses whatever already matches.
                try
                {
                    File.WriteAllText(PersistentDataPath + VersionInfoFolder + "FileList.txt", fileListBuilder.ToString());
                    File.WriteAllText(PersistentDataPath + VersionInfoFolder + "FileSize.txt", fileSizeBuilder.ToString());
                    LOG("Save version ID", serverVersion);
                    Global.currentVersion = serverVersion;
                    Global.Dic["currentSmallVersion"] = serverSmallVersion;
                    File.WriteAllText(PersistentDataPath + VersionInfoFolder + "CurrentVersion.txt", "Version=" + serverVersion);
                    File.WriteAllText(PersistentDataPath + VersionInfoFolder + "CurrentSmallVersion.txt", "SmallVersion=" + serverSmallVersion);
                }
                catch (Exception e)
                {
                    ApmLogOnce(1016, e.Message);
                }

                try
                {
                    LOG("Delete temporary download catalog");
                    DeleteDir(TempDownloadFolder);
                    // Files listed locally but absent from the server list are deleted from
                    // Resources, so stale overrides stop shadowing packaged files.
                    foreach (string key in localVersionDic.Keys)
                    {
                        if (!serverVersionDic.ContainsKey(key) && IsExists(ResourcesFolder + key))
                        {
                            File.Delete(PersistentDataPath + ResourcesFolder + key);
                            LogBuildIn("删除过期资源", PersistentDataPath + ResourcesFolder + key);
                        }
                    }
                }
                catch (Exception e)
                {
                    ApmLogOnce(1017, e.Message);
                }
                // Fresh copies become the local lists, so later changes to the server dictionaries
                // do not alter them.
                Global.Dic["LocalVersionDic"] = new Dictionary<string, string>(serverVersionDic);
                Global.Dic["LocalFileSizeDic"] = new Dictionary<string, string>(serverFileSizeDic);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer && IsBigVersionChanged())
            {
                LOG("Waiting to confirm to update full package");
                // On iPhone with a changed big version, resources are not patched; the update log
                // is shown with a button that opens the store address from Version.txt.
                www = LoadUrl(updateUrl + serverVersion + "/UpdateLog.txt?id=" + GetExpiresTime());
                yield return www;
                while (!www.isDone && string.IsNullOrEmpty(www.error))
                {
                    yield return null;
                }
                string updateLog = "";
                if (www.assetBundle != null && www.assetBundle.mainAsset is TextAsset)
                {
                    updateLog = (www.assetBundle.mainAsset as TextAsset).text;
                }
                else if (!string.IsNullOrEmpty(www.text))
                {
                    updateLog = www.text;
                }
                if (www.assetBundle != null)
                {
                    www.assetBundle.Unload(false);
                }
                www.Dispose();
                www = null;

                // The OK handler only opens the URL, so the coroutine keeps polling
                // loadedCloseCause after it.
                loadedCloseCause = LoadedCloseCause.Waiting;
                string updateAddress = "";
                if (Global.Dic.ContainsKey("iOSUpdateAddress") && Global.Dic["iOSUpdateAddress"] != null)
                {
                    updateAddress = Global.Dic["iOSUpdateAddress"].ToString();
                }
                else
                {
                    LOG("Update link is null");
                    yield break;
                }
                ShowTip(string.Format("Latest version {0}, tap Update to update on AppStore\nPlease tap the <color='#FFEC8B'>Update</color> button at the bottom of the page to refresh if update isn't shown\n\n{1}", serverVersion, updateLog),
                    () => Application.OpenURL(updateAddress), null);
                while (loadedCloseCause == LoadedCloseCause.Waiting)
                {
                    yield return null;
                }
            }
            else if (Application.platform == RuntimePlatform.Android && IsBigVersionChanged())
            {
                LOG("Waiting to confirm to update full package");
                www = LoadUrl(updateUrl + serverVersion + "/UpdateLog.txt?id=" + GetExpiresTime());
                yield return www;
                while (!www.isDone && string.IsNullOrEmpty(www.error))
                {
                    yield return null;
                }
                string updateLog = "";
                if (www.assetBundle != null && www.assetBundle.mainAsset is TextAsset)
                {
                    updateLog = (www.assetBundle.mainAsset as TextAsset).text;
                }
                else if (!string.IsNullOrEmpty(www.text))
                {
                    updateLog = www.text;
                }
                if (www.assetBundle != null)
                {
                    www.assetBundle.Unload(false);
                }
                www.Dispose();
                www = null;

                loadedCloseCause = LoadedCloseCause.Waiting;
                string googleAddress = "";
                // The Android store address is read from Global.Dic["googleEnAddress"]; when it is
                // absent the coroutine ends without launching the client.
                if (Global.Dic.ContainsKey("googleEnAddress") && Global.Dic["googleEnAddress"] != null)
                {
                    googleAddress = Global.Dic["googleEnAddress"].ToString();
                }
                else
                {
                    LOG("Google update address is null");
                    yield break;
                }
                ShowTip(string.Format("Latest version {0}, tap Update to update on Google Play Store\n\n{1}", serverVersion, updateLog),
                    () => Application.OpenURL(googleAddress), null);
                while (loadedCloseCause == LoadedCloseCause.Waiting)
                {
                    yield return null;
                }
            }
            else
            {
                // No update needed; an empty server version ends the coroutine without launching
                // the client.
                if (string.IsNullOrEmpty(serverVersion))
                {
                    LOG("Error while obtaining the latest version ID");
                    yield break;
                }
                LOG("Already the latest version");
            }
            // Reached only when no branch above ended the coroutine.
            currentTotalSize = 99;
            LoadMainAssembly();
        }

        /// <summary>
        /// Loads Client.dll.bytes, preferring a downloaded copy, from either a bundle TextAsset or
        /// raw bytes, loads it as an assembly and attaches its Driver type to a new GameObject.
        /// This instance is then torn down.
        /// </summary>
        private IEnumerator LoadClientAssembly()
        {
            WWW dllWww = LoadExternalText("Managed/Client.dll.bytes");
            yield return dllWww;
            while (!dllWww.isDone && string.IsNullOrEmpty(dllWww.error))
            {
                yield return null;
            }
            byte[] dllBytes;
            if (dllWww.assetBundle != null && dllWww.assetBundle.mainAsset is TextAsset)
            {
                dllBytes = (dllWww.assetBundle.mainAsset as TextAsset).bytes;
            }
            else
            {
                dllBytes = dllWww.bytes;
            }
            // The logged CRC identifies which copy of the assembly was loaded.
            LogBuildIn("主程序集加载完毕：" + GetFileCrc(dllBytes));
            Assembly clientAssembly = Assembly.Load(dllBytes);
            if (clientAssembly != null)
            {
                // With throwOnError true, GetType throws instead of returning null when the
                // assembly has no top-level type named Driver.
                Type driverType = clientAssembly.GetType("Driver", true);
                GameObject driver = new GameObject("Driver");
                driver.AddComponent(driverType);
                // Destruction is delayed by one second, so the final 100% and the launch message
                // stay on screen that long.
                DestroySelf();
                currentTotalSize = 100;
                LOG("Launching the game...Please wait.");
                if (dllWww.assetBundle != null)
                {
                    dllWww.assetBundle.Unload(false);
                }
            }
            else
            {
                LogError("主程序集解析失败", "");
                ApmLog(1018, "主程序集解析失败 " + GetFileCrc(dllBytes));
            }
        }

        /// <summary>
        /// A small package counts as first run until CheckRes writes CurrentVersion.txt after its
        /// first completed update.
        /// </summary>
        private bool IsSmallPkgFirstRun()
        {
            return Global.Dic.ContainsKey("GameDefineIsSmallPkg") &&
                Global.Dic["GameDefineIsSmallPkg"].ToString() == "1" &&
                !IsExists(VersionInfoFolder + "CurrentVersion.txt");
        }

        /// <summary>
        /// Alternative launch that loads the scene named Driver additively instead of loading the
        /// assembly from bytes.
        /// </summary>
        private void LaunchGame()
        {
            LOG("Launching the game...Please wait.");
            Application.LoadLevelAdditive("Driver");
            DestroySelf();
        }

        /// <summary>
        /// Calls methods on the current Android activity in a fixed order, sets client parameters,
        /// then starts CheckRes directly.
        /// </summary>
        private void InitAndroidSdk()
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Gives the activity this GameObject's name.
            activity.Call("setAndroidCallbackUnityObjectName", gameObject.name);
            // true.ToString() sends the string "True".
            activity.Call("setDebug", true.ToString());
            activity.Call("checkUpdate");
            activity.Call("OpenLog");
            activity.Call("StartLoadingLog");
            SetClientParams();
            StartCoroutine(CheckRes(null));
        }

        /// <summary>
        /// Receives a string message and starts another CheckRes pass with the server list stored
        /// in Global.Dic.
        /// </summary>
        private void AndroidCheckUpdate(string msg)
        {
            LogBuildIn("【SDK回调】AndroidCheckUpdate", msg);
            StartCoroutine(CheckRes(null));
        }

        /// <summary>
        /// Copies device and version details into static fields of a Java class; any exception is
        /// swallowed, so a missing class leaves the fields unset.
        /// </summary>
        private void SetClientParams()
        {
            try
            {
                AndroidJavaClass clientParams = new AndroidJavaClass("com.ensdk.unity.ClientParams");
                clientParams.SetStatic<string>("did", SystemInfo.deviceUniqueIdentifier);
                clientParams.SetStatic<string>("device_name", SystemInfo.deviceModel);
                clientParams.SetStatic<string>("game_version", Global.currentVersion);
                clientParams.SetStatic<string>("os", SystemInfo.operatingSystem);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Re-checks resources with a list that forces the two managed dll files to the server CRC.
        /// When the persistent resources belong to another package version, it first deletes every
        /// file in Resources whose CRC does not match the server list.
        /// </summary>
        private void AfterCheckUpdate()
        {
            string sdAppVersion = Global.Dic.ContainsKey("SdAppVersion")?Global.Dic["SdAppVersion"].ToString():null;
            Dictionary<string, string> localVersionDic = Global.Dic["LocalVersionDic"] as Dictionary<string, string>;
            Dictionary<string, string> serverVersionDic = Global.Dic["ServerVersionDic"] as Dictionary<string, string>;
            Dictionary<string, string> tempVersionDic = new Dictionary<string, string>(localVersionDic);

            // tempVersionDic becomes CheckRes's server list, so among keys matching their local
            // CRCs only these two entries can differ. The server list must contain both keys, or
            // the indexer throws KeyNotFoundException.
            tempVersionDic["Managed/Client.dll.bytes"] = serverVersionDic["Managed/Client.dll.bytes"];    // 强制更新
            tempVersionDic["Managed/UpdateWorker.dll.bytes"] = serverVersionDic["Managed/UpdateWorker.dll.bytes"];  // 强制更新

            // Verification runs when AppVersion.txt was missing or named another package version.
            if (string.IsNullOrEmpty(sdAppVersion) || sdAppVersion != Global.appVersion)
            {
                LOG("Verify local resources");               

                try
                {
                    string[] fileList = new string[0];
                    if (Directory.Exists(PersistentDataPath + ResourcesFolder))
                    {
                        fileList = Directory.GetFiles(PersistentDataPath + ResourcesFolder, "*", SearchOption.AllDirectories);
                    }

                    // The loop runs synchronously within one frame, so Update only ever displays
                    // the last status text it sets.
                    for (int i = 0; i < fileList.Length; i++)
                    {
                        wwwLog = "Verify local resources(" + i + "/" + fileList.Length + ")";
                        // Normalising separators makes the prefix strip work, since
                        // PersistentDataPath is built with forward slashes; "…/Resources/UI/a.ab"
                        // becomes "UI/a.ab".
                        fileList[i] = fileList[i].Replace('\\', '/');
                        string fileName = fileList[i].Replace(PersistentDataPath + ResourcesFolder, "");

                        // Files the server list does not name are deleted as well as files whose
                        // CRC differs.
                        if ((!serverVersionDic.ContainsKey(fileName) || serverVersionDic[fileName] != GetFileCrc(File.ReadAllBytes(fileList[i]))))
                        {
                            File.Delete(fileList[i]);
                            LogBuildIn("校验删除：" + fileList[i]);                            
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any error during verification empties the whole Resources folder, so every
                    // file is fetched again.
                    RemoveDir(ResourcesFolder);
                    LogError("本地校验出错，资源全部清除", "", e.ToString());
                }
            }
            StartCoroutine(CheckRes(tempVersionDic));
        }

        /// <summary>
        /// Draws the test-mode keypad or menu only while isTestMode is set.
        /// </summary>
        private void OnGUI()
        {
            if (!isTestMode)
            {
                return;
            }
            // Maps the 960x640 layout to the screen; at 1920x1080 it scales by 2 horizontally and
            // 1.6875 vertically.
            GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 960f, Screen.height / 640f, 1f));
            GUILayout.Space(30);
            // The keypad shows until the CRC of an entered code equals this fixed string; the menu
            // replaces it after that.
            if (curPass != "927F9E58")
            {
                GUILayout.BeginHorizontal();
                GUILayout.Space(120);
                if (GUILayout.Button("7", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "7";
                }

                if (GUILayout.Button("8", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "8";
                }

                if (GUILayout.Button("9", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "9";
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Space(120);
                if (GUILayout.Button("4", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "4";
                }

                if (GUILayout.Button("5", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "5";
                }

                if (GUILayout.Button("6", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "6";
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Space(120);
                if (GUILayout.Button("1", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "1";
                }

                if (GUILayout.Button("2", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "2";
                }

                if (GUILayout.Button("3", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "3";
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Space(120);
                if (GUILayout.Button("0", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass += "0";
                }


                if (GUILayout.Button("Clear", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    Pass = "";
                }

                if (GUILayout.Button("Enter", GUILayout.Height(80), GUILayout.Width(80)))
                {
                    // Only the CRC of the typed digits is kept, and the digits are cleared on
                    // every Enter.
                    curPass = GetFileCrc(Encoding.UTF8.GetBytes(Pass));
                    Pass = "";
                }

                GUILayout.EndHorizontal();
            }
            else
            {
                GUILayout.BeginHorizontal();
                GUILayout.Space(120);
                GUILayout.BeginVertical();
                // Clearing isTestMode hides this GUI and starts the CheckUpdate that Init skipped;
                // Skip Update and the test address must be chosen before this button to take
                // effect.
                if (GUILayout.Button("Quit from Test Mode", GUILayout.Height(80)))
                {
                    isTestMode = false;
                    StartCoroutine(CheckUpdate());
                }
                if (GUILayout.Button("Skip Update", GUILayout.Height(80)))
                {
                    skipUpdate = true;
                }

                if (GUILayout.Button("Clear SD Card", GUILayout.Height(80)))
                {
                    // With no argument, RemoveDir empties the entire persistent data folder.
                    RemoveDir();
                }

                if (GUILayout.Button("Open all logs", GUILayout.Height(80)))
                {
                    Global.Dic["OpenAllLog"] = true;
                }

                if (GUILayout.Button("Use test update address", GUILayout.Height(80)))
                {
                    useTestUpdateUrl = true;
                }
                if (GUILayout.Button("Use test server list", GUILayout.Height(80)))
                {
                    Global.useDebugServerlistUrl = true;
                }
                GUILayout.EndVertical();
                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Refreshes the progress texts, bar and spinner each frame from the shared counters and
        /// the current request.
        /// </summary>
        private void Update()
        {
            float p = www == null ? 1 : www.progress;
            // The local variable shadows the field: finished KB plus the in-flight fraction of the
            // current file.
            int currentSize = this.currentSize + (int)(fileSize * p);
            // Example: base 10, 2,500 KB of 10,000 KB gives 10 + 88 * 2500 / 10000 = 32%.
            // Finishing reaches 98, the value CheckRes sets once downloads end.
            int percent = this.currentTotalSize + (showDownloadSize && totalDownloadSize > 0 ? 88 * currentSize / totalDownloadSize : 0);
            if (txtCurrentDownloadSize != null)
            {
                txtCurrentDownloadSize.text = string.Format("Downloading: {0}KB/{1}KB  ({2}/{3})", currentSize, totalDownloadSize, currentCnt, totalCnt);
            }
            if (txtTotalDownloadSize != null)
            {
                txtTotalDownloadSize.text = percent + "%";
            }
            if (imgProgress != null)
            {
                // The bar shows the current request only, not the overall download.
                imgProgress.fillAmount = p;
            }
            if (txtProgress != null)
            {
                txtProgress.text = (int)(p * 100) + "%";
            }
            if (txtLog != null)
            {
                txtLog.text = wwwLog;
            }

            // Spins at 360 degrees per second while any download size is recorded.
            if(imgCircle != null && this.currentSize + fileSize > 0)
            {
                imgCircle.rectTransform.Rotate(0f, 0f, -360 * Time.deltaTime, Space.Self);
            }
        }

        /// <summary>
        /// Removes the event system at once; the camera, the canvas and this object go after one
        /// second.
        /// </summary>
        private void DestroySelf()
        {
            if (goEventSystem != null)
            {
                Destroy(goEventSystem);
            }
            if (UICamera.gameObject != null)
            {
                Destroy(UICamera.gameObject, 1f);
            }
            if (uguiRootCanvas != null)
            {
                Destroy(uguiRootCanvas, 1f);
            }
            Destroy(gameObject, 1f);
        }

        /// <summary>
        /// Shows the tip panel with a message and optional button handlers. It returns false when
        /// the panel was not found in Init, in which case nothing is shown and no handler is
        /// attached.
        /// </summary>
        private bool ShowTip(string msg, UnityAction onOk, UnityAction onCancel, bool showCancel = false, string okText = "", string cancelText = "")
        {
            if (goTip == null)
            {
                return false;
            }
            goTip.SetActive(true);
            Transform tipTrans = goTip.transform;
            Transform textTrans = tipTrans.Find("background/Scroll/Text");
            if (textTrans != null)
            {
                Text txtMsg = textTrans.GetComponent<Text>();
                if (txtMsg != null)
                {
                    txtMsg.text = msg;
                }
            }
            Transform okTrans = tipTrans.Find("background/btnOk");
            if (okTrans != null)
            {
                Button btnOk = okTrans.GetComponent<Button>();
                if (btnOk != null)
                {
                    if (onOk != null)
                    {
                        // AddListener adds to the handlers already on the button; earlier calls'
                        // handlers are not removed.
                        btnOk.onClick.AddListener(onOk);
                    }
                    if (!string.IsNullOrEmpty(okText))
                    {
                        okTrans.Find("Text").GetComponent<Text>().text = okText;
                    }
                }
            }
            Transform cancelTrans = tipTrans.Find("background/btnCancel");
            if (cancelTrans != null)
            {
                Button btnCancel = cancelTrans.GetComponent<Button>();
                if (btnCancel != null)
                {
                    if (onCancel != null)
                    {
                        btnCancel.onClick.AddListener(onCancel);
                    }
                    if (!string.IsNullOrEmpty(cancelText))
                    {
                        cancelTrans.Find("Text").GetComponent<Text>().text = cancelText;
                    }
                    // The cancel button is hidden unless showCancel is true.
                    btnCancel.gameObject.SetActive(showCancel);
                }
            }
            return true;
        }

        /// <summary>
        /// Starts a request, switched to https when the server asked for it.
        /// </summary>
        private WWW LoadUrl(string url)
        {
            if (usingHttpsRes)
            {
                url = url.Replace("http://", "https://");
            }
            LogBuildIn("开始下载：" + url);
            return new WWW(url);
        }

        private IEnumerator DownloadText(string url, Func<Dictionary<string, string>, object> parser, int apmCode = 0, string crc = null, Dictionary<string, string> outsideDic = null)
        {
            string realUrl = url;
            LogBuildIn("开始安全下载：" + realUrl);
            object result = null;
            string errorMsg = "";
            for (int retry = 0; retry < 3; retry++)
            {
                // Only the first attempt may use https; later attempts clear usingHttpsRes for the
                // rest of the session and report the switch once through ApmLog.
                if (usingHttpsRes && retry == 0)
                {
                    realUrl = url.Replace("http://", "https://");
                }
                else
                {
                    bool wasHttps = usingHttpsRes;
                    usingHttpsRes = false;
                    if (wasHttps)
                    {
                        ApmLog(apmCode, "文件多次下载失败 " + url.Replace("http://", "https://") + " " + errorMsg);
                    }
                }
                // After a recorded CRC mismatch, an id query with the server small version is
                // added to a URL that lacks one, making the request differ from the cached one.
                if (!string.IsNullOrEmpty(errorMsg) && errorMsg.Contains("fileCRC") && !realUrl.Contains("?id="))
                {
                    realUrl = realUrl + "?id=" + Global.Dic["ServerSmallVersion"].ToString();
                }
                www = new WWW(realUrl);
                yield return www;
                while (!www.isDone && string.IsNullOrEmpty(www.error))
                {
                    yield return null;
                }

                // The parser reads the www assigned above; GetBytes and GetVersionInfo return null
                // on error, on an unfinished request or, for GetVersionInfo, on empty text, which
                // counts as a failed attempt.
                result = parser(outsideDic);
                if (result != null)
                {
                    // Results that are not byte arrays, or calls without a CRC, are accepted
                    // without verification.
                    if (crc == null || !(result is byte[]))
                    {
                        break;
                    }
                    string fileCrc = GetFileCrc((byte[])result);
                    if (crc == fileCrc)
                    {
                        break;
                    }
                    LogBuildIn(string.Format("校验失败{0} SerCRC:{1} fileCRC:{2} {3}", retry + 1, crc, fileCrc, url));
                    if (apmCode != 0)
                    {
                        string crcError = string.Format("Verification failed {0} SerCRC:{1} fileCRC:{2} {3}", retry + 1, crc, fileCrc, url);
                        // Removing the message before appending it keeps identical messages from
                        // repeating across attempts.
                        errorMsg = errorMsg.Replace(crcError, "");
                        errorMsg += crcError;
                    }
                }
                else
                {
                    LogBuildIn("下载失败" + (retry + 1) + " " + url);
                    try
                    {
                        // The DNS answer for the host is added to the error text for the report; a
                        // lookup failure adds a shorter note instead.
                        string host = new Uri(url).Host;
                        IPAddress[] addresses = Dns.GetHostAddresses(host);
                        string[] ips = new string[addresses.Length];
                        for (int i = 0; i < ips.Length; i++)
                        {
                            ips[i] = addresses[i].ToString();
                        }
                        string dnsError = string.Format("Download failed, url:{0}，DNS {1} is analyzed as {2}", url, host, string.Join(";", ips));
                        errorMsg = errorMsg.Replace(dnsError, "");
                        errorMsg += dnsError;
                    }
                    catch
                    {
                        string dnsError = string.Format("Analyze address {0} error:\n", url);
                        errorMsg = errorMsg.Replace(dnsError, "");
                        errorMsg += dnsError;
                    }
                }

                // After the third attempt the user is asked whether to retry.
                if (retry >= 2)
                {
                    loadedCloseCause = LoadedCloseCause.Waiting;
                    if (apmCode != 0 && !hasWwwErr.ContainsKey(url))
                    {
                        errorMsg += wwwErr;
                        ApmLog(apmCode, "文件多次下载失败 " + url + " " + errorMsg);
                        hasWwwErr.Add(url, true);
                    }
                    ShowTip("Failed to download files for several times. Please double check your network. Do you want to retry?",
                        OnRetryConfirm, OnRetryQuit, false, "Retry", "Quit");
                    while (loadedCloseCause == LoadedCloseCause.Waiting)
                    {
                        yield return null;
                    }
                    if (loadedCloseCause == LoadedCloseCause.Confirm)
                    {
                        // Set to -1 so the loop's increment restarts at attempt 0 with a clean
                        // error text and the original URL.
                        retry = -1;
                        errorMsg = "";
                        realUrl = url;
                    }
                    else if (loadedCloseCause == LoadedCloseCause.Cancel)
                    {
                        Application.Quit();
                    }
                }
            }
            // The final yield hands the parsed result to the caller's pumping loop.
            yield return result;
        }

        /// <summary>
        /// Example: "UI/Update/PanelUpdate.assetbundle" loads the persistent Resources copy when it
        /// exists and the packaged one otherwise; this is how downloaded files take effect.
        /// </summary>
        private WWW LoadExternalText(string path, bool noVersion = false)
        {
            if (path.IndexOf('\\') != -1)
            {
                path = path.Replace("\\", "/");
            }
            if (IsExists(ResourcesFolder + path))
            {
                return LoadPersistentData(ResourcesFolder + path);
            }
            return LoadStreamingAssets(path, noVersion);
        }

        private WWW LoadStreamingAssets(string path, bool noVersion = false)
        {
            if (path.IndexOf('\\') != -1)
            {
                path = path.Replace("\\", "/");
            }
            // A time-based query is added only on the web player and only when noVersion is false.
            string url = StreamingAssetsUrl + path + (Application.isWebPlayer && !noVersion ? "?v=" + GetExpiresTime() : "");
            LogBuildIn("开始包内加载", url);
            return new WWW(url);
        }

        private WWW LoadPersistentData(string path)
        {
            if (path.IndexOf('\\') != -1)
            {
                path = path.Replace("\\", "/");
            }
            string url = PersistentDataUrl + path;
            LogBuildIn("开始SD加载", url);
            return new WWW(url);
        }

        /// <summary>
        /// Parser for binary downloads: takes the bytes of a finished, error-free request and
        /// always disposes and clears www, so each request can be parsed once. outsideDic is
        /// ignored.
        /// </summary>
        private byte[] GetBytes(Dictionary<string, string> outsideDic)
        {
            if (www == null)
            {
                return null;
            }
            byte[] bytes;
            if (!string.IsNullOrEmpty(www.error) || !www.isDone)
            {
                LogError("加载失败", www.url, www.error);
                bytes = null;
            }
            else
            {
                bytes = www.bytes;
            }
            www.Dispose();
            www = null;
            return bytes;
        }

        private Dictionary<string, string> GetVersionInfo(Dictionary<string, string> outsideDic = null)
        {
            if (www == null)
            {
                return null;
            }
            string content = "";
            wwwErr = "";
            if (!string.IsNullOrEmpty(www.error) || !www.isDone)
            {
                LogError("加载失败", www.url, www.error);
                wwwErr = www.error;
                if (www.assetBundle != null)
                {
                    // On failure Unload(true) also destroys objects loaded from the bundle;
                    // success below uses Unload(false).
                    www.assetBundle.Unload(true);
                }
                www.Dispose();
                www = null;
                return null;
            }
            if (www.assetBundle != null && www.assetBundle.mainAsset is TextAsset)
            {
                content = (www.assetBundle.mainAsset as TextAsset).text;
            }
            else if (!string.IsNullOrEmpty(www.text))
            {
                content = www.text;
            }
            else
            {
                LogError("资源内容不是文本", www.url);
                wwwErr = "Resources are not text" + www.url;
                if (www.assetBundle != null)
                {
                    www.assetBundle.Unload(true);
                }
                www.Dispose();
                www = null;
                return null;
            }

            Dictionary<string, string> versionInfo = new Dictionary<string, string>();
            // Splitting on both \r and \n and dropping empty entries accepts CRLF files and skips
            // blank lines.
            string[] lines = content.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                // Values cannot contain '='; "a=b=c" splits into three fields.
                string[] keyValue = lines[i].Split('=');
                if (keyValue.Length != 0)
                {
                    // Example: "UI/a.ab=1A2B=outside" stores "1A2B" under UI/a.ab in outsideDic;
                    // with any other third field, that third field is stored instead.
                    if (outsideDic != null && keyValue.Length >= 3)
                    {
                        if (keyValue[2] == "outside")
                        {
                            outsideDic[keyValue[0]] = keyValue[1];
                        }
                        else
                        {
                            outsideDic[keyValue[0]] = keyValue[2];
                        }
                    }
                    // On a duplicate key the first value wins and wwwErr records a warning; a line
                    // without '=' maps its key to "".
                    if (!versionInfo.ContainsKey(keyValue[0]))
                    {
                        versionInfo.Add(keyValue[0], keyValue.Length > 1 ? keyValue[1] : "");
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("[Warning]有重复键值配置项 url:{0} key:{1}", www.url, keyValue[0]));
                        wwwErr = string.Format("[Warning]Repeated key configuration url:{0} key:{1}", www.url, keyValue[0]);
                    }
                }
            }
            if (www.assetBundle != null)
            {
                www.assetBundle.Unload(false);
            }
            www.Dispose();
            www = null;
            // An empty result is treated like a failure, so DownloadText retries an empty file.
            if (versionInfo.Count == 0)
            {
                return null;
            }
            return versionInfo;
        }

        /// <summary>
        /// Returns "" for a missing key; cfg itself must not be null.
        /// </summary>
        private string GetCfgValue(Dictionary<string, string> cfg, string key)
        {
            if (cfg.ContainsKey(key))
            {
                return cfg[key];
            }
            return "";
        }

        /// <summary>
        /// Writes under the persistent data path, creating parent folders first; failures are
        /// reported once with code 1014 and not rethrown.
        /// </summary>
        private void WriteFile(string path, byte[] bytes)
        {
            try
            {
                CreateDir(path);
                File.WriteAllBytes(PersistentDataPath + path, bytes);
            }
            catch (Exception e)
            {
                ApmLogOnce(1014, e.Message);
            }
        }

        /// <summary>
        /// Checks files only; a folder at the path returns false.
        /// </summary>
        private static bool IsExists(string path)
        {
            return File.Exists(PersistentDataPath + path);
        }

        /// <summary>
        /// Creates the parent folder of a file path: "Resources/UI/a.ab" creates …/Resources/UI.
        /// </summary>
        private void CreateDir(string path)
        {
            string dir = Path.GetDirectoryName(PersistentDataPath + path);
            if (dir != null && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Deletes the folder itself, recursively; errors are only logged.
        /// </summary>
        private void DeleteDir(string path)
        {
            try
            {
                path = PersistentDataPath + path;
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception e)
            {
                LogError("删除路径失败", path, e.ToString());
            }
        }

        /// <summary>
        /// Empties the folder but keeps it; an empty path empties the whole persistent data folder.
        /// Exceptions are not caught here.
        /// </summary>
        private void RemoveDir(string path = "")
        {
            path = PersistentDataPath + path;
            if (!Directory.Exists(path))
            {
                return;
            }
            foreach (string dir in Directory.GetDirectories(path))
            {
                Directory.Delete(dir, true);
            }
            foreach (string file in Directory.GetFiles(path))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Empties version information, temporary downloads and downloaded resources, leaving the
        /// package files as the only source.
        /// </summary>
        private void ClearVersionInfo()
        {
            LOG("App package version has changed. Clear version information and temporary download catalog.");
            RemoveDir(VersionInfoFolder);
            RemoveDir(TempDownloadFolder);
            LOG("Clear resource catalog");
            RemoveDir(ResourcesFolder);
        }

        /// <summary>
        /// Console-only logging; unlike LOG it leaves the on-screen status alone.
        /// </summary>
        private void LogBuildIn(string msg, string detail = "")
        {
            Debug.Log(DateTime.Now.ToString("HH:mm:ss ") + "【UpdateWorker】" + msg + " " + detail + "\n");
        }

        /// <summary>
        /// Logs and also sets the status line Update shows, with the detail appended after two
        /// spaces when given.
        /// </summary>
        private void LOG(string msg, string detail = "")
        {
            Debug.Log(DateTime.Now.ToString("HH:mm:ss ") + "【UpdateWorker】" + msg + " " + detail + "\n");
            if (string.IsNullOrEmpty(detail))
            {
                wwwLog = msg;
                return;
            }
            wwwLog = msg + "  " + detail;
        }

        private void LogError(string msg, string detail, string stack = "")
        {
            Debug.LogError(DateTime.Now.ToString("HH:mm:ss ") + "【UpdateWorker】" + msg + " " + detail + "\n" + stack);
            wwwLog = msg + "  " + detail;
        }

        /// <summary>
        /// Standard reflected CRC-32 table for polynomial 0xEDB88320, the one used by zip; each
        /// entry is its index run through eight shift-and-xor steps.
        /// </summary>
        private static uint[] GenerateCRCTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0u; i < 256u; i++)
            {
                uint crc = i;
                for (int j = 0; j < 8; j++)
                {
                    if (crc % 2u == 0u)
                    {
                        crc >>= 1;
                    }
                    else
                    {
                        crc = (crc >> 1) ^ 0xEDB88320u;
                    }
                }
                table[i] = crc;
            }
            return table;
        }

        private static uint GetCRC32(byte[] bytes)
        {
            uint crc = uint.MaxValue;
            for (int i = 0; i < bytes.Length; i++)
            {
                // Processes one byte per step: the low byte of the running CRC xor the input byte
                // selects the table entry.
                crc = crcTable[(crc & 255u) ^ bytes[i]] ^ (crc >> 8);
            }
            // Starting at all ones and inverting at the end give the standard check value:
            // "123456789" hashes to CBF43926.
            return ~crc;
        }

        /// <summary>
        /// "X" gives uppercase hex without leading zeros, so 0x00ABCDEF becomes "ABCDEF"; CRC
        /// strings in the version lists are compared as text in this form.
        /// </summary>
        private static string GetFileCrc(byte[] bytes)
        {
            return GetCRC32(bytes).ToString("X");
        }

        /// <summary>
        /// Formats msg only when arguments are given, so a message containing braces but no
        /// arguments is sent as is. It logs to the console and posts on a new background thread
        /// without waiting.
        /// </summary>
        public static void ApmLog(int code, string msg = "", params object[] args)
        {
            if (args.Length > 0)
            {
                msg = string.Format(msg, args);
            }
            Debug.Log(string.Format("APM Log[{0}]: {1}", code, msg));
            if (string.IsNullOrEmpty(logUrl))
            {
                return;
            }
            new Thread(new ParameterizedThreadStart(SendApm)).Start(BuildApmParams(code, msg));
        }

        /// <summary>
        /// Sends each code at most once per process; later messages with the same code reach only
        /// the console, whatever their text.
        /// </summary>
        public static void ApmLogOnce(int code, string msg = "", params object[] args)
        {
            if (args.Length > 0)
            {
                msg = string.Format(msg, args);
            }
            Debug.Log(string.Format("APM Log[{0}]: {1}", code, msg));
            if (string.IsNullOrEmpty(logUrl))
            {
                return;
            }
            if (_logHasSend.ContainsKey(code))
            {
                return;
            }
            _logHasSend.Add(code, true);
            new Thread(new ParameterizedThreadStart(SendApm)).Start(BuildApmParams(code, msg));
        }

        /// <summary>
        /// Form body beginning with '&amp;'; values are appended as given.
        /// </summary>
        private static string BuildApmParams(int code, string msg)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("&server_id=0");
            builder.Append("&uid=0");
            builder.Append("&log_time=");
            // Seconds since the Unix epoch in UTC, truncated to int.
            builder.Append((int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
            builder.Append("&code=");
            builder.Append(code);
            builder.Append("&code_msg=");
            builder.Append(msg);
            builder.Append("&did=");
            builder.Append(SystemInfo.deviceUniqueIdentifier);
            builder.Append("&device=");
            builder.Append(device);
            builder.Append("&device_name=");
            builder.Append(SystemInfo.deviceModel);
            builder.Append("&game_version=");
            builder.Append(Global.currentVersion);
            builder.Append("&os=");
            builder.Append(SystemInfo.operatingSystem);
            builder.Append("&os_version=");
            builder.Append("&Mno=");
            builder.Append("&Nm=");
            builder.Append(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "Wifi" : "Data");
            return builder.ToString();
        }

        /// <summary>
        /// Runs on the background thread. Only WebException is handled: on a name-resolution
        /// failure the report is retried through an address obtained by an HTTP DNS query, and a
        /// follow-up report with code 1204 describes the failure.
        /// </summary>
        private static void SendApm(object data)
        {
            try
            {
                PostApm(data.ToString());
            }
            catch (WebException e)
            {
                Debug.Log("尝试DNS重连! 状态值: " + e.Status);
                // Compares the status by its enum name.
                if (e.Status.ToString().Equals("NameResolutionFailure"))
                {
                    string ip = GetIpByDns("apm-collector.example");
                    if (!ip.Equals("0"))
                    {
                        Debug.Log("获取到DNS重连IP: " + ip);
                        // Used as a proxy on port 80, the resolved address receives the request
                        // with the full URL, so no local DNS lookup of the host is needed.
                        PostApm(data.ToString(), new WebProxy(ip, 80));
                    }
                    PostApm(BuildApmParams(1204, string.Format("ip:{0} status:{1} msg:{2}", ip, e.Status, e.Message)));
                }
            }
        }

        /// <summary>
        /// Synchronous POST with a 3-second timeout; the response body is ignored and the response
        /// closed.
        /// </summary>
        private static void PostApm(string data, WebProxy proxy = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(logUrl);
            request.Method = "POST";
            request.Timeout = 3000;
            if (proxy != null)
            {
                request.Proxy = proxy;
            }
            request.ContentType = "application/x-www-form-urlencoded";
            // Sends the body at once instead of waiting for a 100 Continue reply.
            request.ServicePoint.Expect100Continue = false;
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            request.ContentLength = bytes.Length;
            Stream requestStream = request.GetRequestStream();
            requestStream.Write(bytes, 0, bytes.Length);
            requestStream.Close();
            WebResponse response = request.GetResponse();
            response.Close();
        }

        /// <summary>
        /// Resolves a host through an HTTP DNS query and returns the first semicolon-separated
        /// answer if it looks like a dotted IPv4 address. It returns "0" for any other reply, an
        /// exception or a host name of one character or less.
        /// </summary>
        private static string GetIpByDns(string host)
        {
            string ip;
            string dnsUrl = "http://119.29.29.29/d?dn=";
            Regex ipRegex = new Regex("((2[0-4]\\d|25[0-5]|[01]?\\d\\d?)\\.){3}(2[0-4]\\d|25[0-5]|[01]?\\d\\d?)");
            try
            {
                dnsUrl = host.Length > 1 ? dnsUrl + host : "";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(dnsUrl);
                request.Method = "GET";
                request.Timeout = 5000;
                WebResponse response = request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string content = reader.ReadToEnd();
                string[] ips = content.Split(';');
                reader.Close();
                response.Close();
                ip = ipRegex.IsMatch(ips[0]) ? ips[0] : "0";
            }
            catch
            {
                return "0";
            }
            return ip;
        }

        /// <summary>
        /// Gives each Image whose sprite texture name contains '_' and whose shader is UI/Default
        /// or UI/SpriteETC a new material built from the given shader, with the separate alpha
        /// texture bound to _AlphaTex. Inactive children are included.
        /// </summary>
        private static void SetAlphaSpriteShader(GameObject go, Shader shader, Texture2D alphaTex)
        {
            Transform trans = go.transform;
            foreach (Image image in trans.GetComponentsInChildren<Image>(true))
            {
                if (!image.sprite || !image.sprite.texture)
                {
                    return;
                }
                string[] nameParts = image.sprite.texture.name.Split('_');
                if (nameParts.Length < 2)
                {
                    return;
                }
                string shaderName = image.materialForRendering.shader.name;
                if (shaderName == "UI/Default" || shaderName == "UI/SpriteETC")
                {
                    Material material = new Material(shader);
                    material.SetTexture("_AlphaTex", alphaTex);
                    image.material = material;
                }
            }
        }

        /// <summary>
        /// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds since year 1 for now
        /// plus one day; the value changes every second and makes each query string unique.
        /// </summary>
        private static long GetExpiresTime()
        {
            DateTime now = DateTime.Now;
            DateTime expires = now.AddDays(1d);
            return expires.ToUniversalTime().Ticks / 10000000L;
        }

        /// <summary>
        /// Little-endian: the bytes 0x34, 0x12, 0x00, 0x00 give 0x1234 = 4660.
        /// </summary>
        public int ReadInt(byte[] bytes)
        {
            return bytes[0] + (bytes[1] << 8) + (bytes[2] << 16) + (bytes[3] << 24);
        }

        /// <summary>
        /// Splits a stream of records, each a 4-byte little-endian length followed by that many
        /// payload bytes, and passes every complete payload to SaveFile. State kept in fields lets
        /// a record or its header span calls. Example: 0E 00 00 00 followed by 14 bytes reads
        /// length 14 and saves one file.
        /// </summary>
        public bool ProcessData(byte[] data, int dataLength)
        {
            int offset = 0;
            while (offset < dataLength)
            {
                LogBuildIn("process 1cnt:" + offset + "dataLength:" + dataLength);
                // When part of a header was cached by the previous call, only the missing 4 -
                // headerCachedLength bytes are taken from this input.
                if (remainFileSize == 0 && dataLength - offset >= 4)
                {
                    int headerLength = 4 - headerCachedLength;
                    Array.Copy(data, offset, headerBuffer, headerCachedLength, headerLength);
                    remainFileSize = ReadInt(headerBuffer);
                    headerCachedLength = 0;
                    offset += headerLength;
                    fileStream = new MemoryStream();
                    LogBuildIn("process header size:" + remainFileSize);
                }
                else if (remainFileSize == 0 && dataLength - offset < 4)
                {
                    // Fewer than four bytes remain: they are cached in headerBuffer for the next
                    // call.
                    Array.Copy(data, offset, headerBuffer, 0, dataLength - offset);
                    headerCachedLength = dataLength - offset;
                    offset = dataLength;
                    LogBuildIn("not match process header size:" + offset);
                }
                else
                {
                    // Writes no more than the record still needs, so a following record's header
                    // stays in the input.
                    int writeLength = dataLength - offset < remainFileSize ? dataLength - offset : remainFileSize;
                    fileStream.Write(data, offset, writeLength);
                    offset += writeLength;
                    remainFileSize -= writeLength;
                    LogBuildIn("remain file size:" + remainFileSize);
                    if (remainFileSize == 0)
                    {
                        byte[] fileData = fileStream.ToArray();
                        SaveFile(fileData);
                    }
                }
            }
            // Counts all input bytes and returns true whatever was parsed.
            processedSize += dataLength;
            return true;
        }

        /// <summary>
        /// Payload layout: one byte of name length, the UTF-8 name, then the file contents.
        /// Example: 14 bytes starting with 4 and "a.ab" leave 9 content bytes written to
        /// TempDownload/a.ab. Errors are reported once with 1014.
        /// </summary>
        private void SaveFile(byte[] fileData)
        {
            try
            {
                byte nameLength = fileData[0];
                currentSaveFileName = Encoding.UTF8.GetString(fileData, 1, nameLength);
                FileStream stream = File.Create(GetSavePath());
                int start = 1 + nameLength;
                stream.Write(fileData, start, fileData.Length - start);
                stream.Close();
            }
            catch (Exception e)
            {
                ApmLogOnce(1014, e.Message);
            }
        }

        /// <summary>
        /// Creates parent folders when the name contains '/': "UI/Update/x.ab" creates
        /// TempDownload/UI/Update.
        /// </summary>
        private string GetSavePath()
        {
            string tempPath = PersistentDataPath + TempDownloadFolder;
            int index = currentSaveFileName.IndexOf("/");
            if (index != -1)
            {
                string dirName = Path.GetDirectoryName(currentSaveFileName);
                string dirPath = tempPath + dirName;
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
            }
            return tempPath + currentSaveFileName;
        }

        /// <summary>
        /// Clears the shared request, so Update falls back to full progress on the bars.
        /// </summary>
        private void ForceStopDownload()
        {
            btnStopDownload.gameObject.SetActive(false);
            forceStopDownload = true;
            LOG("User stopped downloading");
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
        }

        /// <summary>
        /// Dialog callbacks record the user's choice, which releases the coroutine polling
        /// loadedCloseCause, and hide the tip panel; the retry pair is wired by DownloadText.
        /// </summary>
        private void OnDownloadConfirm()
        {
            loadedCloseCause = LoadedCloseCause.Confirm;
            goTip.SetActive(false);
        }

        private void OnDownloadCancel()
        {
            loadedCloseCause = LoadedCloseCause.Cancel;
            goTip.SetActive(false);
        }

        private void OnRetryConfirm()
        {
            loadedCloseCause = LoadedCloseCause.Confirm;
            goTip.SetActive(false);
        }

        private void OnRetryQuit()
        {
            loadedCloseCause = LoadedCloseCause.Cancel;
            goTip.SetActive(false);
        }

        public static string GetURLFromPlatform()
        {
            string path = "jar:file://" + Application.dataPath + "!/assets/";
            return path;
        }
    }
}
