/*
 * Builds the settings panel that edits the user's battle parameters and offers account, support
 * and exit actions. Init finds every control by path, loads the user copy from GlobalBattleParams
 * on top of the configured defaults, and maps each parameter key to its array index; InitEvent
 * then wires sliders, clicks and dispatcher events to handlers. Parameter edits go through
 * SetUserParamValueByKey, which writes both the local user copy and GlobalBattleParams, while
 * UpdateParamsValue pushes a whole settings set back into the controls. Hiding or destroying the
 * panel exports the user copy to PlayerPrefs and raises a settings-update event. Init must run
 * before InitEvent and OnShow, since both use the fields it fills.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PanelParamSetting : BasePanel
{
    /// <summary>
    /// PlayerPrefs key under which SaveUserBattleParamSetting stores the URL-escaped export of the
    /// user settings.
    /// </summary>
    private const string SAVE_BATTLE_PARAM_KEY = "user_set_battle_params";

    private int time = 300;

    //默认战斗参数设置
    private ConfigBattleParamSetting m_defaultParamSetting;
    //用户战斗参数设置
    private ConfigBattleParamSetting m_userParamSetting;

    private Slider m_sliderSensity;
    private Slider m_sliderAim;
    private Slider m_sliderAimAcc;
    private Slider m_sliderMusic;
    private Slider m_sliderSound;
    private Slider m_sliderFightSound;
    private Slider m_sliderFov;
    private Toggle m_doubleJump;
    private Toggle m_rightJump;
    private Toggle m_lightGrenadeSwitchOn;
    private Toggle m_lightGrenadeSwitchOff;
    private Toggle m_battleAutoAudioSwitchOn;
    private Toggle m_battleAutoAudioSwitchOff;
    
    private Toggle m_showCityToggle;
    private Toggle m_hideCityToggle;
    private Toggle m_ChangeMatrixHand;
    private Toggle m_ChangeMatrixAuto;
    private Toggle m_leftHandToggle;
    private Toggle m_rightHandToggle;
    private Toggle m_crossPointToggle;
    private Toggle m_crossToggle;
    private Toggle m_circleCrossToggle;
    private Toggle m_KnifeAutoAimOpenToggle;
    private Toggle m_KnifeAutoAimCloseToggle;

    private Toggle m_HighPerformanceOpenToggle;
    private Toggle m_HighPerformanceCloseToggle;

    private Toggle m_FightDirectionTopToggle;
    private Toggle m_FightDirectionBottomToggle;
    private Toggle m_FightDirectionHideToggle;

    private Text m_sensityValue;
    private Text m_aimValue;
    private Text m_aimAccValue;
    private Text m_musicValue;
    private Text m_soundValue;
    private Text m_fightSoundValue;
    private Text m_fovValue;

    /// <summary>
    /// Each map records a parameter key's position in m_dataArr. SetUserParamValueByKey and
    /// GetParamByKey both read the user map, whichever source they index.
    /// </summary>
    private Dictionary<string, int> m_dicDefaultKeyToIndex;
    private Dictionary<string, int> m_dicUserKeyToIndex;

    private bool m_beAddBkPanel = false;
    private Button m_btnClose;
    private Button m_btnExit;
    private Button m_btnSend;
    private Button m_btnLogout;
    private Button m_btnScreen;
    private Button m_btnChangeServer;
    private Button m_btnFindCustomerService;

    private GameObject m_btnQuit;
    private GameObject m_btnReturn;
    private GameObject m_baseScrollDataGridGo;
    private GameObject m_btnScrollDataGridGo;
    private GameObject m_imgScrollGo;

    private GameObject m_shotGroup;
    private GameObject m_moveShop;
    private GameObject m_nomoveShop;
    private GameObject m_nomoveCheck;
    private GameObject m_moveCheck;

    private GameObject m_moveImage;
    private Text m_logoutText;
    private GameObject m_hallQuit;

    private GameObject m_AutoAimSetting;

    /// <summary>
    /// movingTime counts Update calls within one sweep, and upordown holds the sweep direction, -1
    /// or +1, for the animated image in the moving-shot preview.
    /// </summary>
    private int movingTime = 0;
    private int upordown = -1;
    /// <summary>
    /// Local position of that preview image, captured at the end of Init.
    /// </summary>
    private Vector3 initpos;
    private Text m_txtVersion;

    /// <summary>
    /// Registers the panel prefab path and queues the same path for preload as a UI resource.
    /// </summary>
    public PanelParamSetting()
        : base()
    {
        SetPanelPrefabPath("UI/Setting/PanelParamSetting");

        AddPreLoadRes("UI/Setting/PanelParamSetting", EResType.UI);
    }
  
    /// <summary>
    /// Hero list from ConfigHero; OnClickToggle walks it to build one per-hero AutoAim key per
    /// entry, such as "7_AutoAim" for a hero whose ID is 7.
    /// </summary>
    public ConfigHeroLine[] cfg; 
    /// <summary>
    /// Fills the fields from the panel transform by path, so renaming or moving a node in the
    /// prefab makes Find return null and the following gameObject or GetComponent access throw a
    /// NullReferenceException.
    /// </summary>
    public override void Init()
    {
        cfg = ConfigManager.GetConfig<ConfigHero>().GetHeroList();

        m_defaultParamSetting = ConfigManager.GetConfig<ConfigBattleParamSetting>();
        m_userParamSetting = ConfigBattleParamSetting.CreateInstance<ConfigBattleParamSetting>();
        // Must run before BuildKeyToIndex below, because the user index map is built from the
        // m_dataArr that this call fills.
        ReadUserBattleParamSetting();


        // Paths are relative to the panel root; rows under ScrollDataGrid/content hold the
        // individual settings.
        m_baseScrollDataGridGo = m_tran.Find("frame/ScrollDataGrid").gameObject;
        m_btnScrollDataGridGo = m_tran.Find("frame/btnScrollDataGrid").gameObject;
        m_imgScrollGo = m_tran.Find("frame/Image").gameObject;
        m_sliderSensity = m_tran.Find("frame/ScrollDataGrid/content/offen/Sensity/SensitySlider").gameObject.GetComponent<Slider>();
        m_sliderAim = m_tran.Find("frame/ScrollDataGrid/content/offen/Aim/AimSlider").gameObject.GetComponent<Slider>();
        m_sliderAimAcc = m_tran.Find("frame/ScrollDataGrid/content/offen/AimAcc/AimAccSlider").gameObject.GetComponent<Slider>();
        m_sliderMusic = m_tran.Find("frame/ScrollDataGrid/content/offen/Music/MusicSlider").gameObject.GetComponent<Slider>();
        m_sliderSound = m_tran.Find("frame/ScrollDataGrid/content/offen/Sound/SoundSlider").gameObject.GetComponent<Slider>();
        m_sliderFightSound = m_tran.Find("frame/ScrollDataGrid/content/offen/FightSound/SoundSlider").gameObject.GetComponent<Slider>();
        m_sliderFov = m_tran.Find("frame/ScrollDataGrid/content/offen/Fov/Slider").gameObject.GetComponent<Slider>();
        m_doubleJump = m_tran.Find("frame/ScrollDataGrid/content/offen/JumpGroup/double").gameObject.GetComponent<Toggle>();
        m_rightJump = m_tran.Find("frame/ScrollDataGrid/content/offen/JumpGroup/right").gameObject.GetComponent<Toggle>();
        m_battleAutoAudioSwitchOn = m_tran.Find("frame/ScrollDataGrid/content/offen/BattleAutoAudioGroup/AudioOn").gameObject.GetComponent<Toggle>();
        m_battleAutoAudioSwitchOff = m_tran.Find("frame/ScrollDataGrid/content/offen/BattleAutoAudioGroup/AudioOff").gameObject.GetComponent<Toggle>();
        m_crossPointToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/SetCrosshairs/crosshairsPoint").gameObject.GetComponent<Toggle>();
        m_crossToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/SetCrosshairs/crosshairs").gameObject.GetComponent<Toggle>();
        m_circleCrossToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/SetCrosshairs/circle").gameObject.GetComponent<Toggle>();
        
        m_KnifeAutoAimOpenToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/KnifeAutoAim/OpenKnifeAutoAim").gameObject.GetComponent<Toggle>();
        m_KnifeAutoAimCloseToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/KnifeAutoAim/CloseKnifeAutoAim").gameObject.GetComponent<Toggle>();
        m_AutoAimSetting = m_tran.Find("frame/ScrollDataGrid/content/offen/KnifeAutoAim/Setting").gameObject;

        m_HighPerformanceOpenToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/HighPerformance/OpenHighPerformance").gameObject.GetComponent<Toggle>();
        m_HighPerformanceCloseToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/HighPerformance/CloseHighPerformance").gameObject.GetComponent<Toggle>();
        
        m_showCityToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/ShowCity/show").GetComponent<Toggle>();
        m_hideCityToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/ShowCity/hide").GetComponent<Toggle>();

        m_FightDirectionTopToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/ShowFightDirection/topLeft").GetComponent<Toggle>();
        m_FightDirectionBottomToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/ShowFightDirection/bottomRight").GetComponent<Toggle>();
        m_FightDirectionHideToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/ShowFightDirection/hide").GetComponent<Toggle>();

        m_ChangeMatrixHand = m_tran.Find("frame/ScrollDataGrid/content/BasicSetting/ChangeMatrix/handChangeMatrix").GetComponent<Toggle>();
        m_ChangeMatrixAuto = m_tran.Find("frame/ScrollDataGrid/content/BasicSetting/ChangeMatrix/autoChangeMatrix").GetComponent<Toggle>();
        // Hides the whole ChangeMatrix row; its two toggles are still looked up above and bound in
        // InitEvent.
        m_tran.Find("frame/ScrollDataGrid/content/BasicSetting/ChangeMatrix".ToString()).gameObject.TrySetActive(false);
        m_leftHandToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/HandTypeBtn/leftHand").GetComponent<Toggle>();
        m_rightHandToggle = m_tran.Find("frame/ScrollDataGrid/content/offen/HandTypeBtn/rightHand").GetComponent<Toggle>();

        m_sensityValue = m_tran.Find("frame/ScrollDataGrid/content/offen/Sensity/Text").gameObject.GetComponent<Text>();
        m_aimValue = m_tran.Find("frame/ScrollDataGrid/content/offen/Aim/Text").gameObject.GetComponent<Text>();
        m_aimAccValue = m_tran.Find("frame/ScrollDataGrid/content/offen/AimAcc/Text").gameObject.GetComponent<Text>();
        m_musicValue = m_tran.Find("frame/ScrollDataGrid/content/offen/Music/Text").gameObject.GetComponent<Text>();
        m_soundValue = m_tran.Find("frame/ScrollDataGrid/content/offen/Sound/Text").gameObject.GetComponent<Text>();
        m_fightSoundValue = m_tran.Find("frame/ScrollDataGrid/content/offen/FightSound/Text").gameObject.GetComponent<Text>();
        m_fovValue = m_tran.Find("frame/ScrollDataGrid/content/offen/Fov/Text").gameObject.GetComponent<Text>();
        // The close button sits at the panel root, while the other buttons sit under frame.
        m_btnClose = m_tran.Find("btnClose").GetComponent<Button>();
        m_btnExit = m_tran.Find("frame/btnExit").GetComponent<Button>();
        m_btnSend = m_tran.Find("frame/btnAdvice").GetComponent<Button>();
        m_btnLogout = m_tran.Find("frame/btnLogout").GetComponent<Button>();
        m_btnScreen = m_tran.Find("frame/btnScreen").GetComponent<Button>();
        m_btnChangeServer = m_tran.Find("frame/btnchange").GetComponent<Button>();
        m_btnFindCustomerService = m_tran.Find("frame/btnFindCustomerService").GetComponent<Button>();
        m_btnFindCustomerService.gameObject.TrySetActive(ConfigManager.GetConfig<ConfigPlatformContent>().GetContent("ShowCustomerURLButton").ToLower() == "true");
        m_btnFindCustomerService.gameObject.TrySetActive(GlobalConfig.serverValue.customer_service_open);

        m_btnQuit = m_tran.Find("frame/quit").gameObject;
        m_btnReturn = m_tran.Find("frame/return").gameObject;
        
        m_dicDefaultKeyToIndex = new Dictionary<string, int>();
        m_dicUserKeyToIndex = new Dictionary<string, int>();
        BuildKeyToIndex(m_userParamSetting, m_dicUserKeyToIndex);
        BuildKeyToIndex(m_defaultParamSetting, m_dicDefaultKeyToIndex);

        m_txtVersion = m_tran.Find("frame/txtVersion").GetComponent<Text>();

        m_logoutText = m_tran.Find("frame/btnLogout/Text").GetComponent<Text>();

        // The shot group holds the two fire-mode options, each with a check image that marks the
        // selected one.
        m_shotGroup = m_tran.Find("frame/shotSetGroup").gameObject;
        m_nomoveShop = m_tran.Find("frame/shotSetGroup/noMovingshot").gameObject;
        m_moveShop = m_tran.Find("frame/shotSetGroup/Movingshot").gameObject;
        m_moveCheck = m_tran.Find("frame/shotSetGroup/Movingshot/Image").gameObject;
        m_nomoveCheck = m_tran.Find("frame/shotSetGroup/noMovingshot/Image").gameObject;

        m_moveImage = m_tran.Find("frame/shotSetGroup/Movingshot/image/right/Image").gameObject;
        initpos = m_moveImage.transform.localPosition;
    }

    public override void InitEvent()
    {
        // Each slider handler writes its parameter through SetUserParamValueByKey and refreshes
        // the text label beside the slider.
        m_sliderSensity.onValueChanged.AddListener(OnSensitySliderValueChange);
        m_sliderAim.onValueChanged.AddListener(OnAimSliderValueChange);
        m_sliderAimAcc.onValueChanged.AddListener(OnAimAccSliderValueChange);
        m_sliderMusic.onValueChanged.AddListener(OnMusicSliderValueChange);
        m_sliderSound.onValueChanged.AddListener(OnSoundSliderValueChange);
        m_sliderFightSound.onValueChanged.AddListener(OnFightSoundSliderValueChange);
        m_sliderFov.onValueChanged.AddListener(OnFovSliderValueChange);

        // Toggle choices are routed by pointer click rather than Toggle.onValueChanged, so
        // assigning isOn from code, as UpdateParamsValue does, never runs OnClickToggle.
        UGUIClickHandler.Get(m_tran.Find("frame/ScrollDataGrid/content/offen/JumpGroup/double").gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_tran.Find("frame/ScrollDataGrid/content/offen/JumpGroup/right").gameObject).onPointerClick += OnClickToggle;

        UGUIClickHandler.Get(m_ChangeMatrixHand.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_ChangeMatrixAuto.gameObject).onPointerClick += OnClickToggle;

        UGUIClickHandler.Get(m_leftHandToggle.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_rightHandToggle.gameObject).onPointerClick += OnClickToggle;

        UGUIClickHandler.Get(m_battleAutoAudioSwitchOn.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_battleAutoAudioSwitchOff.gameObject).onPointerClick += OnClickToggle;

        UGUIClickHandler.Get(m_crossPointToggle.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_crossToggle.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_circleCrossToggle.gameObject).onPointerClick += OnClickToggle;

        UGUIClickHandler.Get(m_KnifeAutoAimOpenToggle.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_KnifeAutoAimCloseToggle.gameObject).onPointerClick += OnClickToggle;

        // The Setting node beside the knife auto-aim toggles opens PanelAutoAimSetting instead of
        // changing a value.
        UGUIClickHandler.Get(m_AutoAimSetting).onPointerClick += (go,evenData)=>UIManager.PopPanel<PanelAutoAimSetting>(null, true);

        UGUIClickHandler.Get(m_HighPerformanceOpenToggle.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_HighPerformanceCloseToggle.gameObject).onPointerClick += OnClickToggle;


        // Restore loads the defaults into the user copy; UserSetting opens a separate
        // customisation panel.
        UGUIClickHandler.Get(m_tran.Find("frame/RestoreDefault").gameObject).onPointerClick += OnClickRestoreDefaultSetting;

        UGUIClickHandler.Get(m_tran.Find("frame/UserSetting").gameObject).onPointerClick += OnClickUserSetting;

        // City visibility is a server-side option, so these clicks go to OnClickVisibleCityToggle,
        // which sends a request instead of writing a battle parameter.
        UGUIClickHandler.Get(m_showCityToggle.gameObject).onPointerClick += OnClickVisibleCityToggle;
        UGUIClickHandler.Get(m_hideCityToggle.gameObject).onPointerClick += OnClickVisibleCityToggle;

        UGUIClickHandler.Get(m_FightDirectionTopToggle.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_FightDirectionBottomToggle.gameObject).onPointerClick += OnClickToggle;
        UGUIClickHandler.Get(m_FightDirectionHideToggle.gameObject).onPointerClick += OnClickToggle;

        // Closing hides this panel and, when one exists, the PanelSetting panel as well.
        UGUIClickHandler.Get(m_btnClose.gameObject, "WeakChoose").onPointerClick += (target, eventData) =>
        {
            HidePanel();

            PanelSetting panel = UIManager.GetPanel<PanelSetting>();
            if (panel != null)
                panel.HidePanel();
        };
        UGUIClickHandler.Get(m_btnExit.gameObject).onPointerClick += (target, eventData) =>
        {
            // When the SDK offers its own exit dialog, that dialog replaces the confirmation
            // below.
            if(SdkManager.IsSupportFunction("showPlatformExitDialog"))
            {
                SdkManager.ShowExitDialog();
                return;
            }

            // Otherwise a confirmation tip appends the platform ExitTip text; confirming calls
            // Quit, and cancelling only hides the tip.
            string str = "Do you want to quit now? \n" + ConfigManager.GetConfig<ConfigPlatformContent>().GetContent("ExitTip");
            UIManager.ShowTipPanel(str, () => Quit(), () =>
            {
                UIManager.HideTipPanel();
            }, true);
        };
        // Overseas builds hand the click to the SDK's customer services; all others open
        // PanelAdvice.
        UGUIClickHandler.Get(m_tran.Find("frame/btnAdvice")).onPointerClick += (target, eventData) =>
        {
            //海外
            if (SdkManager.IsOverSea)
            {
                SdkManager.openCustomerServices();
                return;
            }
            else
            {
                UIManager.PopPanel<PanelAdvice>();
            }
        };
        // Checks run in order: the iOS HK SDK, then the overseas SDK, then a generic logout if the
        // SDK supports it. When none applies, the click does nothing.
        UGUIClickHandler.Get(m_btnLogout.gameObject).onPointerClick += (target, eventData) =>
        {
            if (SdkManager.isIosHk)
            {
                IosHkSdk.LogoutSdkAccount();
                return;
            }
            if(SdkManager.IsOverSea)
            {
                SdkManager.CurrentSdk.Logout();
                return;
            }
            else if (SdkManager.IsSupportFunction("logout"))
            {
                SdkManager.Logout();
            }
        };
        // Changing server only destroys the panels from here.
        UGUIClickHandler.Get(m_btnChangeServer).onPointerClick += (  target, eventData) =>
        {
            UIManager.DestroyAllPanel();
        };
        // Flips UIManager.fullScreen on each click; OnShow shows this button only on PC.
        UGUIClickHandler.Get(m_btnScreen.gameObject).onPointerClick += (target, evt) =>
        {
            UIManager.fullScreen = !UIManager.fullScreen;
        };
        UGUIClickHandler.Get(m_btnQuit).onPointerClick += OnClickQuitBattle;
        UGUIClickHandler.Get(m_btnReturn).onPointerClick += OnClickBackBattle;
        UGUIClickHandler.Get(m_btnFindCustomerService).onPointerClick += OnClickFindCustomerService;

        // The option container and its inner Button both report the same choice, so a click
        // anywhere on an option selects it.
        UGUIClickHandler.Get(m_tran.Find("frame/shotSetGroup/noMovingshot")).onPointerClick += (target, eventData) =>
        {
            OnClickShotTog(m_nomoveShop, null);
        };

        UGUIClickHandler.Get(m_tran.Find("frame/shotSetGroup/Movingshot")).onPointerClick += (target, eventData) =>
        {
            OnClickShotTog(m_moveShop, null);
        };
        UGUIClickHandler.Get(m_tran.Find("frame/shotSetGroup/noMovingshot/Button")).onPointerClick += (target, eventData) =>
        {
            OnClickShotTog(m_nomoveShop, null);
        };
        UGUIClickHandler.Get(m_tran.Find("frame/shotSetGroup/Movingshot/Button")).onPointerClick += (target, eventData) =>
        {
            OnClickShotTog(m_moveShop, null);
        };


        // Events raised elsewhere keep the panel in step: the first two set the master AutoAim
        // value and its toggle pair on or off, and the third reloads the user copy from
        // GlobalBattleParams and saves it.
        GameDispatcher.AddEventListener("UI_BATTLEPARAM_SETTING_ATLEASTONE_OPEN_AUTOAIM", ActivateAutoAimToggle);
        GameDispatcher.AddEventListener("UI_BATTLEPARAM_SETTING_ALL_CLOSE_AUTOAIM", DeActivateAutoAimToggle);
        GameDispatcher.AddEventListener("UI_BATTLEPARAM_SETTING_REFRESH", RefreshUserParam);

    }


    /// <summary>
    /// English iOS and Android builds open a fixed page; every other platform opens the URL stored
    /// under CustomerURLTxt in the platform content config.
    /// </summary>
    private void OnClickFindCustomerService(GameObject targert, PointerEventData data)
    {
        if(SdkManager.isIosEn || SdkManager.isAndroidEn)
        {
            Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
            return;
        }
        Application.OpenURL(ConfigManager.GetConfig<ConfigPlatformContent>().GetContent("CustomerURLTxt"));
    }

    /// <summary>
    /// With isShow true, the settings scroll, its image and the version text appear and the button
    /// scroll hides; with false it is the reverse. The shot group is hidden in both cases.
    /// </summary>
    public void ShowTabContend(bool isShow = true)
    {
        m_txtVersion.gameObject.TrySetActive(isShow);
        m_baseScrollDataGridGo.TrySetActive(isShow);
        m_imgScrollGo.TrySetActive(isShow);
        m_btnScrollDataGridGo.TrySetActive(!isShow);
        m_shotGroup.TrySetActive(false);
        CheckLogoutBtn(true);
    }

    /// <summary>
    /// Shows only the shot group and hides the logout button through CheckLogoutBtn(false).
    /// </summary>
    public void ShowShotTab()
    {
        m_txtVersion.gameObject.TrySetActive(false);
        m_baseScrollDataGridGo.TrySetActive(false);
        m_imgScrollGo.TrySetActive(false);
        m_btnScrollDataGridGo.TrySetActive(false);
        m_shotGroup.TrySetActive(true);
        CheckLogoutBtn(false);
    }

    /// <summary>
    /// Picks the branch by GameObject name: Movingshot writes Fire 0 and noMovingshot writes Fire
    /// 1, the same values as the drift and stable branches of OnClickToggle. Both toggles and both
    /// check images are set explicitly so that only one option looks selected. Any other name
    /// changes nothing.
    /// </summary>
    private void OnClickShotTog(GameObject target, PointerEventData eventData)
    {
        if (target.name == "Movingshot")
        {
            SetUserParamValueByKey("Fire", 0);

            m_nomoveShop.GetComponent<Toggle>().isOn = false;
            m_moveShop.GetComponent<Toggle>().isOn = true;
            m_nomoveCheck.TrySetActive(false);
            m_moveCheck.TrySetActive(true);
        }
        else if (target.name == "noMovingshot")
        {
            // Inside battle, choosing the stationary mode also raises ui_click_stable before the
            // value is stored.
            if(UIManager.IsBattle())
            {
                GameDispatcher.Dispatch("ui_click_stable");
            }

            SetUserParamValueByKey("Fire", 1);
            m_nomoveShop.GetComponent<Toggle>().isOn = true;
            m_moveShop.GetComponent<Toggle>().isOn = false;
            m_nomoveCheck.TrySetActive(true);
            m_moveCheck.TrySetActive(false);
        }

    }


    /// <summary>
    /// 弹出退出战斗的退出框
    /// </summary>
    /// <param name="target"></param>
    /// <param name="eventData"></param>
    private void OnClickQuitBattle(GameObject target, PointerEventData eventData)
    {
        // A team captain gets PanelLeaveTip instead of the confirmation below.
        if (TeamModel.getIsSelfCaptain())
        {
            UIManager.PopPanel<PanelLeaveTip>();
            return;
        }

        string showText = "You will withdraw from the match and leave your team if you force to leave the battle. Continue?";
        string okLabel = "Quit";
        string cancelLabel = "Back";

        // Message choice runs in sequence and later matches overwrite earlier ones: one player per
        // camp or no battle state gives a plain confirmation, ow_teach gives the tutorial warning,
        // and a multi-player rule containing "rank" overrides both. For example, a rule named
        // team_rank with CampPlayersMax 5 ends with the ladder text.
        if (global::졶.WorldManager.singleton.GetGameRuleLine().CampPlayersMax <= 1 || BattleDataCenter.singleton == null
            || BattleDataCenter.singleton.gameState == GameState.None)
        {
            showText = "Confirm to quit?";
            okLabel = "Quit";
            cancelLabel = "Cancel";
        }

        if (global::졶.WorldManager.singleton.GetGameRule() == "ow_teach")
        {
            showText = "You can't go back to the tutorial again if you leave. Continue?";
            okLabel = "Quit";
            cancelLabel = "Cancel";
        }

        // Rank mode is detected by the substring "rank" in the rule name.
        if (global::졶.WorldManager.singleton.GetGameRuleLine().CampPlayersMax > 1 && global::졶.WorldManager.singleton.GetGameRule() != null && global::졶.WorldManager.singleton.GetGameRule().Contains("rank"))
        {
            showText = "Tons of Ladder Score will be deducted if you withdraw from Ladder Match midway. Continue?";
            okLabel = "Quit";
            cancelLabel = "Back";
        }



        // On confirm the client sends the leave request, stops a running stopwatch, marks the
        // tutorial finished when leaving ow_teach and hides both setting panels; on cancel it
        // behaves like the return button.
        UIManager.ShowTipPanel(showText, () =>
            {
                Net.Send(new tos_fight_leave());

                // When a stopwatch run is in progress, the enter flag is set before the stop
                // request is sent.
                if (TimeManagerInstance.IsProcessingStopWatch)
                {
                    TimeManagerInstance.IsEnterStopWatch = true;
                    Net.Send(new tos_record_stop_watch());
                }

                // Leaving the tutorial starts the guide's Finish chapter and saves that chapter
                // name in the client values.
                if (global::졶.WorldManager.singleton.GetGameRule() == "ow_teach")
                {
                    GuideManager.StartChapterName("Finish");
                    GlobalConfig.clientValue.guideChapterName = "Finish";
                    GlobalConfig.SaveClientValue("guideChapterName");
                }

                HidePanel();

                PanelSetting panel = UIManager.GetPanel<PanelSetting>();
                if (panel != null)
                    panel.HidePanel();
            }
            , () => { OnClickBackBattle(target, eventData); }, false, true, okLabel, cancelLabel);
    }


    /// <summary>
    /// Hides PanelSetting and this panel; on the web platform it also turns full screen back on.
    /// </summary>
    public void OnClickBackBattle(GameObject target, PointerEventData eventData)
    {
        PanelSetting panel = UIManager.GetPanel<PanelSetting>();
        if (panel != null)
            panel.HidePanel();
        HidePanel();

        if(Driver.m_platform == EnumPlatform.web)
        {
            UIManager.fullScreen = true;
        }
    }


    /// <summary>
    /// HK builds relabel the button and hide it in battle; iOS always hides it; elsewhere it is
    /// hidden in battle or when the SDK has no logout function, and otherwise follows isshow.
    /// </summary>
    private void CheckLogoutBtn(bool isshow=true)
    {
        if(SdkManager.isHk)
        {
            m_logoutText.text = "Switch Account";
            m_btnLogout.gameObject.TrySetActive(UIManager.IsBattle()? false :isshow);
            return;
        }

        if (Driver.m_platform == EnumPlatform.ios)
        {
            m_btnLogout.gameObject.TrySetActive(false);
        }
        else
            m_btnLogout.gameObject.TrySetActive(UIManager.IsBattle() || !SdkManager.IsSupportFunction("logout")? false :isshow);
    }

    /// <summary>
    /// When HasParams(1) holds, the first entry of m_params is cast to bool and picks the settings
    /// tab over the button tab; a non-bool entry throws InvalidCastException. Without it the
    /// settings tab is shown.
    /// </summary>
    public override void OnShow()
    {
        bool showScroDataGrid = true;
        if (HasParams(1))
        {
            showScroDataGrid = (bool)m_params[0];
        }
        ShowTabContend(showScroDataGrid);
        CheckLogoutBtn(true);

        m_btnScreen.gameObject.TrySetActive(Driver.m_platform == EnumPlatform.pc);
        UpdateParamsValue(m_userParamSetting);

        // Despite its name, isBattle is true outside battle: the close and advice buttons appear
        // outside battle, the quit and return buttons inside it.
        bool isBattle = !UIManager.IsBattle();
        m_btnClose.gameObject.TrySetActive(isBattle);

        bool showExitBtn = ConfigManager.GetConfig<ConfigPlatformContent>().GetContent("ShowExitButton").ToLower() == "true";
        // The exit button appears only outside battle and when the platform config ShowExitButton
        // reads "true" in any letter case.
        m_btnExit.gameObject.TrySetActive(!isBattle ? false :showExitBtn);
        m_btnSend.gameObject.TrySetActive(isBattle);
        m_btnQuit.TrySetActive(!isBattle);
        m_btnReturn.TrySetActive(!isBattle);


        // The null-conditional turns a missing WorldManager.singleton into null, which does not
        // equal 1, so the hide option is selected in that case.
        if(global::졶.WorldManager.singleton?.GetOption("area") == 1)
        {
            m_showCityToggle.isOn = true;
            m_hideCityToggle.isOn = false;
        }
        else
        {
            m_showCityToggle.isOn = false;
            m_hideCityToggle.isOn = true;
        }

        // Shows the current server name and client version in the panel footer.
        m_txtVersion.text = "Server:" + SdkManager.m_serverName + "   Version ID:" + Global.currentVersion;
        m_btnChangeServer.gameObject.TrySetActive(!UIManager.IsBattle());

    }

    /// <summary>
    /// Saving on hide persists the edits made while the panel was open.
    /// </summary>
    public override void OnHide()
    {
        SaveUserBattleParamSetting();
    }


    public override void OnBack()
    {
    }

    /// <summary>
    /// Saves first, then detaches the slider listeners that InitEvent added.
    /// </summary>
    public override void OnDestroy() 
    {
        SaveUserBattleParamSetting();
        m_sliderSensity.onValueChanged.RemoveListener(OnSensitySliderValueChange);
        m_sliderAim.onValueChanged.RemoveListener(OnAimSliderValueChange);
        m_sliderAimAcc.onValueChanged.RemoveListener(OnAimAccSliderValueChange);
        m_sliderMusic.onValueChanged.RemoveListener(OnMusicSliderValueChange);
        m_sliderSound.onValueChanged.RemoveListener(OnSoundSliderValueChange);
        m_sliderFightSound.onValueChanged.RemoveListener(OnFightSoundSliderValueChange);


    }

    /// <summary>
    /// Moves the preview image by 0.15 units on x and y per call in the direction held by upordown.
    /// After 200 moves the counter resets and the direction flips, so starting at -1 the image
    /// travels 30 units toward negative x and y, then 30 back, and repeats. The step is per call,
    /// not scaled by frame time.
    /// </summary>
    public override void Update()
    {
        if (movingTime >= 200)
        {
            movingTime = 0;
            upordown *= -1;
        }
        movingTime++;
        m_moveImage.transform.localPosition += new Vector3(0.15f, 0.15f, 0) * upordown;

    }

    /// <summary>
    /// Handles UI_BATTLEPARAM_SETTING_REFRESH by replacing the user array with GlobalBattleParams'
    /// current array and saving at once. The key-to-index map is not rebuilt, so the new array must
    /// keep the same key order.
    /// </summary>
    private void RefreshUserParam()
    {
        m_userParamSetting.m_dataArr = GlobalBattleParams.singleton.SaveArray();
        SaveUserBattleParamSetting();
    }

    /// <summary>
    /// Load receives the defaults first, then m_dataArr is replaced by the array from
    /// GlobalBattleParams, so the live global values are the ones the panel edits.
    /// </summary>
    private void ReadUserBattleParamSetting()
    {
        m_userParamSetting.Load(m_defaultParamSetting);
        m_userParamSetting.m_dataArr = GlobalBattleParams.singleton.SaveArray();
    }

    private void SaveUserBattleParamSetting()
    {
        string xml = m_userParamSetting.Export();
        PlayerPrefs.SetString(SAVE_BATTLE_PARAM_KEY, WWW.EscapeURL(xml));
        GameDispatcher.Dispatch("ui_setting_update");
    }

    /// <summary>
    /// The slider value is stored as is; the label shows it times 100, truncated, so 0.456 reads
    /// 45.
    /// </summary>
    private void OnSensitySliderValueChange(float curValue)
    {
        SetUserParamValueByKey("Sensity", curValue);
        int nowValue = (int)(curValue * 100);
        m_sensityValue.text = nowValue.ToString();
    }

    private void OnAimSliderValueChange(float curValue)
    {
        SetUserParamValueByKey("AimSensity", curValue);
        int nowValue = (int)(curValue * 100);
        m_aimValue.text = nowValue.ToString();
    }

    private void OnAimAccSliderValueChange(float curValue)
    {
        SetUserParamValueByKey("AimAccTimes", curValue);
        int nowValue = (int)(curValue * 100);
        m_aimAccValue.text = nowValue.ToString();
    }

    /// <summary>
    /// Music volume goes to both AudioManager and SoundManager.
    /// </summary>
    private void OnMusicSliderValueChange(float curValue)
    {
        SetUserParamValueByKey("Music", curValue);
        int nowValue = (int)(curValue * 100);
        m_musicValue.text = nowValue.ToString();
        AudioManager.MusicVolume = curValue;
        SoundManager.MusicVolume = curValue;
    }

    /// <summary>
    /// Only AudioManager receives the effect sound volume.
    /// </summary>
    private void OnSoundSliderValueChange(float curValue)
    {
        SetUserParamValueByKey("Sound", curValue);
        int nowValue = (int)(curValue * 100);
        m_soundValue.text = nowValue.ToString();

        AudioManager.SoundVolume = curValue;
    }

    private void OnFightSoundSliderValueChange(float curValue)
    {
        SetUserParamValueByKey("FightSound", curValue);
        int nowValue = (int)(curValue * 100);
        m_fightSoundValue.text = nowValue.ToString();
        AudioManager.FightSoundVolume = curValue;
    }

    /// <summary>
    /// The raw slider value is stored; Lerp clamps it to 0..1 and maps it to 80..100 for the label
    /// and 45..55 for the scene camera FOV, both truncated. For 0.25 the label reads 85 and the
    /// camera FOV is 47, from 47.5.
    /// </summary>
    private void OnFovSliderValueChange(float curValue)
    {
        SetUserParamValueByKey("Fov", curValue);
        int nowValue = (int)(Mathf.Lerp(80, 100, curValue));
        m_fovValue.text = nowValue.ToString();
        SGlobalConfig.gameSetting.SceneCameraFOV = (int)(Mathf.Lerp(45, 55, curValue));
        // CameraManager.singleton is null outside a scene camera context. Reset applies the new FOV
        // immediately when a camera exists.
        if (CameraManager.singleton != null)
        {
            CameraManager.singleton.Reset();
        }
    }

    /// <summary>
    /// Selects branches purely by the clicked GameObject name. Each parameter has its own
    /// independent if chain, and a name matching none of them does nothing. Two-way choices store 0
    /// and 1, three-way choices 0.1, 0.2 and 0.3, and several also dispatch an event carrying the
    /// same value.
    /// </summary>
    private void OnClickToggle(GameObject target, PointerEventData eventData)
    {
        if (target.name == "drift")
        {
            SetUserParamValueByKey("Fire", 0);
        }
        else if (target.name == "stable")
        {
            if(UIManager.IsBattle())
            {
                GameDispatcher.Dispatch("ui_click_stable");
            }
            SetUserParamValueByKey("Fire", 1);
        }

        if (target.name == "click")
        {
            SetUserParamValueByKey("Squat", 0);
        }
        else if (target.name == "press")
        {
            SetUserParamValueByKey("Squat", 1);
        }

        if (target.name == "double")
        {
            SetUserParamValueByKey("Jump", 0);
        }
        else if (target.name == "right")
        {
            SetUserParamValueByKey("Jump", 1);
        }

        if (target.name == "GrenadeOn")
        {
            SetUserParamValueByKey("Grenade", 1);
        }
        else if (target.name == "GrenadeOff")
        {
            SetUserParamValueByKey("Grenade", 0);
        }

        if (target.name == "LightOn")
        {
            SetUserParamValueByKey("LightGrenade", 1);
        }
        else if (target.name == "LightOff")
        {
            SetUserParamValueByKey("LightGrenade", 0);
        }

        if (target.name == "SwitchOn")
        {
            SetUserParamValueByKey("WeaponSwitch", 1);
        }
        else if (target.name == "SwitchOff")
        {
            SetUserParamValueByKey("WeaponSwitch", 0);
        }

        if (target.name == "AudioOn")
        {
            SetUserParamValueByKey("BattleAutoAudio", 1);
        }
        else if (target.name == "AudioOff")
        {
            SetUserParamValueByKey("BattleAutoAudio", 0);
        }

        if (target.name == "hand")
        {
            SetUserParamValueByKey("BecomeHero", 0);
        }
        else if (target.name == "auto")
        {
            SetUserParamValueByKey("BecomeHero", 1);
        }

        // Hand choice also raises UI_BATTLEPARAM_SETTING_HAND_TYPE with 0 for left or 1 for right.
        if (target.name == "leftHand")
        {
            SetUserParamValueByKey("HoldHand", 0);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_HAND_TYPE", 0);
        }
        else if (target.name == "rightHand")
        {
            SetUserParamValueByKey("HoldHand", 1);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_HAND_TYPE", 1);
        }

        if (target.name == "handChangeMatrix")
        {
            SetUserParamValueByKey("ChangeMatrix", 0);
        }
        else if (target.name == "autoChangeMatrix")
        {
            SetUserParamValueByKey("ChangeMatrix", 1);
        }

        // Crosshair, joystick, joystick-move and fight-direction styles are coded 0.1, 0.2 and,
        // where present, 0.3 rather than 0, 1 and 2; UpdateParamsValue compares against the same
        // float literals.
        if (target.name == "crosshairsPoint")
        {
            SetUserParamValueByKey("CrossType", 0.1f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_CROSS_TYPE", 0.1f);
        }
        else if (target.name == "crosshairs")
        {
            SetUserParamValueByKey("CrossType", 0.2f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_CROSS_TYPE", 0.2f);
        }
        else if (target.name == "circle")
        {
            SetUserParamValueByKey("CrossType", 0.3f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_CROSS_TYPE", 0.3f);
        }

        if (target.name == "Joystick1")
        {
            SetUserParamValueByKey("JoystickType", 0.1f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_JOYSTICK_TYPE", 0.1f);
        }
        else if (target.name == "Joystick2")
        {
            SetUserParamValueByKey("JoystickType", 0.2f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_JOYSTICK_TYPE", 0.2f);
        }
        else if (target.name == "Joystick3")
        {
            SetUserParamValueByKey("JoystickType", 0.3f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_JOYSTICK_TYPE", 0.3f);
        }

        if (target.name == "JoystickMove1")
        {
            SetUserParamValueByKey("JoystickMoveType", 0.1f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_JOYSTICK_MOVE_TYPE", 0.1f);
        }
        else if (target.name == "JoystickMove2")
        {
            SetUserParamValueByKey("JoystickMoveType", 0.2f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_JOYSTICK_MOVE_TYPE", 0.2f);
        }

        if (target.name == "normalKnife")
        {
            SetUserParamValueByKey("HeavyKnife", 0);
            // HeavyKnife stores 0 or 1, and the event carries the float 0f or 1f.
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_HEAVY_KNIFE_TYPE", 0f);
        }
        else if (target.name == "changeHeavy")
        {
            SetUserParamValueByKey("HeavyKnife", 1);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_HEAVY_KNIFE_TYPE", 1f);
        }

        // Every hero in cfg gets its own ID_AutoAim key set before the master AutoAim key. Each
        // such key must exist in the user index map, or the lookup throws KeyNotFoundException.
        // AutoAim.Enable is then read back from GlobalBattleParams rather than set directly.
        if (target.name == "OpenKnifeAutoAim")
        {
            for (int i = 0; i < cfg.Length; i++)
            {
                string key = cfg[i].ID.ToString() + "_" + "AutoAim";
                SetUserParamValueByKey(key, 1);
            }
            SetUserParamValueByKey("AutoAim", 1);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_OPEN_AUTOAIM");
            AutoAim.Enable = GlobalBattleParams.singleton.GetBattleParam("AutoAim")==1;           
        }
        else if (target.name == "CloseKnifeAutoAim")
        {
            for (int i = 0; i < cfg.Length; i++)
            {
                string key = cfg[i].ID.ToString() + "_" + "AutoAim";
                SetUserParamValueByKey(key, 0);
            }
            SetUserParamValueByKey("AutoAim", 0);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_CLOSE_AUTOAIM");
            AutoAim.Enable = GlobalBattleParams.singleton.GetBattleParam("AutoAim") == 1;
        }

        if(target.name == "OpenHighPerformance")
        {
            SetUserParamValueByKey("HighPerformance", 1);
            GlobalBattleParams.singleton.SetHighPerformance();
        }
        else if(target.name == "CloseHighPerformance")
        {
            SetUserParamValueByKey("HighPerformance", 0);
            GlobalBattleParams.singleton.SetHighPerformance();
        }

        // Fight direction compares against the names of the three toggles found in Init rather
        // than literals, so it follows those prefab node names.
        if (target.name == m_FightDirectionTopToggle.name)
        {
            SetUserParamValueByKey("FightDirection", 0.1f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_FIGHTDIRECTION_POSITION", 0.1f);
        }
        else if (target.name == m_FightDirectionBottomToggle.name)
        {
            SetUserParamValueByKey("FightDirection", 0.2f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_FIGHTDIRECTION_POSITION", 0.2f);
        }
        else if (target.name == m_FightDirectionHideToggle.name)
        {
            SetUserParamValueByKey("FightDirection", 0.3f);
            GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_FIGHTDIRECTION_POSITION", 0.3f);
        }
    }

    /// <summary>
    /// Only sends the area option to the server, 1 for show and 0 for hide; the toggles' displayed
    /// state comes from WorldManager's area option in OnShow.
    /// </summary>
    private void OnClickVisibleCityToggle(GameObject target, PointerEventData eventData)
    {
        if (target.name == "show")
        {
            tos_player_set_option reqFinished = new tos_player_set_option();
            reqFinished.option_type = "area";
            reqFinished.option_val = 1;
            Net.Send(reqFinished);
        }
        else if (target.name == "hide")
        {
            tos_player_set_option reqFinished = new tos_player_set_option();
            reqFinished.option_type = "area";
            reqFinished.option_val = 0;
            Net.Send(reqFinished);
        }
    }

    /// <summary>
    /// 恢复默认设置
    /// </summary>
    /// <param name="target"></param>
    /// <param name="eventData"></param>
    private void OnClickRestoreDefaultSetting(GameObject target, PointerEventData eventData)
    {
        // Load resets the user copy from the defaults, then UpdateParamsValue pushes every value
        // to the controls and GlobalBattleParams. The true flag lets it dispatch the restore event
        // when the default AutoAim is on.
        m_userParamSetting.Load(m_defaultParamSetting);
        UpdateParamsValue(m_userParamSetting, true);
    }

    private void OnClickUserSetting(GameObject target, PointerEventData eventData)
    {
        UIManager.PopChatPanel<PanelUserDefine>();
    }

    private void Quit()
    {
       Application.Quit();
    }

    /// <summary>
    /// Handles the event that turns AutoAim on: stores 1 and sets the toggle pair, without touching
    /// the per-hero keys or AutoAim.Enable.
    /// </summary>
    private void ActivateAutoAimToggle()
    {
        SetUserParamValueByKey("AutoAim", 1);
        m_KnifeAutoAimOpenToggle.isOn = true;
        m_KnifeAutoAimCloseToggle.isOn = false;
    }

    /// <summary>
    /// Mirror of the activate handler: stores 0 and selects the close toggle.
    /// </summary>
    private void DeActivateAutoAimToggle()
    {
        SetUserParamValueByKey("AutoAim", 0);
        m_KnifeAutoAimCloseToggle.isOn = true;
        m_KnifeAutoAimOpenToggle.isOn = false;
    }

    /// <summary>
    /// Records each entry's key with its array index; with duplicate keys the last index wins,
    /// because the indexer overwrites.
    /// </summary>
    private void BuildKeyToIndex(ConfigBattleParamSetting source, Dictionary<string, int> to)
    {
        for (int i = 0; i < source.m_dataArr.Length; i++)
        {
            to[source.m_dataArr[i].Key] = i;
        }
    }

    /// <summary>
    /// Looks up the key's index in the user map, which throws KeyNotFoundException for an unknown
    /// key. The write is skipped when the index lies past the current array, as after m_dataArr is
    /// replaced by a shorter one. Otherwise the value goes into the user copy and, under the same
    /// key, into GlobalBattleParams, so the two stay equal.
    /// </summary>
    private void SetUserParamValueByKey(string key, float newValue)
    {
        int index = m_dicUserKeyToIndex[key];
        if (index >= m_userParamSetting.m_dataArr.Length) return;

        ConfigBattleParamSettingLine user_battle = m_userParamSetting.m_dataArr[index];
        user_battle.value = newValue;
        GlobalBattleParams.singleton.SetBattleParam(key, newValue);
    }

    /// <summary>
    /// Indexes whichever source is passed with the user map, so that source must hold its keys at
    /// the same positions as the user settings.
    /// </summary>
    private ConfigBattleParamSettingLine GetParamByKey(ConfigBattleParamSetting source, string key)
    {
        return source.m_dataArr[m_dicUserKeyToIndex[key]];
    }

    /// <summary>
    /// Copies one settings set into the controls and into GlobalBattleParams. Assigning
    /// Slider.value raises onValueChanged when the value differs, so the slider handlers also run
    /// here and apply volumes and camera FOV. Toggle isOn changes do not reach OnClickToggle, which
    /// is bound to clicks, so each value is also pushed with SetBattleParam explicitly.
    /// </summary>
    private void UpdateParamsValue(ConfigBattleParamSetting source, bool RestoreDefaultSetting = false)
    {
        m_sliderSensity.value = GetParamByKey(source, "Sensity").value;
        int nowValue = (int)(m_sliderSensity.value * 100);
        m_sensityValue.text = nowValue.ToString();
        GlobalBattleParams.singleton.SetBattleParam("Sensity", m_sliderSensity.value);

        m_sliderAim.value = GetParamByKey(source, "AimSensity").value;
        nowValue = (int)(m_sliderAim.value * 100);
        m_aimValue.text = nowValue.ToString();
        GlobalBattleParams.singleton.SetBattleParam("AimSensity", m_sliderAim.value);

        m_sliderAimAcc.value = GetParamByKey(source, "AimAccTimes").value;
        nowValue = (int)(m_sliderAimAcc.value * 100);
        m_aimAccValue.text = nowValue.ToString();
        GlobalBattleParams.singleton.SetBattleParam("AimAccTimes", m_sliderAimAcc.value);
        m_sliderMusic.value = GetParamByKey(source, "Music").value;
        nowValue = (int)(m_sliderMusic.value * 100);
        m_musicValue.text = nowValue.ToString();
        GlobalBattleParams.singleton.SetBattleParam("Music", m_sliderMusic.value);

        m_sliderSound.value = GetParamByKey(source, "Sound").value;
        nowValue = (int)(m_sliderSound.value * 100);
        m_soundValue.text = nowValue.ToString();
        GlobalBattleParams.singleton.SetBattleParam("Sound", m_sliderSound.value);

        m_sliderFightSound.value = GetParamByKey(source, "FightSound").value;
        nowValue = (int)(m_sliderFightSound.value * 100);
        m_fightSoundValue.text = nowValue.ToString();
        GlobalBattleParams.singleton.SetBattleParam("FightSound", m_sliderFightSound.value);

        m_sliderFov.value = GetParamByKey(source, "Fov").value;
        nowValue = (int)(Mathf.Lerp(80, 100, m_sliderFov.value));
        m_fovValue.text = nowValue.ToString();
        GlobalBattleParams.singleton.SetBattleParam("Fov", m_sliderFov.value);

        // Any Jump value other than 0 selects the right toggle; only the chosen toggle of the pair
        // is switched on here.
        if (GetParamByKey(source, "Jump").value == 0)
        {
            m_doubleJump.isOn = true;
        }
        else
        {
            m_rightJump.isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("Jump", GetParamByKey(source, "Jump").value);

        if (GetParamByKey(source, "BattleAutoAudio").value == 0)
        {
            m_battleAutoAudioSwitchOff.isOn = true;
        }
        else
        {
            m_battleAutoAudioSwitchOn.isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("BattleAutoAudio", GetParamByKey(source, "BattleAutoAudio").value);

        if(GetParamByKey(source,"HoldHand").value == 0)
        {
            m_leftHandToggle.isOn = true;
        }
        else
        {
            m_rightHandToggle.isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("HoldHand", GetParamByKey(source, "HoldHand").value);

        if(GetParamByKey(source,"ChangeMatrix").value == 0)
        {
            m_ChangeMatrixHand.isOn = true;
        }
        else
        {
            m_ChangeMatrixAuto.isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("ChangeMatrix", GetParamByKey(source, "ChangeMatrix").value);

        // Float equality holds because values come from the same literals; a CrossType matching
        // none of the three leaves the toggles as they were.
        if (GetParamByKey(source, "CrossType").value == 0.1f)
        {
            m_crossPointToggle.isOn = true;
        }
        else if(GetParamByKey(source, "CrossType").value == 0.2f)
        {
            m_crossToggle.isOn = true;
        }
        else if(GetParamByKey(source, "CrossType").value == 0.3f)
        {
            m_circleCrossToggle.isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("CrossType", GetParamByKey(source, "CrossType").value);

        // With the restore flag, the restore event is dispatched only when the AutoAim value is
        // on.
        if (GetParamByKey(source, "AutoAim").value == 0)
        {
            m_KnifeAutoAimCloseToggle.isOn = true;
            m_KnifeAutoAimOpenToggle.isOn = false;
        }
        else 
        {
            m_KnifeAutoAimOpenToggle.isOn = true;
            m_KnifeAutoAimCloseToggle.isOn = false;
            if (RestoreDefaultSetting)
            { 
              GameDispatcher.Dispatch("UI_BATTLEPARAM_SETTING_RESTORE_DEFAULT_SETTING");
            }
        }
        GlobalBattleParams.singleton.SetBattleParam("AutoAim", GetParamByKey(source, "AutoAim").value);

        if(GetParamByKey(source,"HighPerformance").value == 0)
        {
            m_HighPerformanceCloseToggle.isOn = true;
        }
        else
        {
            m_HighPerformanceOpenToggle.isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("HighPerformance", GetParamByKey(source, "HighPerformance").value);

        // All three fight-direction toggles are set explicitly, so exactly one shows as selected
        // when the value is 0.1, 0.2 or 0.3.
        if(GetParamByKey(source,"FightDirection").value == 0.1f)
        {
            m_FightDirectionTopToggle.isOn = true;
            m_FightDirectionBottomToggle.isOn = false;
            m_FightDirectionHideToggle.isOn = false;
        }
        else if (GetParamByKey(source, "FightDirection").value == 0.2f)
        {
            m_FightDirectionTopToggle.isOn = false;
            m_FightDirectionBottomToggle.isOn = true;
            m_FightDirectionHideToggle.isOn = false;
        }
        else if (GetParamByKey(source, "FightDirection").value == 0.3f)
        {
            m_FightDirectionTopToggle.isOn = false;
            m_FightDirectionBottomToggle.isOn = false;
            m_FightDirectionHideToggle.isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("FightDirection", GetParamByKey(source, "FightDirection").value);

        // Fire 0 selects the moving-shot option; any other value selects the stationary option.
        if (GetParamByKey(source, "Fire").value == 0)
        {
            m_moveCheck.TrySetActive(true);
            m_moveShop.GetComponent<Toggle>().isOn = true;
            m_nomoveCheck.TrySetActive(false);
            m_nomoveShop.GetComponent<Toggle>().isOn = false;
        }
        else
        {
            m_moveCheck.TrySetActive(false);
            m_moveShop.GetComponent<Toggle>().isOn = false;
            m_nomoveCheck.TrySetActive(true);
            m_nomoveShop.GetComponent<Toggle>().isOn = true;
        }
        GlobalBattleParams.singleton.SetBattleParam("Fire", GetParamByKey(source, "Fire").value);


    }
}
