/*
 * Draws a debug panel with immediate-mode GUI. A GM button expands a menu whose section buttons
 * reveal one group of controls at a time. These are either server-supplied GM commands, which are
 * sent back as tos_player_gm messages, or local toggles and text fields that write straight into
 * static debug settings, logger flags and config objects. Toc_player_gm enables the component and
 * stores the command list, or disables it when the list is empty. OnGUI rebuilds the whole layout
 * on every GUI pass, so each control reads the current value of the state it edits and writes the
 * result back at once.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class UIGmPanel : MonoBehaviour
{
    /// <summary>
    /// Text of the CameraTween ID box, kept as a string so partial input survives between GUI
    /// passes; it is parsed only when Apply is clicked.
    /// </summary>
    private string InputPlayCameraTweenLineCfgTarget = "1";

    /// <summary>
    /// Command groups last received from the server; while this is null, only the built-in sections
    /// are drawn.
    /// </summary>
    private toc_player_gm.gm_def[] m_GmList;
    /// <summary>
    /// Null means the menu is collapsed and "GM" means expanded with no section open. A section
    /// name means that section is open. "" is set by MathHelper when the open section is clicked
    /// again; it keeps the menu expanded with nothing open.
    /// </summary>
    private string m_selectGmName;

    public static bool m_editorGuide = false;

    /// <summary>
    /// Found in Start; while it is disabled, uGUI elements receive no pointer input.
    /// </summary>
    private EventSystem system;

    private SkillRangeTest skillRangeTest;

    /// <summary>
    /// Config line picked with Apply in Fine Tuning; DrawCameraTweenLineCfg rewrites its fields on
    /// each pass.
    /// </summary>
    private ConfigCameraTweenLine _selectedCameraTweenLineCfg;

    private static bool m_chiefGuide;
    /// <summary>
    /// These static switches keep their values across panel instances; OnGUI reads them to draw
    /// overlays outside the menu.
    /// </summary>
    private static bool ShowHeroProperty;
    private static bool ShowCameraRunInfo;
    private static bool m_IsShowBossProperty;
    private static bool m_bModifyQuizState;
    private static bool m_bModifyQuietInfo;
    private static bool m_bShowSkillRange;
    // Gm指令
    private static void Toc_player_gm(toc_player_gm proto)
    {
        // An empty list turns the panel off rather than removing it, and leaves the stored
        // m_GmList as it was.
        if (proto.list.Length == 0)
        {
            // GetComponent is used here, so an absent panel is not created just to be disabled.
            UIGmPanel panel = Driver.singleton.gameObject.GetComponent<UIGmPanel>();
            if (panel != null)
            {
                panel.enabled = false;
            }

            return;
        }
        // Any other list enables the panel, adding a UIGmPanel to the Driver object if it lacks
        // one, and replaces the stored command groups.
        UIGmPanel gmpanel = Driver.singleton.gameObject.AddMissingComponent<UIGmPanel>();
        gmpanel.enabled = true;
        gmpanel.m_GmList = proto.list;
    }

    void Start()
    {
        // Requires a scene object named EventSystem that carries that component; OnGUI uses system
        // without a null check.
        system = GameObject.Find("EventSystem").GetComponent<EventSystem>();

        // The same SkillRangeTest instance serves the attack range toggle and DrawSkillRange.
        skillRangeTest = gameObject.AddMissingComponent<SkillRangeTest>();
    }


    /// <summary>
    /// 解决GUI在android设备上字体显示不清的问题
    /// </summary>
    void OnGUI()
    {
        // Scale follows screen height on wide screens and width otherwise. For example, 1920x1080
        // has a ratio of 1.78, giving 1080/640*1.2 = 2.025. A 1024x768 screen (ratio 1.33) gives
        // 1024/960*1.2 = 1.28.
        float camProp = (float)Screen.width / (float)Screen.height;
        if (camProp > 1.5f)// 手机大部分都大于1.5的宽高比
            GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.height / 640f * 1.2f, Screen.height / 640f * 1.2f, 1));// 当设置了合适的缩放比，osx和win上会很小
        else
            GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 960f * 1.2f, Screen.width / 960f * 1.2f, 1));

        GUILayout.Space(50f);
        // The top row holds the GM button, then a column containing the log viewer and the
        // optional overlays.
        GUILayout.BeginHorizontal();
        GUILayout.Space(50f);
        // GM按钮
        if (GUILayout.Button("GM", GUILayout.Height(40), GUILayout.Width(40)))
        {
            // Switches between collapsed (null) and expanded ("GM"); clicking while any section is
            // open collapses the menu, since every non-null value becomes null.
            m_selectGmName = m_selectGmName == null ? "GM" : null;
            system.enabled = m_selectGmName == null;
        }
        GUILayout.Space(50f);
         
        GUILayout.BeginVertical();
        GUILayout.Label(""); // 用来撑开space

        // The log viewer and the two overlays are drawn whether or not the menu is expanded.
        logInfoInfo();
        if(ShowHeroProperty)HeroPropertyInfo();
        if(ShowCameraRunInfo)CameraStatusInfo();
        GUILayout.EndVertical();


        GUILayout.EndHorizontal();
        if (m_selectGmName == null) return;
        if (m_GmList != null)
        {
            // Each server group becomes one row: its name button, then one button per command
            // while that group is open.
            foreach (toc_player_gm.gm_def def in m_GmList)
            {
                GUILayout.BeginHorizontal();
                // MathHelper draws the group's name button and returns true only for the open
                // group.
                if (MathHelper(def.name))
                {
                    foreach (string gm in def.cmds)
                    {
                        if (GUILayout.Button(gm, GUILayout.Height(40)))
                        {
                            // The group name and the command text are sent as they are shown.
                            NetClient.Send(new tos_player_gm { name = def.name, cmd = gm });
                        }
                    }
                }
                GUILayout.EndHorizontal();
            }
        }

        // Built-in sections follow the server groups; since all of them share m_selectGmName, only
        // one section of either kind is open at a time.
        GUILayout.BeginHorizontal();
        if (MathHelper("Fine Tuning"))
        {
            FineTuning();
        }
        GUILayout.EndHorizontal();


        GUILayout.BeginHorizontal();
        if (MathHelper("Special Effect"))
        {
            SchemeList();
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        if (MathHelper("Front End 1"))
        {
             FrontEnd();
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (MathHelper("Front End 2"))
        {
            LogAndUI();
        }
        GUILayout.EndHorizontal();
    
        GUILayout.BeginHorizontal();
        if (MathHelper("Front End 3"))
        {
            OtherStatus();
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Lays out five columns side by side in the section's row. They hold logging toggles and info
    /// buttons, numeric game settings, display toggles, a free-form PlatformAPI call, and check/hit
    /// toggles.
    /// </summary>
    private void FrontEnd()
    {
        // 打印相机日志
        GUILayout.BeginVertical();
        // Same flag as the Logger switch in Front End 2.
        Logger.IsShowLog = toggleBtn(Logger.IsShowLog, "ShowLog", GUILayout.Height(30));
        Logger.IsShowFunCostTime = toggleBtn(Logger.IsShowFunCostTime, "ShowFunCostTime", GUILayout.Height(30));
        DebugSetting.IsShowCameraLog = toggleBtn(DebugSetting.IsShowCameraLog, "CameraLog", GUILayout.Height(30));
        if (GUILayout.Button("CameraInfo"))
        {
            // Builds a multi-line summary of the camera position, root and parent and logs it as a
            // warning; a camera without a parent prints "null".
            string str = "Pos = " + CameraManager.singleton.position + "\n";
            str += "Root = " + CameraManager.singleton.transform.root.name + "\n";
            str += "Parent = " + (CameraManager.singleton.transform.parent != null ? CameraManager.singleton.transform.parent.name : "null") + "\n";
            Logger.Warning(str, null);
        }
        if (GUILayout.Button("RamInfo"))
        {
            // Refreshes the cached memory figures on MonoRunInfo only when that singleton exists;
            // the memory summary is logged either way.
            if (MonoRunInfo.singleton != null)
            {
                int used = Util.GetUsedMemory();
                int free = Util.GetFreeMemory();
                bool isLowMemory = Util.IsLowMemory();
                MonoRunInfo.singleton.m_usedMemory = used;
                MonoRunInfo.singleton.m_freeMemory = free;
                MonoRunInfo.singleton.m_isLowMemory = isLowMemory;
            }
            Debug.LogWarning(Util.GetMemoryInfo());
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical();
        // Text that is not a number, such as an emptied box being retyped, keeps the old value.
        GlobalConfig.gameSetting.TweenTime = float.TryParse(GUILayout.TextField(GlobalConfig.gameSetting.TweenTime.ToString(), GUILayout.Height(20), GUILayout.Width(80)), out var tweenTime) ? tweenTime : GlobalConfig.gameSetting.TweenTime;
        GlobalConfig.gameSetting.AITweenTime = float.TryParse(GUILayout.TextField(GlobalConfig.gameSetting.AITweenTime.ToString(), GUILayout.Height(20), GUILayout.Width(80)), out var aiTweenTime) ? aiTweenTime : GlobalConfig.gameSetting.AITweenTime;
        GlobalConfig.gameSetting.PosQueueMaxNum = int.TryParse(GUILayout.TextField(GlobalConfig.gameSetting.PosQueueMaxNum.ToString(), GUILayout.Height(20), GUILayout.Width(80)), out var posQueueMaxNum) ? posQueueMaxNum : GlobalConfig.gameSetting.PosQueueMaxNum;
        GlobalConfig.gameSetting.PosQueueNormalNum = int.TryParse(GUILayout.TextField(GlobalConfig.gameSetting.PosQueueNormalNum.ToString(), GUILayout.Height(20), GUILayout.Width(80)), out var posQueueNormalNum) ? posQueueNormalNum : GlobalConfig.gameSetting.PosQueueNormalNum;
        GlobalConfig.gameSetting.TweenSpeedUpFactor = float.TryParse(GUILayout.TextField(GlobalConfig.gameSetting.TweenSpeedUpFactor.ToString(), GUILayout.Height(20), GUILayout.Width(80)), out var tweenSpeedUpFactor) ? tweenSpeedUpFactor : GlobalConfig.gameSetting.TweenSpeedUpFactor;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        DebugSetting.IsShowFireRateMsg = toggleBtn(DebugSetting.IsShowFireRateMsg, "fireRateMsg", GUILayout.Height(30));   
        DebugSetting.IsOpenSmallUI = toggleBtn(DebugSetting.IsOpenSmallUI, "SmallUI", GUILayout.Height(40));
        // Same flag as Small Memory in Front End 2.
        Util.AlwaysSmallMem = toggleBtn(Util.AlwaysSmallMem, "SmallRam", GUILayout.Height(40));
        GUILayout.EndVertical();

        GUILayout.BeginVertical();
        // The text holds one method name followed by arguments, separated by commas or newlines.
        _platformMethodName = GUILayout.TextArea(_platformMethodName, GUILayout.Height(80), GUILayout.Width(160));
        if (GUILayout.Button("PlatformAPI.Call", GUILayout.Height(40), GUILayout.Width(160)) && !string.IsNullOrEmpty(_platformMethodName))
        {
            // For example, "Foo,a\nb" splits to ["Foo","a","b"] and calls Foo with ["a","b"]. Text
            // with no separator calls the method with an empty array. Doubled separators yield
            // empty-string arguments, which are kept.
            List<string> paramList = _platformMethodName.Split(new char[] { ',', '\n' }).ToList();
            string methodName = paramList[0];
            paramList.RemoveAt(0);
            PlatformAPI.Call(methodName, paramList.ToArray());
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical();
        DebugSetting.IsShowCheckPosMsg = toggleBtn(DebugSetting.IsShowCheckPosMsg, "ChckPosMsg", GUILayout.Height(30));
        DebugSetting.IsShowHitInfo = toggleBtn(DebugSetting.IsShowHitInfo, "HitInfo", GUILayout.Height(30));
        if (GUILayout.Button("VtfTest"))
        {
            VertificateUtil.GMTest();
        }
        GUILayout.EndVertical();
    }

    void LogAndUI()
    {
        // In the editor these two results are overwritten right after, so the switches only take
        // effect on devices.
        ClientSocket.IsShowNetLog = toggleBtn(ClientSocket.IsShowNetLog, "Network Log", GUILayout.Height(40));
        ClientSocket.IsShowTocDetail = toggleBtn(ClientSocket.IsShowTocDetail, "Detailed TOC", GUILayout.Height(40));
        if (Application.isEditor)
        {
            ClientSocket.IsShowNetLog = true;
            ClientSocket.IsShowTocDetail = true;
        }
        Logger.IsShowLog = toggleBtn(Logger.IsShowLog, "Logger开关", GUILayout.Height(40));
        LogItem.isOpen = toggleBtn(LogItem.isOpen, "LogUI", GUILayout.Height(40));
        // Registration happens once, guarded by isRegis; later passes with LogUI on skip this
        // block.
        if (LogItem.isOpen && LogItem.isRegis == false)
        {
            Driver.RegisterLogCallback(LogItem.HandleLog);
            LogItem.isRegis = true;
        }

        if (GUILayout.Button("Clear tutorial progress", GUILayout.Height(40)))
        {
            // Clears the saved tutorial chapter name in client values and persists it, which
            // resets tutorial progress.
            GlobalConfig.clientValue.guideChapterName = "";
            GlobalConfig.SaveClientValue("guideChapterName");
            Logger.Log("保存指引进度：{0}", GlobalConfig.clientValue.guideChapterName);
        }

        if (GUILayout.Button("Disconnected", GUILayout.Height(40)))
        {
            NetClient.Close();
        }

        if (GUILayout.Button("Switch first login", GUILayout.Height(40)))
        {
            // Deletes every PlayerPrefs key, not only login data.
            PlayerPrefs.DeleteAll();
        }

        m_editorGuide = toggleBtn(m_editorGuide, "Continue tutorial", GUILayout.Height(40));
        // Same flag as SmallRam in Front End 1.
        Util.AlwaysSmallMem = toggleBtn(Util.AlwaysSmallMem, "Small Memory", GUILayout.Height(40));

        if(GUILayout.Button("GMPanel", GUILayout.Height(40)))
        {
            GMPanel.Create();
        }
    }
    void OtherStatus()
    {
        // While the log UI is off, queued entries are discarded on each pass in which this section
        // is drawn.
        if (!LogItem.isOpen)
        {
            LogItem.logQueue.Clear();
        }
        if (GUILayout.Button("Clear account", GUILayout.Height(40)))
        {
            SdkManager.DeleteTestData();
        }
        m_IsShowBossProperty = toggleBtn(m_IsShowBossProperty, "Obscure View", GUILayout.Height(40));
        if (m_IsShowBossProperty)
        {
            BlackCurtainOfBossBlood();
        }
        m_bModifyQuietInfo = toggleBtn(m_bModifyQuizState, "Modify quiz data", GUILayout.Height(40));
        if (m_bModifyQuietInfo)
        {
            ModifyQuizJson();
        }
        m_bShowSkillRange = toggleBtn(m_bShowSkillRange, "Draw Attack Range", GUILayout.Height(40));
        if (m_bShowSkillRange)
        {
            skillRangeTest.enabled = m_bShowSkillRange;
        }
        GUILayout.BeginVertical();
        // The value is constant true and the result is discarded, so this toggle only acts as a
        // green label for the field below.
        toggleBtn(true, "Rebound speed", GUILayout.Height(20));
        DebugSetting.TransFlySpeed = float.TryParse(GUILayout.TextField(DebugSetting.TransFlySpeed.ToString(), GUILayout.Height(20), GUILayout.Width(80)), out var transFlySpeed) ? transFlySpeed : DebugSetting.TransFlySpeed;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        toggleBtn(true, "Rebound delay", GUILayout.Height(20));
        DebugSetting.TransSleepTime = float.TryParse(GUILayout.TextField(DebugSetting.TransSleepTime.ToString(), GUILayout.Height(20), GUILayout.Width(80)), out var transSleepTime) ? transSleepTime : DebugSetting.TransSleepTime;
        GUILayout.EndVertical();
        // These flags drive the overlays that OnGUI draws outside the menu.
        ShowHeroProperty = toggleBtn(ShowHeroProperty, "Show hero stats", GUILayout.Height(40));
        ShowCameraRunInfo = toggleBtn(ShowCameraRunInfo, "Display camera loading info", GUILayout.Height(40));
    }

    #region Fine Tuning

    void FineTuning()
    {
        // Nothing in this section is drawn unless the hero, its weapon manager and a current
        // weapon all exist.
        if (HeroMain.singleton == null || HeroMain.singleton.weaponMgr == null || HeroMain.singleton.weaponMgr.curWeapon == null) return;

        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();// CameraTween ID:
        GUILayout.Label("CameraTween ID:", GUILayout.Height(20), GUILayout.Width(110));
        InputPlayCameraTweenLineCfgTarget = GUILayout.TextField(InputPlayCameraTweenLineCfgTarget, GUILayout.Height(20), GUILayout.Width(50));
        if (GUILayout.Button("Apply", GUILayout.Height(20), GUILayout.Width(50)) && int.TryParse(InputPlayCameraTweenLineCfgTarget, out var tweenLineId))
        {
            // Non-numeric input applies nothing; the selected line is edited in place by the
            // fields below.
            _selectedCameraTweenLineCfg = ConfigManager.GetConfig<ConfigCameraTween>().GetLine(tweenLineId);
        }
        GUILayout.EndHorizontal();
        // Ten headers in the same order and width (50) as the ten fields in
        // DrawCameraTweenLineCfg, so each header sits above its value.
        GUILayout.BeginHorizontal();
        DrawLabel("Pos amplitude");
        DrawLabel("Pos damp");
        DrawLabel("Pos Period");
        DrawLabel("Pos overtime");
        DrawLabel("Ros delay");
        DrawLabel("Rot amplitude");
        DrawLabel("Pot damp");
        DrawLabel("Rot Period");
        DrawLabel("Rot overtime");
        DrawLabel("Rot delay");
        GUILayout.EndHorizontal();
        if (_selectedCameraTweenLineCfg != null) DrawCameraTweenLineCfg(_selectedCameraTweenLineCfg);
              
        GUILayout.EndVertical();
    }
    private void DrawCameraTweenLineCfg(ConfigCameraTweenLine cfg)
    {
        if (cfg == null) return;
        GUILayout.BeginHorizontal();
        cfg.PosA = DrawTextFiled(cfg.PosA);
        cfg.PosK = DrawTextFiled(cfg.PosK); 
        cfg.PosT = DrawTextFiled(cfg.PosT); 
        cfg.PosMaxt = DrawTextFiled(cfg.PosMaxt); 
        cfg.PosDelay = DrawTextFiled(cfg.PosDelay);
        cfg.RotA = DrawTextFiled(cfg.RotA);
        cfg.RotK = DrawTextFiled(cfg.RotK);
        cfg.RotT = DrawTextFiled(cfg.RotT);
        cfg.RotMaxt = DrawTextFiled(cfg.RotMaxt);
        cfg.RotDelay = DrawTextFiled(cfg.RotDelay);
        GUILayout.EndHorizontal();
    }
    private float DrawTextFiled(float value)
    {
        // Shows the value as text and returns the parsed number, or the old value if the text does
        // not parse. For example, "abc" keeps 0.5, while "0.75" returns 0.75.
        return float.TryParse(GUILayout.TextField(value.ToString(), GUILayout.Height(20), GUILayout.Width(50)), out var v) ? v : value;
    }

    private void DrawLabel(string str)
    {
        GUILayout.Label(str, GUILayout.Height(20), GUILayout.Width(50));
    }


    #endregion

    /// <summary>
    /// Lists every object under UGUIRootCanvas whose name starts with UI_ as an on/off toggle.
    /// </summary>
    private  void SchemeList()
    {
        GUILayout.BeginVertical();

        // Includes inactive children, so hidden UI_ objects can be switched back on.
        Transform[] arry = GameObject.Find("UGUIRootCanvas").transform.GetComponentsInChildren<Transform>(true);

        int i = 0;
        for (int k = 0; k < arry.Length; ++k)
        {
            // i counts only UI_ objects; once it reaches a multiple of ten, a new column is opened
            // before the next object is examined.
            if (i != 0 && (i % 10 == 0))
            {
                GUILayout.EndVertical();
                GUILayout.BeginVertical();
            }


            GameObject obj = arry[k].gameObject;

            if (obj.name.StartsWith("UI_"))
            {
                ++i;

                // The toggle reflects the object's own active flag, and activation changes only
                // when the toggle is flipped.
                bool bsrrow = toggleBtn(obj.activeSelf, obj.name, GUILayout.Width(200));
                if (obj.activeSelf != bsrrow)
                    obj.TrySetActive(bsrrow);
            }
        }
        GUILayout.EndVertical();
    }

    private void DrawSkillRange()
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label("Radius/Length:", GUILayout.Height(26), GUILayout.Width(60));
        m_range = GUILayout.TextField(m_range, GUILayout.Height(26), GUILayout.Width(100));
        GUILayout.Label("Interior Angle/Width", GUILayout.Height(26), GUILayout.Width(60));
        m_Angel = GUILayout.TextField(m_Angel, GUILayout.Height(26), GUILayout.Width(100));
        float radius, angle;
        // Both boxes must parse as floats. Mode 0 treats them as radius and angle, mode 1 as
        // length and width. Drawing uses the hero's modelUnit transform as the origin.
        if (GUILayout.Button("Round/Sector", GUILayout.Height(40), GUILayout.Width(70)) && float.TryParse(m_range, out radius) && float.TryParse(m_Angel, out angle))
        {
            skillRangeTest.Draw(HeroMain.singleton.modelUnit.transform, 0, radius, angle);
        }
        float length, width;
        if (GUILayout.Button("Rectangle", GUILayout.Height(40), GUILayout.Width(40)) && float.TryParse(m_range, out length) && float.TryParse(m_Angel, out width))
        {
            skillRangeTest.Draw(HeroMain.singleton.modelUnit.transform, 1, length, width);
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Overlay of the current camera mode and its target.
    /// </summary>
    private void CameraStatusInfo()
    {
        if (CameraManager.singleton != null && CameraManager.singleton.cameraCtrl != null && CameraManager.singleton.cameraCtrl.curMode != null)
        {
            Transform target = CameraManager.singleton.cameraCtrl.curMode.GetCurTargetTransform();
            // A null target prints "null" names and zero positions.
            GUI.Label(new Rect(10, 100, 200, 500), string.Format("ModeNmae:{0}\nTarget:{1}\tTargetPos:{2}\nTargetRoot:{3}\tTargetRootPos:{4}", CameraManager.singleton.cameraCtrl.curMode.GetModeName(), target == null ? "null" : target.name, target == null ? Vector3.zero : target.position, target == null ? "null" : target.root.name, target == null ? Vector3.zero : target.root.position));
        }
    }

    private void HeroPropertyInfo()
    {

        if (HeroMain.singleton != null && HeroMain.singleton.heroProperty != null)
        {
            // SpeedModifyRate shows the configured SpeedModify only while m_speedModify is set,
            // and 1 otherwise. Speed, position and rotation show 0 while the hero has no model
            // unit.
            GUI.Label(new Rect(10, 100, 200, 500),
            string.Format("{0}\n\nSpeedModifyRate:{1}\nLastMoveSpeed:{2}\npos:{3}  rot:{4}",
            HeroMain.singleton.heroProperty.GetPropertyString(),
            HeroMain.singleton.m_speedModify ? HeroMain.singleton.heroCfg.SpeedModify : (EptFloat)1.0f,
            HeroMain.singleton.modelUnit != null ? HeroMain.singleton.modelUnit.heroCtrl.moveSpeed : 0,
            HeroMain.singleton.modelUnit != null ? HeroMain.singleton.position : Vector3.zero,
            HeroMain.singleton.modelUnit != null ? HeroMain.singleton.eulerAngles : Vector3.zero)
            );
        }

    }


    #region 封装方法
    /// <summary>
    /// 拖动条
    /// </summary>
    private bool Slider(string info, ref float num, int min, int max)
    {

        // Returns true only when the slider moved: dragging from 1.00 to 1.50 writes 1.5 into num
        // and returns true. A value within float tolerance of the old one counts as unchanged.
        GUILayout.BeginHorizontal();
        GUILayout.Label(info);
        float value = num;
        num = GUILayout.HorizontalSlider(num, min, max, GUILayout.Width(400));
        GUILayout.Label((num).ToString("f2"));
        GUILayout.EndHorizontal();

        if (Mathf.Approximately(num, value))
        {
            //当没有发生改变的时候 返回false
            return false;
        }
        return true;
    }
    /// <summary>
    /// 切换按钮
    /// </summary>
    private bool toggleBtn(bool state, string info, params GUILayoutOption[] options)
    {
        // The previous GUI.color is saved and restored so only this toggle is tinted: red when
        // off, green when on.
        Color cor = GUI.color;
        if (state != true)
        {
            GUI.color = Color.red;
        }
        else
            GUI.color = Color.green;
        // Drawn in the button style; returns the new state, which callers must assign back for a
        // click to take effect.
        bool result = GUILayout.Toggle(state, info, GUI.skin.button, options);
        GUI.color = cor;

        return result;
    }
    /// <summary>
    /// 标签
    /// </summary>
    private bool MathHelper(string selectButtonName)
    {
        // Clicking a closed section opens it and closes any other. Clicking the open one sets "",
        // so nothing is open but the menu stays expanded.
        if (GUILayout.Button(selectButtonName, GUILayout.Height(40), GUILayout.Width(60)))
        {
            if (m_selectGmName != selectButtonName)
            {
                m_selectGmName = selectButtonName;
            }
            else
            {
                m_selectGmName = "";
            }
        }
        // Checked on every pass, so the section's contents are redrawn on each pass while it stays
        // selected.
        return m_selectGmName == selectButtonName;
    }
   
    #endregion
    private string _platformMethodName = "";

    void ModifyQuizJson()
    {
        // Runs on every GUI pass while the quiz toggle is on, so the test URL is set and the
        // update is sent each time.
        QuizManager.quizTestJsonUrl = "quizTest1change";
        QuizManager.Send_tos_player_quiz_update();
    }


    void BlackCurtainOfBossBlood()
    {
        
    }

    private static string m_InputPrefabName = "";
    /// <summary>
    /// Shared text of the two DrawSkillRange input boxes.
    /// </summary>
    private static string m_range = "";
    private static string m_Angel = "";

    /// <summary>
    /// Draws nothing unless the log UI is open.
    /// </summary>
    static void logInfoInfo()
    {
        if (LogItem.isOpen)
        {

            // When the list is shown, this row is closed after the toolbar and a second row is
            // opened for the list. The EndHorizontal at the end closes whichever row is open.
            GUILayout.BeginHorizontal();

            // 日志开关
            LogItem.isShow = GUILayout.Toggle(LogItem.isShow, "Show Log");

            if (LogItem.isShow)
            {
                GUILayout.Label("Log Level");
                LogItem.isShowLogType = GUILayout.Toggle(LogItem.isShowLogType, "Log");
                LogItem.isShowWarningType = GUILayout.Toggle(LogItem.isShowWarningType, "Warning");
                LogItem.isShowErrorType = GUILayout.Toggle(LogItem.isShowErrorType, "Error");
                LogItem.isShowDetail = GUILayout.Toggle(LogItem.isShowDetail, "Show Details");

                GUILayout.Label("Filter String");
                LogItem.filterText = GUILayout.TextField(LogItem.filterText, GUILayout.Height(26), GUILayout.Width(100));

                if (GUILayout.Button("Clear Log", GUILayout.Width(100)))
                {
                    LogItem.logQueue.Clear();
                }

                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                // 日志输出框
                LogItem.scrollPos = GUILayout.BeginScrollView(LogItem.scrollPos, GUILayout.Width(400), GUILayout.Height(200));
                // Copies the queue so the loop reads a fixed array, oldest entry first.
                LogItem[] items = LogItem.logQueue.ToArray();
                for (int i = 0; i < items.Length; i++)
                {
                    // Only Log, Warning and Error are filtered by level; any other LogType, such
                    // as Exception or Assert, always passes this stage.
                    LogType type = items[i].type;
                    if (type == LogType.Log && LogItem.isShowLogType == false)
                    {
                        continue;
                    }
                    if (type == LogType.Warning && LogItem.isShowWarningType == false)
                    {
                        continue;
                    }
                    if (type == LogType.Error && LogItem.isShowErrorType == false)
                    {
                        continue;
                    }

                    // The filter is a case-sensitive substring match on the message only, not the
                    // stack. For example, "Net" matches "NetClient closed" but not "net closed".
                    if (string.IsNullOrEmpty(LogItem.filterText) == false)
                    {
                        if (items[i].content.Contains(LogItem.filterText) == false)
                        {
                            continue;
                        }
                    }

                    if (LogItem.isShowDetail)
                    {
                        // Detail mode adds the stack trace and the log type under the message.
                        GUILayout.TextArea(string.Format("{0}\n{1}\n{2}", items[i].content, items[i].statck, items[i].type));
                    }
                    else
                    {
                        GUILayout.TextArea(string.Format("{0}", items[i].content));
                    }
                }
                GUILayout.EndScrollView();
            }
            GUILayout.EndHorizontal();
        }
    }

}
