/*
 * Shows a loading screen with a random tip, a platform-dependent background and a progress bar
 * simulated from elapsed time while ResourceManager.LoadMulti preloads the items passed in. OnShow
 * reads three params: the resource items, a completion callback and a delay in seconds. Update
 * raises the bar quickly to 0.6 and then slowly toward 0.95. When loading ends it fills the bar in
 * steps to 1, waits out any delay with a countdown, then runs the callback once and hides the
 * panel. A static counter keeps the bar open while any started load is pending.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelLoadingWithProBar : BasePanel
{
    private Text m_content;
    private bool m_isLoading;
    /// <summary>
    /// The fast time-based rate drives the bar up to this value.
    /// </summary>
    private const float m_loadingLimit = 0.6f;
    /// <summary>
    /// Above this value the bar stops moving until loading has finished.
    /// </summary>
    private const float m_loadingLimitMax = 0.95f;
    /// <summary>
    /// Static, so it is shared by every instance. Each OnShow adds one and each LoadMulti
    /// completion removes one, and loading counts as finished only when it drops to 0.
    /// </summary>
    private static int m_loadingCount = 0;
    private float m_startTime = 0;
    private System.Action m_callBack;


    /// <summary>
    /// 进度条
    /// </summary>
    private RectTransform m_sliderBar;
    private RectTransform m_fg;
    private Image m_bg;

    private float m_value;
    /// <summary>
    /// Clamps to [0,1], with values under 0.00001 snapped to 0. fg is then slid left by (1 - value)
    /// of the bar width. For example, width 400 and value 0.25 put fg at x = -300.
    /// </summary>
    public float sliderValue
    {
        get { return m_value; }
        set
        {
            if (value>1)
            {
                value = 1;
            }
            if (value<0.00001f)
            {
                value = 0;
            }
            Vector3 fgP = m_fg.localPosition;
            
            fgP.x = m_sliderBar.sizeDelta.x*(value-1);
            m_fg.localPosition = fgP;
            
            m_value = value;
        }
    }

    /// <summary>
    /// 是否延时进行观察
    /// </summary>
    private bool m_isDelayWatch;
    /// <summary>
    /// 需要延迟的时间
    /// </summary>
    private float m_delayWatchTime;
    private float m_startLoadingTime;
    /// <summary>
    /// Accumulates frame time so the countdown text is refreshed once per second.
    /// </summary>
    private float t = 0f;

    public PanelLoadingWithProBar()
        : base()
    {
        //父类变量
        m_isCreateRayCaster = false;


        SetPanelPrefabPath("UI/Common/PanelLoadingWithProBar");

        AddPreLoadRes("UI/Common/PanelLoadingWithProBar", EResType.UI);
        AddPreLoadRes("Atlas/Loading", EResType.Atlas);
    }

    private Text m_cm_txt;

    public override void Init()
    {
        m_content = m_tran.Find("tips").GetComponent<Text>();
        m_sliderBar = m_tran.Find("SliderBar").GetComponent<RectTransform>();
        m_fg = m_sliderBar.Find("fg").GetComponent<RectTransform>();
        m_bg = m_tran.Find("bg").GetComponent<Image>();
        m_cm_txt = m_tran.Find("cm_txt").GetComponent<Text>();
        // The cm_txt label is shown only in the web player.
        ExtendFuncHelper.TrySetActive(m_cm_txt.gameObject, Application.isWebPlayer);
    }

    //动态更新的内部获取loadingIcon路径
    private string GetIconByPlatform(string[] strs)
    {
        // Requires exactly two entries: index 0 for desktop and index 1 for mobile. Anything else
        // logs an error and returns an empty sprite name.
        if(strs == null || strs.Length != 2)
        {
            Logger.Error("配置错误");
            return "";
        }
        if(Driver.isMobilePlatform)
        {
             return strs[1];
        }      
        return strs[0];
    }

    public override void InitEvent()
    {

    }

    public override void OnShow()
    {
        // Returns early, leaving the previous state, unless HasParams(1) holds.
        if (!HasParams(1))
            return;
        ConfigTipsLine tiplines = ConfigTips.GetRandomTips();
        if (tiplines == null)
        {
            Logger.Log("loading图配置未找到");
            // Falls back to the first tips row when no random tip is found.
            tiplines = ConfigManager.GetConfig<ConfigTips>().m_dataArr[0];
        }

        // This pid uses Icon2 and every other pid uses Icon1; both are passed through
        // GetIconByPlatform.
        if (SdkManager.m_pid == 166)
        {
            //Kr平台
            ExtendFuncHelper.SetSprite(m_bg, ResourceManager.LoadSprite("Loading", GetIconByPlatform(tiplines.Icon2)));
        }
        else
        {
            ExtendFuncHelper.SetSprite(m_bg, ResourceManager.LoadSprite("Loading", GetIconByPlatform(tiplines.Icon1)));
        }
        sliderValue = 0;
        m_isLoading = true;
        m_startTime = Time.realtimeSinceStartup;
        m_callBack = (System.Action)m_params[1];
        m_content.text = tiplines.Content;
        // Incremented before LoadMulti starts, so the completion callback's decrement always has a
        // matching increment.
        ++m_loadingCount;
        Logger.RecordTime("预加载资源");
        ResourceManager.LoadMulti((ResourceItem[])m_params[0], null, () =>
        {
            --m_loadingCount;
            if (m_loadingCount <= 0)
            {
                m_isLoading = false;
                Logger.PrintTime("预加载资源");
            }
        });
        m_startLoadingTime = Time.realtimeSinceStartup;
        m_delayWatchTime = (float)m_params[2];
        // A delay of 0 skips the countdown and closes as soon as the bar is full.
        m_isDelayWatch = m_delayWatchTime == 0? false : true;
    }

    public override void OnHide()
    {
        m_params = null;
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }

    public override void Update()
    {
        if (m_isLoading)
        {
            // On web and pc the bar moves at 0.2 per second to 0.6 (3 s), then at 0.02/s. The
            // second formula subtracts 1.5 s, so pc resumes at 0.6 + 1.5*0.02 = 0.63. Mobile moves
            // at 0.4/s, reaching 0.6 at 1.5 s, then continues at 0.04/s.
            if (Driver.m_platform == EnumPlatform.web || Driver.m_platform == EnumPlatform.pc)
            {
                if (sliderValue < m_loadingLimit)
                {
                    sliderValue = (Time.realtimeSinceStartup - m_startTime) * 0.2f;
                }
                else if (sliderValue < m_loadingLimitMax)
                {
                    sliderValue = m_loadingLimit + (Time.realtimeSinceStartup - m_startTime - 1.5f) * 0.02f;
                }
            }
            else
            {
                if (sliderValue < m_loadingLimit)
                {
                    sliderValue = (Time.realtimeSinceStartup - m_startTime) * 0.4f;
                }
                else if (sliderValue < m_loadingLimitMax)
                {
                    sliderValue = m_loadingLimit + (Time.realtimeSinceStartup - m_startTime - 1.5f) * 0.04f;
                }
            }
        }
        else
        {
            if (sliderValue < 1)
            {
                // Adds 0.03 per frame, so filling from 0.6 takes about 14 frames.
                sliderValue += 0.03f;
            }
            else
            {
                //需要进度条走完后再一段时间才进行关闭操作，以表马上开始
                if (m_isDelayWatch)
                {
                    t += Time.deltaTime;
                    if (t > 1)
                    {
                        t--;
                        // Remaining seconds, measured from OnShow and truncated; shown once per
                        // second.
                        float totalTime = m_delayWatchTime - (Time.realtimeSinceStartup - m_startLoadingTime);
                        m_content.text = string.Format("Countdown: <color=#ffff00>{0}s</color>", (int) totalTime);
                    }
                    
                    // The countdown ends relative to when loading started, so a long load shortens
                    // or skips the wait.
                    if (Time.realtimeSinceStartup - m_startLoadingTime >= m_delayWatchTime)
                    {
                        m_isDelayWatch = false;
                    }
                    
                }
                else
                {
                    // The callback is nulled after it runs, so it fires at most once per show.
                    if (m_callBack != null)
                    {
                        m_callBack();
                        m_callBack = null;
                    }

                    HidePanel();
                }
            }
            
        }
    }
}
