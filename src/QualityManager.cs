/*
 * Picks a performance tier at startup and applies its camera cull distances. It also keeps
 * shadows, realtime lights, vertical sync, anti-aliasing, the edge-detection post effect and cheap
 * building materials in step with values stored in PlayerPrefs. Init must run before
 * InitSceneCamera or lowBoneWeightDis, because both read the config row that Init selects. Once
 * the game reports server init and core loading complete, Update sets up lights and settings on
 * the first ready frame. After that it averages five one-second frame counts, rewrites feature
 * flags that other code reads, and, when the average is below 30, lowers one quality step per
 * averaging window. Each setting resolves to the stored user value if there is one, otherwise to
 * the stored default, and a default setter reapplies only the subsystem it affects.
 */
using UnityEngine;
using System.Collections.Generic;
using RPGCommon;

public class QualityManager
{
    #region========================================固定属性========================================

    //表现等级
    private const int                                   mPerfomanceLevel_High = 0;
    /// <summary>
    /// Tier values double as row indices into the ConfigQuality data array in Init, and a larger
    /// number means a lower tier, which is why _InitPerformanceLevel combines its factors by taking
    /// the maximum.
    /// </summary>
    private const int                                   mPerfomanceLevel_MiddleUp = 1;
    private const int                                   mPerfomanceLevel_Middle = 2;
    private const int                                   mPerfomanceLevel_Low = 3;
    private const int                                   mPerfomanceLevel_IsNull = 5; //表现等级空值
    /// <summary>
    /// Length of the ring buffer of one-second frame counts; an average is taken only once all five
    /// slots have been written since the buffer was created or cleared.
    /// </summary>
    private const int                               mFrameRateRecordMaxIndex = 5; //预计算的最近帧率个数
    
    #endregion

    #region===================================静态局部变量===================================

    /// <summary>
    /// Config row chosen by Init; the camera setup and the bone-weight accessor both read it, so
    /// they depend on Init having run first.
    /// </summary>
    private static ConfigQualityLine                    mQualityLine;
    private static int                                  mPerfomanceLevel;
    /// <summary>
    /// Seconds and frames accumulated since the last sample; when the time reaches one second,
    /// Update turns the frame count into mRealTimeFps and resets both.
    /// </summary>
    private static float                                mElapsedTimeSinceLastStatistic;
    private static int                                  mRealTimeFps;
    private static int                                  mStatisticPeriodCount;

    /// <summary>
    /// Mean of the five samples using integer division, so it truncates: 29, 30, 30, 30, 30 sum to
    /// 149 and give 29, which already counts as below 30.
    /// </summary>
    public static int                                   m_fpsAvg;
    /// <summary>
    /// Null while the game is not ready; Update treats the change from null to allocated as the
    /// signal to run its one-time light and quality initialisation.
    /// </summary>
    private static int[]                                  mlastFrameRateList;
    /// <summary>
    /// Slot last written; -1 makes the next increment land on slot 0.
    /// </summary>
    private static int                              mCurFrameRateRecordIndex;

    #endregion
    
    #region========================================管理器函数========================================

    /// <summary>
    /// 质量管理器初始化
    /// </summary>
    public static void Init()
    {
        // The chosen tier indexes this array directly, so the config needs rows up to the highest
        // value _InitPerformanceLevel can return, which is 2.
        ConfigQualityLine[] configQualities = ConfigManager.GetConfig<ConfigQuality>().m_dataArr;

        mPerfomanceLevel = _InitPerformanceLevel();//初始化评级计算
        mQualityLine = configQualities[mPerfomanceLevel];
    }

    /// <summary>
    /// 初始化场景摄像机表现
    /// </summary>
    public static void InitSceneCamera(Camera camera)
    {
        // Unity keeps one cull distance per layer, hence 32 entries; layers left at 0 fall back to
        // the far clip plane, and the self-hidden player layer reuses the player distance.
        float[] cullArr = new float[32];
        cullArr[RDefine.SkyBox] = mQualityLine.CullDisSkyBox;
        cullArr[RDefine.Building] = mQualityLine.CullDisBuilding;
        cullArr[RDefine.Player] = mQualityLine.CullDisPlayer;
        cullArr[RDefine.SelfPlayerHide] = mQualityLine.CullDisPlayer;
        cullArr[RDefine.BattleEff] = mQualityLine.CullDisBattleEffect;
        cullArr[RDefine.SceneEffect] = mQualityLine.CullDisSceneEffect;

        camera.layerCullDistances = cullArr;
        camera.farClipPlane = mQualityLine.CullDisFar;
        // Any positive UseOcclusion value turns occlusion culling on; zero or negative turns it
        // off.
        camera.useOcclusionCulling = mQualityLine.UseOcclusion > 0;
    }

    /// <summary>
    /// 打开场景时调用（临时解决方案，后续需要考虑重构）
    /// </summary>
    public static void OnLoadScenePrefab()
    {
        // Drops renderers and material pairs from the previous scene so the next UseSimpleShaders
        // call rebuilds them from what is loaded now; mLights is not cleared here, but
        // _UpdateLightsList prunes destroyed lights from it.
        mRenderers.Clear();
        mUnity2Cheap.Clear();
        mCheap2unity.Clear();
    }

    /// <summary>
    /// 初始化设备表现等级
    /// </summary>
    private static int _InitPerformanceLevel()
    {
        // Editor runs get the upper-middle tier, and Windows or macOS standalone and web players
        // get the high tier, before any hardware is checked.
        if (Application.isEditor)
        {
            return mPerfomanceLevel_MiddleUp;
        }

        if( Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXWebPlayer )
        {
            return mPerfomanceLevel_High;
        }

        //配置表现优化的机型
        int cpuPerformance = mPerfomanceLevel_MiddleUp;
        int graphicsMemoryPerformance = mPerfomanceLevel_MiddleUp;
        int graphicsShaderPerformance = mPerfomanceLevel_MiddleUp;
        // systemMemorySize is in megabytes; at 512 or less the memory factor drops to the middle
        // tier, while the CPU and shader factors stay at upper-middle, so the result is either 1
        // or 2.
        int systemMemoryPerformance = SystemInfo.systemMemorySize;
        if( systemMemoryPerformance <= 512)
        {
            graphicsMemoryPerformance = mPerfomanceLevel_Middle;
        }

        int resultPerformance = mPerfomanceLevel_MiddleUp;
        // Taking the larger value keeps the weakest factor: with 512 MB, max(2, 1) gives 2 and
        // max(2, 1) again gives 2, the middle tier; with more memory all three factors are 1.
        resultPerformance = (graphicsMemoryPerformance > cpuPerformance) ? graphicsMemoryPerformance : cpuPerformance;
        resultPerformance = (resultPerformance > graphicsShaderPerformance) ? resultPerformance : graphicsShaderPerformance;

        return resultPerformance;
    }

    /// <summary>
    /// 骨骼蒙皮权重运算最低距离
    /// </summary>
    public static int lowBoneWeightDis
    {
        // Reads the row selected by Init.
        get { return mQualityLine.LowBoneWeightDis; }
    }

    #endregion

    #region========================================降价相关========================================
    /// <summary>
    /// Feature flags read by other code; they start true, Update rewrites them after each completed
    /// averaging window, and they keep their last values between windows.
    /// </summary>
    public static bool enableOPFileLine = true;
    public static bool enableOPDanHeng = true;
    public static bool enableUIWorldAchievement = true;
    public static bool enableUIKillList = true;
    public static bool enableRigRot = true;

    /// <summary>
    /// 计算FPS
    /// </summary>
    public static void Update()
    {
        if (GFGameManager.Instance == null)
        {
            return;
        }
        // While the server is not initialised or core loading is incomplete, the buffer is dropped
        // so that the next ready frame repeats the initialisation below.
        if (!GFGameManager.Instance._IsServerInit() || !GFGameManager.Instance._IsLoadCoreComplete())//判断逻辑中是否包括正确启动场景并且进入游戏的情况
        {

            if (mlastFrameRateList != null)
            {
                mlastFrameRateList = null;
            }

            return;
        }

        if (mlastFrameRateList == null)
        {
            // First ready frame: allocate a zeroed buffer, tune shadow strength, adjust defaults
            // for weak hardware, then push every setting to the engine, so the final pass sees the
            // adjusted defaults.
            mlastFrameRateList = new int[mFrameRateRecordMaxIndex];
            mCurFrameRateRecordIndex = -1;
            m_fpsAvg = 0;
            _InitLights();
            _InitQualitySetting();
            _UpdateAllQualitySetting();
        }

        // The counter includes the frame that crosses one second, so every sample is at least 1
        // and a written slot is never 0.
        mStatisticPeriodCount++;
        mElapsedTimeSinceLastStatistic += Time.deltaTime;

        if (mElapsedTimeSinceLastStatistic >= 1.0f)//这个写的很精确，基本上是1秒（有些大概误差在10毫秒以内）
        {
            mRealTimeFps = mStatisticPeriodCount;
            mElapsedTimeSinceLastStatistic = 0.0f;
            mStatisticPeriodCount = 0;
            // Ring-buffer step: starting from -1, the first sample lands in slot 0 and the fifth
            // in slot 4, after which writing wraps back to slot 0.
            mCurFrameRateRecordIndex = (mCurFrameRateRecordIndex + 1) % mlastFrameRateList.Length;
            mlastFrameRateList[mCurFrameRateRecordIndex] = mRealTimeFps;
            // Slot 4 stays 0 until five samples exist, so no average and no flag change happens
            // for about five seconds after allocation or after ClearFpsCache.
            if(mlastFrameRateList[mlastFrameRateList.Length -1] == 0)
            {
                return;
            }
            m_fpsAvg = 0;
            for( int fpsIndex = 0; fpsIndex < mlastFrameRateList.Length; fpsIndex++)
            {
                m_fpsAvg += mlastFrameRateList[fpsIndex];
            }
            m_fpsAvg = m_fpsAvg / mlastFrameRateList.Length;

            //渲染层次38%
            if (m_fpsAvg >= 55)
            {
                // From 35 up every flag is on; at 30 to 34 enableOPDanHeng and
                // enableUIWorldAchievement go off; at 25 to 29 enableOPFileLine and enableRigRot
                // also go off; below 25 enableUIKillList goes off as well.
                enableOPFileLine = true;
                enableOPDanHeng = true;
                enableUIWorldAchievement = true;
                enableUIKillList = true;
                enableRigRot = true;
            }
            //复杂齿轮46.6%
            else if (m_fpsAvg >= 45)
            {
                enableOPFileLine = true;
                enableOPDanHeng = true;
                enableUIWorldAchievement = true;
                enableUIKillList = true;
                enableRigRot = true;
            }
            //简易齿轮16.7%
            else if (m_fpsAvg >= 35)
            {
                enableOPFileLine = true;
                enableOPDanHeng = true;
                enableUIWorldAchievement = true;
                enableUIKillList = true;
                enableRigRot = true;
            }
            //关闭弹幕8.7%
            else if (m_fpsAvg >= 30 && m_fpsAvg < 35)
            {
                enableOPFileLine = true;
                enableOPDanHeng = false;
                enableUIWorldAchievement = false;
                enableUIKillList = true;
                enableRigRot = true;
            }
            //20.0%
            else if (m_fpsAvg >= 25 && m_fpsAvg < 30)
            {
                enableOPFileLine = false;
                enableOPDanHeng = false;
                enableUIWorldAchievement = false;
                enableUIKillList = true;
                enableRigRot = false;
            }
            //关闭伤害排序4.5%
            else if( m_fpsAvg < 25)
            {
                enableOPFileLine = false;
                enableOPDanHeng = false;
                enableUIWorldAchievement = false;
                enableUIKillList = false;
                enableRigRot = false;
            }
            // Below 30 at most one step is taken per window: each branch lowers the first setting
            // still above its floor, clears the buffer and returns, so the next step waits for
            // five fresh samples. The order is shadows, realtime lights, anti-aliasing to 2,
            // camera far clip limit, anti-aliasing to 0, simple shaders, post effect, then
            // vertical sync.
            if (m_fpsAvg < 30)
            {
                if (defaultSetting_enableRealtimeShadows) //关闭阴影3.7%
                {
                    // Defaults live in PlayerPrefs, so a lowered default carries into later
                    // sessions, and a stored user choice still overrides it through the
                    // qualitySetting accessors.
                    defaultSetting_enableRealtimeShadows = false; ClearFpsCache(); return;
                }
                if (defaultSetting_enableRealtimeLights)//关闭光源2.3%
                {
                    defaultSetting_enableRealtimeLights = false; ClearFpsCache(); return;
                }
                if (defaultSetting_aaLv > 2)//开启高质量2.3% 可以用关闭玩家描边0.3%代替
                {
                    defaultSetting_aaLv = 2; ClearFpsCache(); return;
                }
                // This step counts only when the call reports a change; otherwise the chain moves
                // on to the next setting in the same frame.
                if (CameraUtil.LimitMainCameraFarClipPanelToFogEnd())//降低天气遍历4.5%
                {
                    ClearFpsCache();return;
                }
                if (defaultSetting_aaLv > 0)
                {
                    defaultSetting_aaLv = 0; ClearFpsCache(); return;
                }
                if (!defaultSetting_useSimpleShaders)//开启高质量4.8%
                {
                    defaultSetting_useSimpleShaders = true; ClearFpsCache(); return;
                }
                if (defaultSetting_enablePostEffect)//关闭描边6%
                {
                    defaultSetting_enablePostEffect = false; ClearFpsCache(); return;
                }
                if (defaultSetting_enableVSync)//关闭垂直刷新3.6%
                {
                    defaultSetting_enableVSync = false; ClearFpsCache(); return;
                }
            }
        }
    }

    #endregion
    #region========================================总配置========================================

    /// <summary>
    /// 清除FPS计算的状态（防止出问题导致高频率的修改效果不佳，优化效率）,手动清除
    /// </summary>
    public static void ClearFpsCache()
    {
        // Zeroing every slot, not just resetting the index, makes the slot-4 check in Update wait
        // for five new samples; when no buffer exists yet, only the index is reset.
        if(mlastFrameRateList != null)
        {
            for (int fpsIndex = 0; fpsIndex < mlastFrameRateList.Length; fpsIndex++)
            {
                mlastFrameRateList[fpsIndex] = 0;
            }
        }

        mCurFrameRateRecordIndex = -1;
    }

    /// <summary>
    /// 是否开启阴影
    /// </summary>
    public static bool qualitySetting_enableRealtimeShadows
    {
        get
        {
            // -1 marks an absent user value; any other stored value counts as on only when it is
            // 1, and with nothing stored the default decides.
            int useConfig = PlayerPrefs.GetInt(PrefKey.UserQualitySettings.EnableRealtimeShadows, -1);
            if (useConfig != -1)
            {
                return (useConfig == 1) ? true : false;
            }

            return defaultSetting_enableRealtimeShadows;
        }
    }

    /// <summary>
    /// 是否开启垂直刷新  VSync （v means vertical）perfSetting_enableVsync
    /// </summary>
    public static bool qualitySetting_enableVSync
    {
        get
        {
            int useConfig = PlayerPrefs.GetInt(PrefKey.UserQualitySettings.EnableVSync, -1);
            if (useConfig != -1)
            {
                return (useConfig == 1) ? true : false;
            }
            
            return defaultSetting_enableVSync;
        }
    }

    /// <summary>
    /// 是否开启实时光
    /// </summary>
    public static bool qualitySetting_enableRealtimeLights
    {
        get
        {
            int useConfig = PlayerPrefs.GetInt(PrefKey.UserQualitySettings.EnableRealtimeLights, -1);
            if (useConfig != -1)
            {
                return (useConfig == 1) ? true : false;
            }
            
            return defaultSetting_enableRealtimeLights;
        }
    }

    /// <summary>
    /// 是否开启低配材质显示
    /// </summary>
    public static bool qualitySetting_useSimpleShaders
    {
        get
        {
            int useConfig = PlayerPrefs.GetInt(PrefKey.UserQualitySettings.UseSimpleShaders, -1);
            if (useConfig != -1)
            {
                return (useConfig == 1) ? true : false;
            }

            return defaultSetting_useSimpleShaders;
        }
    }
    
    /// <summary>
    /// 是否描边（洗白效果）
    /// </summary>
    public static bool qualitySetting_enablePostEffect
    {
        get
        {
            int useConfig = PlayerPrefs.GetInt(PrefKey.UserQualitySettings.EnablePostEffect, -1);
            if (useConfig != -1)
            {
                if (useConfig != 1)
                {
                    return false;
                }

                return true;
            }
            return defaultSetting_enablePostEffect;
        }
    }

    /// <summary>
    /// 抗锯齿等级
    /// </summary>
    public static int qualitySetting_aaLv
    {
        get
        {
            int useConfig = PlayerPrefs.GetInt(PrefKey.UserQualitySettings.AALv, -1);
            if (useConfig != -1)
            {
                // A stored user level is returned without any range check and goes straight to
                // QualitySettings.antiAliasing.
                return useConfig;
            }
            
            return defaultSetting_aaLv;
        }
    }

    /// <summary>
    /// 用户设置：是否开启阴影
    /// </summary>
    private static bool userSetting_enableRealtimeShadows
    {
        get
        {
            // Uses the same key the qualitySetting accessors read, so writing it overrides the
            // default; it reads false when nothing is stored, and the setter does not reapply
            // anything.
            return PlayerPrefs.GetInt(PrefKey.UserQualitySettings.EnableRealtimeShadows, -1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(PrefKey.UserQualitySettings.EnableRealtimeShadows, value ? 1 : 0);
        }
    }

    /// <summary>
    /// 用户设置：是否开启实时光
    /// </summary>
    private static bool userSetting_enableRealtimeLights
    {
        get
        {
            return PlayerPrefs.GetInt(PrefKey.UserQualitySettings.EnableRealtimeLights, -1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(PrefKey.UserQualitySettings.EnableRealtimeLights, value ? 1 : 0);
        }
    }

    /// <summary>
    /// 用户设置：抗锯齿等级
    /// </summary>
    private static int userSetting_aaLv
    {
        get
        {
            // -1 when no user level has been stored.
            return PlayerPrefs.GetInt(PrefKey.UserQualitySettings.AALv, -1);
        }
        set
        {
            PlayerPrefs.SetInt(PrefKey.UserQualitySettings.AALv, value);
        }
    }

    #endregion
    #region========================================表现等级========================================

    /// <summary>
    /// 是否开启阴影
    /// </summary>
    private static bool defaultSetting_enableRealtimeShadows
    {
        get
        {
            // With nothing stored, shadows default to on; the setter writes and reapplies shadows
            // only on an actual change, so repeated assignments do nothing.
            return PlayerPrefs.GetInt(PrefKey.DefaultQualitySettings.EnableRealtimeShadows, 1) == 1;
        }
        set
        {
            if (defaultSetting_enableRealtimeShadows != value)
            {
                PlayerPrefs.SetInt(PrefKey.DefaultQualitySettings.EnableRealtimeShadows,value ? 1 : 0);
                _UpdateAllLightsShadowsSetting();
            }
        }
    }

    /// <summary>
    /// 是否开启实时光
    /// </summary>
    private static bool defaultSetting_enableRealtimeLights
    {
        get
        {
            return PlayerPrefs.GetInt(PrefKey.DefaultQualitySettings.EnableRealtimeLights, 1) == 1;
        }
        set
        {
            if (defaultSetting_enableRealtimeLights != value)
            {
                PlayerPrefs.SetInt(PrefKey.DefaultQualitySettings.EnableRealtimeLights, value ? 1 : 0);
                _UpdateAllLightsRendererSetting();
            }
        }
    }

    /// <summary>
    /// 是否开启垂直刷新VSync（v means vertical） 
    /// </summary>
    private static bool defaultSetting_enableVSync
    {
        get
        {
            return PlayerPrefs.GetInt(PrefKey.DefaultQualitySettings.EnableVSync, 1) == 1;
        }
        set
        {
            if (defaultSetting_enableVSync != value)
            {
                PlayerPrefs.SetInt(PrefKey.DefaultQualitySettings.EnableVSync,value ? 1 : 0);
                _UpdateEnableVSyncSetting();
            }
        }
    }

    /// <summary>
    /// 是否开启低配材质
    /// </summary>
    private static bool defaultSetting_useSimpleShaders
    {
        get
        {
            // Unlike the other defaults, simple shaders start off when nothing is stored.
            return PlayerPrefs.GetInt(PrefKey.DefaultQualitySettings.UseSimpleShaders, 0) == 1;
        }
        set
        {
            if (defaultSetting_useSimpleShaders != value)
            {
                PlayerPrefs.SetInt(PrefKey.DefaultQualitySettings.UseSimpleShaders,value ? 1 : 0);
                _UpdateMaterialsSettings();
            }
        }
    }
    
    private static bool defaultSetting_enablePostEffect
    {
        get
        {
            return PlayerPrefs.GetInt(PrefKey.DefaultQualitySettings.EnablePostEffect, 1) == 1;
        }
        set
        {
            if (defaultSetting_enablePostEffect != value)
            {
                PlayerPrefs.SetInt(PrefKey.DefaultQualitySettings.EnablePostEffect,value ? 1 : 0);
                _UpdatePostEffectSetting();
                // Besides reapplying the effect, a change raises a game event that other code can
                // listen for.
                GameDispatcher.Dispatch("QUALITY_SETTING_CHANGE_ENABLE_POST_EFFECT");
            }
        }
    }

    /// <summary>
    /// 抗锯齿等级
    /// </summary>
    private static int defaultSetting_aaLv
    {
        get
        {
            // Anti-aliasing starts at 4 samples, and Update may step it down to 2 and then to 0.
            return PlayerPrefs.GetInt(PrefKey.DefaultQualitySettings.AALv, 4);
        }
        set
        {
            if (defaultSetting_aaLv != value)
            {
                PlayerPrefs.SetInt(PrefKey.DefaultQualitySettings.AALv,value);
                _UpdateAntiAliasSetting();
            }
        }
    }

    #endregion
    #region========================================初始化配置========================================

    /// <summary>
    /// 初始化画质配置
    /// </summary>
    private static void _InitQualitySetting()
    {
        if (SystemInfo.graphicsShaderLevel < 30)
        {
            //如果显卡着色器级数小于30，则默认使用简易渲染
            //主要是防止过时显卡对部分渲染指令的不支持，而导致渲染画面出现异常，而无法正常游玩情况
            defaultSetting_useSimpleShaders = true;
        }

        if (!SystemInfo.supportsShadows)
        {
            // Devices without shadow support get the shadow default turned off, and the setter
            // reapplies shadows to current lights at once.
            defaultSetting_enableRealtimeShadows = false;
        }
    }

    /// <summary>
    /// 更新全部画质设置
    /// </summary>
    private static void _UpdateAllQualitySetting()
    {
        // Reapplies every subsystem from the resolved settings; Update calls it once each time the
        // buffer is allocated.
        _UpdateAllLightsShadowsSetting();
        _UpdateAllLightsRendererSetting();
        _UpdateMaterialsSettings();
        _UpdatePostEffectSetting();
        _UpdateEnableVSyncSetting();
        _UpdateAntiAliasSetting();
    }

    /// <summary>
    /// 阴影设置
    /// 该方法只能控制在场景中的灯光,部分预制件上挂载的灯光需手动修改材质才能解决
    /// </summary>
    private static void _UpdateAllLightsShadowsSetting()
    {
        // Refreshes the cached light set first so lights spawned since the last call are included;
        // enabled shadows are always Soft.
        _UpdateLightsList<Light>(mLights);

        bool useShadow = qualitySetting_enableRealtimeShadows;

        foreach (Light light in mLights)
        {
            if (light != null)
            {
                light.shadows = useShadow ? LightShadows.Soft : LightShadows.None;
            }
        }
    }

    private static void _UpdateEnableVSyncSetting()
    {
        // A vSyncCount of 1 waits for every vertical blank, and 0 turns syncing off.
        QualitySettings.vSyncCount = qualitySetting_enableVSync ? 1 : 0;
    }

    /// <summary>
    /// 光源渲染设置
    /// 该方法只能控制在场景中的灯光,部分预制件上挂载的灯光需手动修改材质才能解决
    /// </summary>
    private static void _UpdateAllLightsRendererSetting()
    {
        // When the scene has no lightmaps, directional lights stay on even with realtime lights
        // disabled, so an unbaked scene is not left unlit; other light types simply follow the
        // setting.
        bool isUsingLightmaps = !ArrayUtil.IsNullOrEmpty(LightmapSettings.lightmaps);
        _UpdateLightsList<Light>(mLights);

        bool useLightRender = qualitySetting_enableRealtimeLights;
        foreach (Light light in mLights)
        {
           if (light == null)
           {
                continue;
           }

            // Lights whose culling mask equals the background mask are left as they are.
            if (light.cullingMask == RDefine.BackGroundMask)
           {
                continue;
           }

            if (light.type != LightType.Directional)
           {
                light.enabled = useLightRender;
           }
           else
           {
                light.enabled = useLightRender || !isUsingLightmaps;
           }
        }
    }

    /// <summary>
    /// 低配材质显示设置
    /// </summary>
    private static void _UpdateMaterialsSettings()
    {
        //优化：没有烘培数据下就不应用低配材质
        if (ArrayUtil.IsNullOrEmpty(LightmapSettings.lightmaps))
        {
            // With no baked lightmaps the material swap is skipped on this call, so the
            // simple-shader setting has no visible effect then.
            return;
        }
        UseSimpleShaders(qualitySetting_useSimpleShaders);
    }

    /// <summary>
    /// 描边效果设置
    /// </summary>
    private static void _UpdatePostEffectSetting()
    {
        // Only the first EdgeDetectionEffect found is updated; if none exists, the call does
        // nothing.
        EdgeDetectionEffect effect = GameObject.FindObjectOfType<EdgeDetectionEffect>();
        if (effect != null)
        {
            effect.enabled = qualitySetting_enablePostEffect;
        }
    }

    /// <summary>
    /// 抗锯齿等级
    /// </summary>
    private static void _UpdateAntiAliasSetting()
    {
        QualitySettings.antiAliasing = qualitySetting_aaLv;
    }
    #endregion
    #region========================================性能优化========================================

    /// <summary>
    /// 光源设置
    /// </summary>
    private static void _InitLights()
    {
        _UpdateLightsList<Light>(mLights);

        foreach (Light light in mLights)
        {
            if (light != null && light.shadows != LightShadows.None)
            {
                // Runs on each ready transition before the settings are applied, and only lights
                // that already cast shadows get strength 0.2; lights loaded later keep their own
                // strength.
                light.shadowStrength = 0.2f; //阴影按0.2比例
            }
        }

    }
    
    /// <summary>
    /// 切换建筑的低配材质显示
    /// </summary>
    public static void UseSimpleShaders(bool val)
    {
        // All work happens in the load callback, so materials change only once the shader is
        // available; a failed load logs an error and leaves the materials as they are. The first
        // pass builds material pairs and the second swaps them in the requested direction.
        ResourceManager.LoadShader("FPS/DiffSpec", (shader) =>
        {
            if (shader == null)
            {
                Logger.Error("加载低配 Shader 失败：FPS/DiffSpec");
                return;
            }
            _UpdateLightsList<Renderer>(mRenderers);
            Material cheapMat;
            foreach (Renderer renderer in mRenderers)
            {
                // Only renderers on the building layer take part.
                if (renderer == null || renderer.gameObject == null || renderer.gameObject.layer != RDefine.Building)
                {
                    continue;
                }

                Material[] mMat = ExtendFuncHelper.GetSharedMaterials(renderer);
                foreach (Material material in mMat)
                {
                    // Only Standard-shader originals that are not yet paired get a cheap clone;
                    // clones are keys of mUnity2Cheap and are skipped, so repeated calls reuse
                    // existing pairs.
                    if (!mCheap2unity.ContainsKey(material) && !mUnity2Cheap.ContainsKey(material) && material.shader.name == "Standard" && !mCheap2unity.ContainsKey(material))
                    {
                        cheapMat = UnityEngine.Object.Instantiate(material);
                        cheapMat.name = cheapMat.name.Replace("(Clone)", "(Cheap)");
                        cheapMat.shader = shader;
                        cheapMat.SetColor("_LightColor", Color.black);
                        cheapMat.SetFloat("_AmbientBrightness", 0.73f);
                        
                        // When the source has _Mode 1, the clone enables the CutOut keyword and
                        // copies the source cutoff, so alpha-tested parts keep their cut edges.
                        if (material.GetFloat("_Mode") == 1)
                        {
                            cheapMat.EnableKeyword("CutOut");
                            cheapMat.SetFloat("_Cutoff", material.GetFloat("_Cutoff"));
                        }

                        // mCheap2unity maps each original to its cheap clone and mUnity2Cheap maps
                        // each clone back to its original, which lets the second pass swap in
                        // either direction.
                        mCheap2unity[material] = cheapMat;
                        mUnity2Cheap[cheapMat] = material;
                    }
                    
                }
            }

            foreach (Renderer renderer in mRenderers)
            {
                if (renderer.gameObject.layer == RDefine.Building)
                {
                    Material[] mat = ExtendFuncHelper.GetSharedMaterials(renderer);
                    bool changed = false;
                    for (int i = 0, len = mat.Length; i < len; ++i)
                    {
                        Material oldMat = mat[i];
                        // When val is true, each original is replaced by its clone; when false,
                        // clones are replaced by their originals; materials missing from the
                        // relevant map stay unchanged.
                        if (val) // 转成flat的，旧
                        {
                            if (mCheap2unity.ContainsKey(oldMat))
                            {
                                Material l_mat = mCheap2unity[oldMat];
                                if (l_mat != null)
                                {
                                    mat[i] = l_mat;
                                    changed = true;
                                }
                            }
                        }
                        else // fancy
                        {
                            if (mUnity2Cheap.ContainsKey(oldMat))
                            {
                                Material l_mat = mUnity2Cheap[oldMat];
                                if (l_mat != null)
                                {
                                    mat[i] = l_mat;
                                    changed = true;
                                }
                            }
                        }
                    }
                    if (changed)
                    {
                        // Shared materials are written back only when some slot changed.
                        ExtendFuncHelper.SetSharedMaterials(renderer, mat);
                    }
                }

            }


        }
        , false);
    }

    /// <summary>
    /// 调整shader中的outline width值
    /// </summary>
    public static void UpdateOutlineEffect(GameObject go, HeroBase hero)
    {
        if (hero == null || go == null)
        {
            return;
        }
        // The width is nonzero only for enemies while the post effect is off; in every other case
        // it is 0 and the colour is fully transparent, while a visible outline is opaque red.
        float curWidth = (!hero.isEnemy) ? 0 : (qualitySetting_enablePostEffect ? 0 : RDefine.ENEM_OUTLINE_WIDTH);
        Vector4 hideColor = (curWidth > 0) ? (new Vector4(1, 0, 0, 1)) : (new Vector4(0, 0, 0, 0));
        // Passing true includes inactive children, so hidden parts are updated too.
        Renderer[] rArr = go.GetComponentsInChildren<Renderer>(true);
        for (int i = 0, len = rArr.Length; i < len; ++i)
        {
            Renderer renderer = rArr[i];
            // renderer.materials returns per-renderer material instances, so these edits affect
            // only this object and not the shared assets.
            Material[] mArr = renderer.materials;
            foreach (Material material in mArr)
            {
                if (material.HasProperty("_OutlineWidth"))
                {
                    material.SetFloat("_OutlineWidth", curWidth);
                    if (material.HasProperty("_OutlineColor"))
                    {
                        material.SetVector("_OutlineColor", hideColor);
                    }
                }
            }
        }
    }

    #endregion

    #region========================================公共工具方法========================================

    /// <summary>
    /// 灯光本地列表
    /// </summary>
	private static HashSet<Light> mLights = new HashSet<Light>();
    /// <summary>
    /// 渲染本地列表
    /// </summary>
    private static HashSet<Renderer> mRenderers = new HashSet<Renderer>();
    /// <summary>
    /// 材质列表
    /// </summary>
    private static Dictionary<Material, Material> mCheap2unity = new Dictionary<Material, Material>();
    private static Dictionary<Material, Material> mUnity2Cheap = new Dictionary<Material, Material>();

    /// <summary>
    /// 更新列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list"></param>
    private static void _UpdateLightsList<T>(HashSet<T> list) where T : UnityEngine.Object
    {
        // Serves both lights and renderers; FindObjectsOfType returns only active objects, while
        // destroyed ones compare equal to null under Unity's overloaded operator and are pruned
        // below.
        T[] lightArr = UnityEngine.Object.FindObjectsOfType<T>();
        foreach (T light in lightArr)
        {
            if (light != null && !list.Contains(light))
            {
                list.Add(light);
            }
        }

        // Removals are collected first because a HashSet cannot be modified while it is being
        // enumerated.
        List<T> removeList = new List<T>();
        foreach ( T light in list)
        {
            if (light == null)
            {
                removeList.Add(light);
            }
        }
        foreach (T light in removeList)
        {
            list.Remove(light);
        }
    }
    #endregion
}
