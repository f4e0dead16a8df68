/*
 * Runs the in-battle HUD panel. Init finds the child widgets and builds the sub-UIs, InitEvent
 * wires key mappings and dispatcher events, OnShow resets the HUD for each showing, and Update
 * steps every frame-driven widget. UpdateTouch splits touches by screen half: a joystick finger,
 * whose clamped offset becomes the direction returned by GetDir, and an aim finger that turns the
 * camera and can drag the aim button. Health is shown as five layered values; SetHpInfo stores new
 * targets in m_ChangeHpList and OnUpdate moves the displayed m_CurHpList toward them. Network
 * handlers queue kill feed, contribution and death summary data, and Update drains those queues a
 * little at a time.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PanelSBattle : BasePanel
{
	private const int MAX_KILL_INFO_SHOW = 4;

	public static float TOUCH_MOVE_SENSITIVITY = 1.5f;

	/// <summary>
	/// PlayerPrefs key under which the user's control layout is saved as a URL-escaped string;
	/// ReadControlPosFromPlayerPrefs deletes it when the saved text no longer loads.
	/// </summary>
	private const string SAVE_BATTLE_UI_POS_KEY = "user_set_battle_ui_pos_03";

	/// <summary>
	/// Age in seconds, measured against Time.realtimeSinceStartup, after which refreshChat leaves a
	/// message out and checkChatDataGrid triggers a rebuild of the grid.
	/// </summary>
	private const float DELAY_REMOVE_CHAT_MSG = 15f;

	/// <summary>
	/// Sprite name prefixes for the five medal slots. Toc_fight_update_rank appends the rank, 1 to
	/// 3, so slot 0 at rank 2 loads "kill2" from the Battle2 atlas.
	/// </summary>
	public static string[] m_medalname = new string[5]
	{
		"kill",
		"ad",
		"adt",
		"damage",
		"health"
	};

	private enum JUMP_BUTTON_DEFINE
	{
		DOUBLEB,
		SINGLEB
	}

	/// <summary>
	/// One MyTouch list per touch count, filled by GetTouchs. A frame with the same touch count as
	/// an earlier one gets back the same list and the same MyTouch objects instead of new ones.
	/// </summary>
	private Dictionary<int, List<MyTouch>> m_mapMyTouch = new Dictionary<int, List<MyTouch>>();

	private Button m_btnMatch;

	private GameObject m_setting_btn;

	private TouchRotationSmooth m_touchRotationSmooth;

	private PanelTouch m_panelTouch;

	private GameObject m_goJoystickCross;

	private GameObject m_goJoystickTriangle;

	private GameObject m_goJoystick;

	private GameObject m_goJoyback;

	private GameObject m_cloneJoybackGo;

	private RectTransform m_cloneJoybackRt;

	private float m_heavyKnifeAtkType;

	/// <summary>
	/// Joystick mode. With 0.2f, UpdateTouch keeps the offset between stick and finger taken when
	/// the touch began, so the stick does not jump under the finger.
	/// </summary>
	private float m_joystickMoveType = 0.1f;

	private Image m_JoybackImg;

	private Image m_JoystickImg;

	private Vector2 m_kOrigJoyPos;

	/// <summary>
	/// Rest position of the stick inside the joystick background. SetJoyPos measures every offset
	/// from here and puts the stick back here on release.
	/// </summary>
	private Vector2 m_kOrigStickPos;

	/// <summary>
	/// Finger that owns the joystick, or -1 when none. Set by a Began touch in the left screen half
	/// and cleared only by that finger's Ended phase.
	/// </summary>
	public int m_iJoyFingerId = -1;

	/// <summary>
	/// Distance the stick may travel, half the background width. m_fMaxJoyDisPow and
	/// m_fSlowJoyDisPow hold the squared full radius and the squared 70 percent radius, so
	/// SetJoyPos compares squared distances without a square root.
	/// </summary>
	private float m_fMaxJoyDis;

	private float m_fMaxJoyDisPow;

	private float m_fSlowJoyDisPow;

	/// <summary>
	/// True while a finger owns the joystick, so a second touch in the left half cannot take it
	/// over.
	/// </summary>
	private bool m_bJoyTouch;

	private GameObject m_goAim;

	private RectTransform m_rtAim;

	private GameObject m_goShoot;

	private Image m_imgShoot;

	private Sprite m_spriteBtnFire;

	private Sprite m_spriteBtnFirePress;

	private RectTransform m_rtShoot;

	private Vector3 m_kAimOriginPos;

	/// <summary>
	/// Parent of the panel root. Touch points are converted into its local space for the aim image,
	/// and IsInShootArea uses its rect as the bounds.
	/// </summary>
	private static RectTransform m_parentRectTransform;

	/// <summary>
	/// Set false when a touch began on a Button other than Aim, so that finger's moves do not drag
	/// the aim image.
	/// </summary>
	private bool m_needMoveAimImage = true;

	private Vector3 m_vecDelta;

	private float m_fMaxShootDis;

	private float m_fMaxShootDisPow;

	/// <summary>
	/// Finger that turns the camera, or -1 when none; only one aim finger is tracked at a time.
	/// </summary>
	public int m_iAimFingerId = -1;

	private GameObject m_goReload;

	private GameObject m_goJump;

	/// <summary>
	/// Unit joystick direction with screen x in x and screen y in z, returned by GetDir; zero while
	/// the stick rests or is released.
	/// </summary>
	private Vector3 m_moveDir = Vector3.zero;

	private GameObject m_goJumpLeft;

	private GameObject m_crouch;

	private Image m_goJumpImage;

	private Image m_goJumpLeftImage;

	private ViewGroup m_crossHairsViewGroup;

	private DataGrid m_dataGridChat;

	private InputField m_chatInput;

	private GameObject m_btnChat;

	private GameObject m_btnChangeChatChannel;

	private GameObject m_btnAudio;

	private GameObject m_btnQuickInput;

	/// <summary>
	/// Channel used for outgoing chat, switched between Team and Fight by OnChangeChatChannel.
	/// </summary>
	private MessageType m_chatchannel;

	private GameObject m_skillGO;

	private GameObject m_goCancelSkill;

	public GameObject goShoot => m_goShoot;

	/// <summary>
	/// Speech ids waiting to be played one after another by PlayNextAudio.
	/// </summary>
	private Queue<int> _audio_play_list = new Queue<int>();

	private Image[] m_medals;

	private Image m_FightDirectionIcon;

	private GameObject m_FightDirectionBtn;

	private GameObject m_FightDirectionPanel;

	/// <summary>
	/// True while the direction view loads, so clicks during the load do not start a second load.
	/// </summary>
	private bool m_FightDirectionView_loading;

	/// <summary>
	/// Placement chosen by the FightDirection battle param; changeFightDirection knows the values
	/// 0.1f, 0.2f and 0.3f.
	/// </summary>
	private float m_FightDirectionType;

	/// <summary>
	/// Default control layout. UpdateUserSetUIPos walks its keys and uses a line from the saved
	/// layout in place of a default line wherever one exists.
	/// </summary>
	private ConfigBattleUIControlPos m_defaultControlPosInfo;

	private Sprite jumpSp;

	private Sprite flybtn;

	private Sprite flyOn;

	/// <summary>
	/// Speech id being played, 0 when idle, or -1 while the speech button is held, which keeps
	/// PlayNextAudio from starting anything.
	/// </summary>
	private int _current_audio;

	private GameObject m_tabtips;

	/// <summary>
	/// Time.timeSinceLevelLoad of the last fly toggle. CheckPharaFlyAndJumpBtn ends the fly state
	/// only when the hero is grounded and at least 0.2 s have passed since this time; the value -1
	/// lets that check pass at once.
	/// </summary>
	private float JumpBtnStartTime;

	private bool JumpStartTimeIsGround = true;

	private Image m_chatChannelImg;

	private GameObject m_chargebtn;

	private GameObject m_goIsLine;

	private GameObject m_goIsBoom;

	private GameObject m_fullBg;

	private GameObject m_pinggo;

	private Image m_ping;

	private Text m_pingtxt;

	private PanelZarya m_panelZarya;

	private PanelBattleBoardCast m_pbbc;

	private Text udpping;

	/// <summary>
	/// Static flag that stops Update from popping the broadcast panel again while one is shown;
	/// OnShow clears it.
	/// </summary>
	public static bool isShowBroadCast;

	private Image m_jumpImg;

	public static int ping;

	/// <summary>
	/// Seconds gathered since the last refresh in UpdateFps, which refreshes its texts once per
	/// second.
	/// </summary>
	private float m_fTick;

	private GameObject m_goFps;

	private Text m_txtFps;

	private Text m_power;

	private Text m_mem;

	private Text m_memuse;

	private Text textNetScore;

	/// <summary>
	/// Time of the last expiry check in checkChatDataGrid, which checks at most every 5 s.
	/// </summary>
	private float lastUpdateChat;

	/// <summary>
	/// Offset from the touch point to the stick, taken when the joystick touch began; added to
	/// every later point while m_joystickMoveType is 0.2f.
	/// </summary>
	private Vector2 m_joyOffsetVector2;

	private GameObject m_TipGo;

	private Text m_TipText;

	private Image m_HeadIcon;

	private Image m_imgBound;

	private Text m_LevelText;

	public GameObject m_vip;

	public Text m_viplevel;

	private Transform m_headEffectTran;

	private Text m_HpText;

	private OWHealthBar m_HpBarBg;

	private OWHealthBar m_HpBar;

	private OWHealthBar m_HpBarFrame;

	private Image m_HpBarBuffBg;

	private Image m_HpBarBuffIcon;

	private Image m_FirePowerBar;

	private GameObject m_pinsiEffectParent;

	private float m_CurHp;

	/// <summary>
	/// Target total minus displayed total of health. OnUpdate animates while it is nonzero and sets
	/// it to 0 once a frame moves no layer.
	/// </summary>
	private float m_ChangeHpDelta;

	private bool m_boolchange;

	/// <summary>
	/// Displayed value of each of the five health layers, in the order SetBarProgress takes them:
	/// white, yellow, addyellow, blue, unknown.
	/// </summary>
	private List<float> m_CurHpList;

	/// <summary>
	/// Target value of each health layer, written by SetHpInfo and read by OnUpdate as the end
	/// point of the animation.
	/// </summary>
	private List<float> m_ChangeHpList;

	/// <summary>
	/// Time since the last change of target; OnUpdate uses it to ramp the step size up over 0.1 s.
	/// </summary>
	private float m_HpChangeTime;

	private Slider m_powerSlider;

	private Transform m_sliderHandle;

	private UIEffect m_sliderHandleEffect;

	private UIEffect m_pinsiEffect;

	private GameObject m_goRoleInfo;

	private GameObject behitGo;

	private GameObject behitJuJiGo;

	private GameObject hitEffectParent;

	/// <summary>
	/// Attacker position, plus the hero's position and facing, at the last hit. UpdateBeHitAngles
	/// compares against them and re-aims the hit markers once the hero moves or turns.
	/// </summary>
	private Vector3 attackerPos;

	private Vector3 lastBeHitPos;

	private Vector3 lastMainDir;

	/// <summary>
	/// Every hit direction marker made by CreateBeHitGO; each BeHitInfo is also handed a reference
	/// to this list.
	/// </summary>
	private List<BeHitInfo> beHitImgList = new List<BeHitInfo>();

	private UIEffect m_topEffect;

	private UIEffect m_top_right_Effect;

	private UIEffect m_top_left_Effect;

	private UIEffect m_left_Effect;

	private UIEffect m_right_Effect;

	private UIEffect m_down_right_Effect;

	private UIEffect m_down_left_Effect;

	private UIEffect m_down_Effect;

	/// <summary>
	/// TimerManager id of the pending end timer for each hit direction, keyed 1 to 8 as used in
	/// HeroBeHit.
	/// </summary>
	private Dictionary<int, int> effTimeUid = new Dictionary<int, int>();

	private LowHpTip lowHpTip;

	/// <summary>
	/// Damage summed over the last 0.5 s: each hit adds its damage and a timer subtracts it again,
	/// and GetHitInfoImage picks the marker size from this total.
	/// </summary>
	private float m_HitBodyDegree;

	private Sequence m_HitBodySequence;

	private float m_HitHeadDegree;

	private Sequence m_HitHeadSequence;

	private Transform m_BodyHitTrans;

	private Transform m_HeadHitTrans;

	private ConfigBulletLine bullet;

	/// <summary>
	/// Image names taken from ConfigHitXSize by InitHitInfo; shown for a moment before the final
	/// marker when a hit reaches the top size.
	/// </summary>
	private string m_sightSecondSrc_1;

	private string m_sightSecondSrc_2;

	private float add_damage;

	/// <summary>
	/// Number of 0.5 s damage timers that ran out since the last hit; GetHitInfoImage treats the
	/// value 1 as a special case.
	/// </summary>
	private int reduceTime;

	/// <summary>
	/// Rest anchored position of each head marker image, keyed by image name; m_headOffsetSightPos
	/// holds the direction each image slides on a head hit.
	/// </summary>
	private Dictionary<string, Vector2> m_headSightPos = new Dictionary<string, Vector2>();

	private Dictionary<string, Vector2> m_headOffsetSightPos = new Dictionary<string, Vector2>();

	private GameObject m_harmListTips;

	private Image m_beKillGunImg;

	private Text m_killerNameText;

	private Text m_harmTipGunNameText;

	private GameObject[] m_harmTextList = new GameObject[5];

	/// <summary>
	/// TimerManager id of the timer that hides the death summary after the rule's watch time.
	/// </summary>
	private int m_showTime;

	/// <summary>
	/// Deaths waiting for the kill feed; UpdateKillInfo takes at most one every 0.2 s.
	/// </summary>
	private List<toc_fight_actor_die> dieList = new List<toc_fight_actor_die>();

	/// <summary>
	/// Free kill feed entries. m_showKillInfoList holds the entries on screen, oldest first.
	/// </summary>
	private List<KillInfo> m_killInfoList = new List<KillInfo>();

	private List<KillInfo> m_showKillInfoList = new List<KillInfo>();

	private GameObject m_killInfoGo;

	private GameObject m_killGO;

	private GameObject killEnemyGo;

	private CanvasGroup killEnemyCanvasGroup;

	private float lastTime;

	private Tweener killEnemyTween;

	private Tweener killEnemyTweenScale;

	private int killEnemyTimeId;

	private Tweener bgTween;

	private List<Tweener> moveYTween = new List<Tweener>();

	/// <summary>
	/// World position of the first kill feed entry, where every clone and every new entry is
	/// placed.
	/// </summary>
	private Vector3 m_oriPos;

	/// <summary>
	/// Names of heroes the local player killed whose kill line is already queued;
	/// Toc_fight_contribute skips one matching server message for each name.
	/// </summary>
	private List<string> m_selfKillName = new List<string>();

	/// <summary>
	/// Names from server contribution messages; Toc_fight_actor_die skips its own kill line for a
	/// name found here and removes the name.
	/// </summary>
	private List<string> m_ContributeName = new List<string>();

	private Text txt_contribute;

	private GameObject m_contributeGo;

	/// <summary>
	/// Four contribution line slots used in turn by GetContrbuteInfoThenMove.
	/// </summary>
	private List<ContributeInfo> m_contributeInfoInfoList = new List<ContributeInfo>();

	/// <summary>
	/// Text lines waiting for a contribution slot; UpdateContributeInfo shows at most one of these
	/// and one server record per frame.
	/// </summary>
	private List<string> contributeStringList = new List<string>();

	private List<p_data_contribute> contributeDataList = new List<p_data_contribute>();

	private UIEffect contributeEffect;

	private UIEffect contributeEffect2;

	/// <summary>
	/// Index of the last used contribution slot, advanced modulo 4.
	/// </summary>
	private int m_contributeInfoCurrentIndex;

	/// <summary>
	/// Time the kill sound last played, which limits it to once per second.
	/// </summary>
	private float lastUpdateContributeInfoTime;

	private GameObject GodTimeObj;

	private Image godTimeBar;

	/// <summary>
	/// Remaining god time. UpdateGodTime subtracts smoothDeltaTime times 1000 each frame, so it
	/// counts in milliseconds, and it is reset to the rule's GodTime by OnShowWeaponInfoUI.
	/// </summary>
	private float godTime;

	private Text m_BulletInfo;

	private Text m_ReloadAmmoInfo;

	private Transform m_SkillItemTrans;

	private Transform m_WeaponItem;

	private Image m_WeaponImg;

	/// <summary>
	/// Skill buttons rebuilt by InitHeroSkillInfo in creation order; showSkill1, showSkill2 and
	/// UpdateUserSetUIPos address them by list index.
	/// </summary>
	private List<SkillUIItem> m_SkillItemList = new List<SkillUIItem>();

	/// <summary>
	/// Icon of the hero's Skill3, applied to the charge done icon.
	/// </summary>
	private string m_PowerSkillIcon;

	private SkillUIItem m_LingYinSkillUIItem;

	private Image m_ChargingBar;

	private Text m_ChargingPercent;

	private GameObject m_ChagringDoneGo;

	private Image m_ChargingDoneIcon;

	private Transform m_StartEffectSlot;

	private Transform m_EffectSlot;

	private UIEffect m_PowerStartEffect;

	private UIEffect m_PowerEffect;

	/// <summary>
	/// Charge percent from the previous SetChargePowerInfo call, used to spot a drop and the first
	/// time 100 is reached.
	/// </summary>
	private float m_LastPercent;

	private GameObject m_btnChangeHero;

	private GameObject m_chargeGo;

	private GameObject m_powerGo;

	private Image m_powerbar;

	private GameObject m_biggo;

	/// <summary>
	/// True once the full-charge effect has played, so ShowPowerEffect does not start it again
	/// until the percent falls below 100.
	/// </summary>
	public bool hasEffectPlay;

	private Transform m_songsign;

	private Transform m_hpbuff;

	private Transform m_hpJiantou;

	private Transform m_speedbuff;

	private Transform m_speedJiantou;

	private Transform m_buffnumber;

	private Transform m_hpVol;

	private Transform m_speedVol;

	private Image m_hpVolImg;

	private Image m_speedVolImg;

	private Text txt_buffnumber;

	private Transform tran_QiangYinEffect;

	/// <summary>
	/// Count from toc_fight_misc_data, never below 0; the arrow icons show only while it is
	/// positive.
	/// </summary>
	private int buffnumber;

	/// <summary>
	/// True while the hp song is active; ShowSongVal and SetSongVal use it to pick the hp or the
	/// speed bar.
	/// </summary>
	private bool isHpSong;

	private GameObject m_autoAmiSkillGo;

	private GameObject m_targetPos;

	/// <summary>
	/// Id of the last target shown by SetAutoSkillUIPos; a new id restarts the target marker
	/// animation.
	/// </summary>
	private int lastId;

	private GameObject m_canHitPrefab;

	/// <summary>
	/// Pool of can-hit markers. SetCanHitUIPos grows it as needed and hides entries past the
	/// current position list.
	/// </summary>
	private List<GameObject> m_canHitCatchGo = new List<GameObject>();

	/// <summary>
	/// Time of the last target position update; UpdateAutoSkillUI hides the target marker when none
	/// arrives within 0.3 s.
	/// </summary>
	private float m_lastTime;

	private Image m_cir_2;

	private Image m_cir_3;

	private Transform m_inside;

	private Transform m_external;

	/// <summary>
	/// One effect per skill, made on its first show, hidden by OnHide and kept for later shows.
	/// </summary>
	private Dictionary<SkillBase, UIEffect> m_skillEffectDic = new Dictionary<SkillBase, UIEffect>();

	public GameObject FightDirectionPanel => m_FightDirectionPanel;

	/// <summary>
	/// Registers the prefab plus the atlases and child panels to load ahead of the panel, so the
	/// sprites and views used by Init and InitEvent are at hand.
	/// </summary>
	public PanelSBattle()
	{
		SetPanelPrefabPath("UI/Battle/PanelSBattle");
		AddPreLoadRes("UI/Battle/PanelSBattle", EResType.UI);
		AddPreLoadRes("Atlas/Battle2", EResType.Atlas);
		AddPreLoadRes("Atlas/Icon", EResType.Atlas);
		AddPreLoadRes("Atlas/Role", EResType.Atlas);
		AddPreLoadRes("Atlas/SkillIcon", EResType.Atlas);
		m_pixelPrefect = false;
		AddPreLoadRes("Atlas/Common", EResType.Atlas);
		AddPreLoadRes("Atlas/Common2", EResType.Atlas);
		AddPreLoadPanel<PanelCrosshairs>();
		AddPreLoadPanel<PanelHanzoCrosshairs>();
		AddPreLoadPanel<PanelHeroBase>();
		AddPreLoadPanel<PanelZenyatta>();
		AddPreLoadPanel<PanelReinhardt>();
		AddPreLoadPanel<PanelOccupy>();
		AddPreLoadPanel<PanelPlayModelTeamPvp>();
		AddPreLoadPanel<PanelCenterTip>();
		AddPreLoadPanel<PanelZarya>();
		AddPreLoadPanel<PanelAna>();
		AddPreLoadPanel<PanelAngel>();
		AddPreLoadPanel<PanelBattleBoardCast>();
	}

	/// <summary>
	/// Places the direction button from the saved FightDirection param and then hides it, whatever
	/// the param says.
	/// </summary>
	private void InitFightDirection()
	{
		m_FightDirectionBtn = m_tran.Find("FightDirectionBtn").gameObject;
		m_FightDirectionIcon = m_FightDirectionBtn.GetComponent<Image>();
		m_FightDirectionType = GlobalBattleParams.singleton.GetBattleParam("FightDirection");
		changeFightDirection(m_FightDirectionType);
		m_FightDirectionBtn.gameObject.TrySetActive(false);
	}

	/// <summary>
	/// First click loads the direction view and adopts it under the panel; later clicks toggle it,
	/// calling Init on its FightDirectionPanel each time it is shown. A click while loading does
	/// nothing.
	/// </summary>
	private void OnBtnFightDirectionClick(GameObject target, PointerEventData eventData)
	{
		if (m_FightDirectionPanel == null && !m_FightDirectionView_loading)
		{
			m_FightDirectionView_loading = true;
			string args = "UI/FightDirection/ViewFightDirection";
			ResourceManager.LoadUI(args, delegate(GameObject go)
			{
				m_FightDirectionView_loading = false;
				// The load may finish after the panel has been destroyed; the loaded object is
				// then not adopted.
				if (!(m_go == null))
				{
					m_FightDirectionPanel = go;
					m_FightDirectionPanel.name = "FightDirectionPanel";
					m_FightDirectionPanel.transform.SetParent(m_tran);
					m_FightDirectionPanel.transform.localScale = Vector3.one;
					m_FightDirectionPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(112f, 0f);
					m_FightDirectionPanel.AddMissingComponent<FightDirectionPanel>();
				}
			});
		}
		else if (m_FightDirectionPanel != null && !m_FightDirectionPanel.activeSelf)
		{
			m_FightDirectionPanel.TrySetActive(true);
			m_FightDirectionPanel.GetComponent<FightDirectionPanel>().Init();
		}
		else if (m_FightDirectionPanel != null && m_FightDirectionPanel.activeSelf)
		{
			m_FightDirectionPanel.TrySetActive(false);
		}
	}

	/// <summary>
	/// Finds widgets and builds every sub-UI. InitEvent uses buttons found here, such as m_goShoot,
	/// m_goJump and m_chargebtn, so it relies on this having run first.
	/// </summary>
	public override void Init()
	{
		m_goIsLine = m_tran.Find("zarya/fireType/goLine").gameObject;
		m_goIsBoom = m_tran.Find("zarya/fireType/goBoom").gameObject;
		m_chargebtn = m_tran.Find("ChargePower").gameObject;
		m_skillGO = m_tran.Find("WeaponSkillPart").gameObject;
		m_killGO = m_tran.Find("killInfo").gameObject;
		m_defaultControlPosInfo = ConfigManager.GetConfig<ConfigBattleUIControlPos>();
		m_setting_btn = m_tran.Find("setting_btn").gameObject;
		m_tran.FindChild("SkillIconItem1").gameObject.TrySetActive(false);
		m_tran.FindChild("SkillIconItem2").gameObject.TrySetActive(false);
		m_tran.FindChild("SkillIconItem3").gameObject.TrySetActive(false);
		jumpSp = ResourceManager.LoadSprite("Battle2", "Jump");
		flybtn = ResourceManager.LoadSprite("Common2", "flybtn");
		flyOn = ResourceManager.LoadSprite("Common2", "flybtn_down");
		m_tabtips = m_tran.Find("tabtips").gameObject;
		m_goCancelSkill = m_tran.Find("BtnCancelSkill").gameObject;
		InitKillInfoUI();
		InitFightDirection();
		InitRoleInfoUI();
		// InitWeaponInfoUI builds the skill buttons. m_ChargingDoneIcon is still null at this
		// point, so only m_PowerSkillIcon is stored, and InitChargeInfoUI applies it on the next
		// line.
		InitWeaponInfoUI();
		InitChargeInfoUI();
		InitSongUI();
		InitContributeInfoUI();
		InitAutoAmiSkillUI();
		InitTipsInfoUI();
		InitHitInfo();
		// InitJoyStickUI also finds m_goJump, m_goReload, m_goJumpLeft and m_crouch, which
		// InitEvent and the last line of this method use.
		InitJoyStickUI();
		InitAimUI();
		InitHarmUI();
		InitGodTimeUI();
		GameDispatcher.Dispatch("ui_onloaded_battle_ui");
		// The two crosshair views share one group, so showing one hides the other.
		m_crossHairsViewGroup = new ViewGroup(this);
		m_crossHairsViewGroup.AddView(AddView<PanelCrosshairs>());
		m_crossHairsViewGroup.AddView(AddView<PanelHanzoCrosshairs>());
		m_crossHairsViewGroup.ShowView<PanelCrosshairs>();
		m_dataGridChat = m_tran.Find("chat").gameObject.AddComponent<DataGrid>();
		m_dataGridChat.useClickEvent = false;
		m_dataGridChat.autoSelectFirst = false;
		// Each chat row is drawn by BattleChatItemRender from a BattleChatItemData.
		m_dataGridChat.SetItemRender(m_tran.Find("chat/tips").gameObject, typeof(BattleChat.BattleChatItemRender));
		m_chatInput = m_tran.Find("InputField").GetComponent<InputField>();
		m_chatchannel = MessageType.Team;
		m_btnChat = m_tran.Find("BtnChat").gameObject;
		m_btnChangeChatChannel = m_tran.Find("BtnChangeTeam").gameObject;
		m_chatChannelImg = m_tran.Find("BtnChangeTeam").GetComponent<Image>();
		m_btnQuickInput = m_tran.Find("BtnQuickInput").gameObject;
		m_medals = new Image[5];
		// All five medals start hidden; Toc_fight_update_rank shows them by rank.
		for (int i = 0; i < 5; i++)
		{
			m_medals[i] = m_tran.Find("RoleInfo/MedalGroup/md" + i).GetComponent<Image>();
			m_medals[i].gameObject.TrySetActive(false);
		}
		// The saved layout is applied after every widget and skill button exists, because
		// UpdateUserSetUIPos finds them by key or by list index.
		UpdateUserSetUIPos(ReadControlPosFromPlayerPrefs());
		m_goFps = m_tran.Find("fpsCanvas").gameObject;
		m_txtFps = m_tran.Find("fpsCanvas/fps").GetComponent<Text>();
		textNetScore = m_tran.Find("fpsCanvas/netscore").GetComponent<Text>();
		udpping = m_tran.Find("fpsCanvas/udpping").GetComponent<Text>();
		m_power = m_tran.Find("fpsCanvas/power").GetComponent<Text>();
		m_mem = m_tran.Find("fpsCanvas/mem").GetComponent<Text>();
		m_memuse = m_tran.Find("fpsCanvas/memleft").GetComponent<Text>();
		// The debug overlay is on only in the editor; the chat command fps toggles it elsewhere.
		if (Application.isEditor)
		{
			m_goFps.TrySetActive(true);
		}
		else
		{
			m_goFps.TrySetActive(false);
		}
		m_btnAudio = m_tran.Find("BtnAudio").gameObject;
		m_fullBg = m_tran.Find("fullBg").gameObject;
		m_pinggo = m_tran.Find("pinggo").gameObject;
		m_pingtxt = m_tran.Find("pinggo/Text").GetComponent<Text>();
		m_ping = m_tran.Find("pinggo/pingimg").GetComponent<Image>();
		// Keeps a reference to the broadcast panel; OnShow hides it, and Update pops it again when
		// a broadcast is queued.
		m_pbbc = UIManager.PopPanel<PanelBattleBoardCast>();
		m_jumpImg = m_goJump.GetComponent<Image>();
	}

	/// <summary>
	/// Adds the hero subviews, maps keys onto buttons and subscribes the handlers.
	/// battle_input_tab_up and GlobalBattleParams.NotifyEvent are subscribed without
	/// AddEventListener, and OnDestroy removes them by hand.
	/// </summary>
	public override void InitEvent()
	{
		ShowView(AddView<PanelWidowMaker>(), null, false);
		AddView<PanelHeroBase>();
		AddView<PanelZenyatta>();
		m_panelZarya = AddView<PanelZarya>();
		ShowView(m_panelZarya, null, false);
		ShowView(AddView<PanelReinhardt>(), null, false);
		ShowView(AddView<PanelAna>(), null, false);
		ShowView(AddView<PanelAngel>(), null, false);
		// A mapped key acts on the matching on-screen button; both jump buttons share the jump
		// key.
		InputController.RegisterMapping(m_goShoot, SGameSetting.KeyCode_Skill4);
		InputController.RegisterMapping(m_goJump, SGameSetting.KeyCode_Jump);
		InputController.RegisterMapping(m_goJumpLeft, SGameSetting.KeyCode_Jump);
		InputController.RegisterMapping(m_goReload, SGameSetting.KeyCode_Reload);
		InputController.RegisterMapping(m_crouch, SGameSetting.KeyCode_Crouch);
		InputController.RegisterMapping(m_chargebtn, SGameSetting.KeyCode_Skill3);
		// The fire button shows its pressed sprite while held and the normal one on release.
		PressListener.Get(m_goShoot).AddPointerDown(delegate
		{
			CheckJumpAndAim();
			ExtendFuncHelper.SetSprite(m_imgShoot, m_spriteBtnFirePress);
		});
		PressListener.Get(m_goShoot).AddPointerUp(delegate
		{
			ExtendFuncHelper.SetSprite(m_imgShoot, m_spriteBtnFire);
		});
		UGUIClickHandler.Get(m_goCancelSkill).AddClickListener(delegate
		{
			SetCancelSkillBtnVisible(false);
			GameDispatcher.Dispatch("skill_cancel_btn_click");
		});
		AddEventListener("ui_show_select_hero", OnShowSelectHeroPanel);
		AddEventListener<bool>("battle_trigger_in_home_zone", OnTriggerHomeZone);
		AddEventListener<bool>("skill_show_cancel_btn", SetCancelSkillBtnVisible);
		AddEventListener<float, float, float, float, float, float>("heromain_life_change", SetHpInfo);
		AddEventListener<int>("weapon_ammo_change", SetWeaponBulletInfo);
		AddEventListener("weapon_reload", SetReloadWeaponInfo);
		AddEventListener("heromain_revive", OnShowWeaponInfoUI);
		AddEventListener<int, int>("ui_update_cd_skill", SetSkillCD);
		AddEventListener<int, string>("ui_update_skill_icon", SetSkillIcon);
		AddEventListener<int, bool>("ui_show_skill_cd", ShowSkillCD);
		AddEventListener<int, bool>("ui_show_skill_icon", ShowSkillIcon);
		AddEventListener<int, int>("hero_main_skill_energy_change", SkillEnergyChange);
		AddEventListener<int>(" weapon_cd_start", SetBulletCD);
		AddEventListener<float>("ui_update_power_progress", SetChargePowerInfo);
		AddEventListener<bool, int, float, float>("ui_show_hit_info", UpdateHitInfoState);
		AddEventListener<bool, int, int>("ui_show_hit_info", ShowHitInfoState);
		AddEventListener<float>("ui_update_autoaim_progress", SetAutoAimTime);
		AddEventListener<bool>("battle_trigger_in_born_area", TriggerEnterBornArea);
		AddEventListener<int, int, int>("hero_be_hit", HeroBeHit);
		AddEventListener("heromain_heroid_update", SetBulletFull);
		AddEventListener("heromain_heroid_update", OnShowRoleInfoUI);
		AddEventListener("hero init complete", OnShowRoleInfoUI);
		AddEventListener<bool>("ui_show_auto_ani_skill", ShowAutoSkillUI);
		AddEventListener<Vector3, int>("skill_76_get_target_pos", SetAutoSkillUIPos);
		AddEventListener<List<Vector3>>("skill_76_can_hit_target_pos", SetCanHitUIPos);
		AddEventListener<SkillBase, bool, string, string>("ui_show_skill_effect", ShowSkillEffect);
		AddEventListener("heromain_die", OnMainHeroDead);
		AddEventListener("battle_input_tab_down", ShowGameInfoPanelDown);
		GameDispatcher.AddEventListener("battle_input_tab_up", ShowGameInfoPanelUp);
		AddEventListener("battle_input_z", ShowBattleRecord);
		AddEventListener<HeroBase>("hero_change", OnHeroChange);
		AddEventListener<HeroBase>("watch_switch_to_hero", OnWatchSwitchHero);
		AddEventListener<bool>("ui_tip_on_battle", ShowTip);
		UGUIClickHandler.Get(m_setting_btn).AddClickListener(delegate
		{
			UIManager.PopPanel<PanelSetting>();
		});
		UGUIClickHandler.Get(m_tran.Find("skillInfo_btn").gameObject).AddClickListener(delegate
		{
			UIManager.PopPanel<PanelSkillInfo>(new object[1]
			{
				global::졶.WorldManager.singleton.IsWatch() ? WatchManager.singleton.watchHero.heroCfg : HeroMain.singleton.heroCfg
			});
		});
		AddEventListener<HeroBase, HeroBase>("player_killed", OnPlayerDie);
		AddEventListener<HeroBase>("player_revive", OnPlayerRevive);
		UGUIClickHandler.Get(m_btnChat).AddClickListener(OnBtnChatInputClick);
		UGUIClickHandler.Get(m_btnChangeChatChannel).AddClickListener(OnChangeChatChannel);
		AddEventListener<int, string>("sdk_speech_complete", OnSpeechHandler);
		UGUIClickHandler.Get(m_btnQuickInput).AddClickListener(OnBtnQuickInput);
		NetLayer.Send(new tos_fight_battle_settle());
		// InputFieldFix passes the finished text to OnChatEditEnd, which sends it or runs a debug
		// command.
		m_chatInput.gameObject.AddComponent<InputFieldFix>().onEndEdit += OnChatEditEnd;
		AddEventListener<MessageType>("game_new_message", OnChatNew);
		AddEventListener<bool>("ui_show_crosshairs", OnShowCrossHairs);
		AddEventListener<bool>("ui_show_joyback", OnShowJoyback);
		GlobalBattleParams.singleton.NotifyEvent += OnPlayerChangeBattleParamSetting;
		UGUIClickHandler.Get(m_FightDirectionBtn).AddClickListener(OnBtnFightDirectionClick);
		AddEventListener<float>("UI_BATTLEPARAM_SETTING_FIGHTDIRECTION_POSITION", changeFightDirection);
		AddEventListener<ConfigBattleUIControlPos>("ui_user_define_control_pos", OnUserSetPos);
		PressListener.Get(m_btnAudio).AddPointerDown(OnAudioBtnActionDown);
		PressListener.Get(m_btnAudio).AddPointerUp(OnAudioBtnActionUp);
		AddEventListener<bool>("ui_show_occupy", showOccuy);
		AddEventListener<bool>("ui_skill1_show", showSkill1);
		AddEventListener<bool>("ui_skill2_show", showSkill2);
		AddEventListener<bool>("ui_charge_show", showCharge);
		AddEventListener<string>("ui_show_tip", showTip);
		AddEventListener("ui_click_stable", resetFire);
		AddEventListener<HeroBase, bool, string[]>("buff_show_hp_ui", ShowHpBuffUI);
		AddEventListener("guide_finish", ShowTeamPvp);
		AddEventListener("ONCLICK_AUTOAIM_TOGGLE", OnClickAutoAimToggle);
	}

	/// <summary>
	/// The flag is set before popping, so Update does not pop the panel again on the next frame.
	/// </summary>
	private void ShowBroadCast(object proto)
	{
		isShowBroadCast = true;
		UIManager.PopPanel<PanelBattleBoardCast>(new object[1]
		{
			proto
		});
	}

	private void CheckJumpAndAim()
	{
	}

	/// <summary>
	/// After the guide finishes, the team pvp overlay opens only in hero_teach mode.
	/// </summary>
	private void ShowTeamPvp()
	{
		ConfigGameRuleLine lineByType = ConfigManager.GetConfig<ConfigGameRule>().GetLineByType(global::졶.WorldManager.singleton.GetGameRule());
		if (lineByType.GameType == "hero_teach")
		{
			UIManager.PopPanel<PanelPlayModelTeamPvp>();
		}
	}

	/// <summary>
	/// Re-reads the layout from PlayerPrefs and applies it to every control.
	/// </summary>
	private void resetFire()
	{
		UpdateUserSetUIPos(ReadControlPosFromPlayerPrefs());
	}

	private void showOccuy(bool show)
	{
		m_tabtips.gameObject.TrySetActive(show);
	}

	/// <summary>
	/// Acts on the first skill button in list order, whatever skill it holds.
	/// </summary>
	private void showSkill1(bool show)
	{
		if (skillItemList.Count > 0 && skillItemList[0] != null)
		{
			skillItemList[0].skillItemGo.TrySetActive(show);
		}
	}

	private void showSkill2(bool show)
	{
		if (skillItemList.Count > 1 && skillItemList[1] != null)
		{
			skillItemList[1].skillItemGo.TrySetActive(show);
		}
	}

	private void showCharge(bool show)
	{
		m_biggo.TrySetActive(show);
	}

	private void SetCancelSkillBtnVisible(bool show)
	{
		m_goCancelSkill.TrySetActive(show);
	}

	/// <summary>
	/// Toggles the fly state of hero config ID 1002 on the jump key and stamps the time for
	/// CheckPharaFlyAndJumpBtn. Any other hero has the fly state cleared.
	/// </summary>
	private void CheckFlySkillUse()
	{
		if (!(HeroMain.singleton != null))
		{
			return;
		}
		if (HeroMain.singleton.heroCfg.ID == 1002)
		{
			// Turning fly on needs the jump skill not to be swinging; turning it off needs nothing
			// else.
			if (!SuspensionSkill.skillusing && HeroMain.singleton.skillMgr.GetSkill<JumpSkill>().action.status != EActionStatus.Swinging)
			{
				SuspensionSkill.skillusing = !SuspensionSkill.skillusing;
				JumpBtnStartTime = Time.timeSinceLevelLoad;
			}
			else if (SuspensionSkill.skillusing)
			{
				SuspensionSkill.skillusing = !SuspensionSkill.skillusing;
				JumpBtnStartTime = Time.timeSinceLevelLoad;
			}
		}
		else
		{
			SuspensionSkill.skillusing = false;
		}
	}

	/// <summary>
	/// With -1, the 0.2 s test in CheckPharaFlyAndJumpBtn passes at once, since timeSinceLevelLoad
	/// plus 1 is at least 1.
	/// </summary>
	private void CheckFlySkillUseEnd()
	{
		JumpBtnStartTime = -1f;
	}

	/// <summary>
	/// Resizes the button to 55 by 53 and places it by type. The floats are compared exactly, so
	/// only the stored values 0.1f, 0.2f and 0.3f match; any other value keeps the last placement
	/// and visibility.
	/// </summary>
	private void changeFightDirection(float type)
	{
		RectTransform rectTransform = m_FightDirectionBtn.GetRectTransform();
		rectTransform.sizeDelta = new Vector2(55f, 53f);
		m_FightDirectionType = type;
		if (m_FightDirectionType == 0.1f)
		{
			m_FightDirectionBtn.TrySetActive(true);
			// Type 0.1f: bottom-left corner, rotated 270 degrees.
			rectTransform.anchorMax = new Vector2(0f, 0f);
			rectTransform.anchorMin = new Vector2(0f, 0f);
			rectTransform.anchoredPosition = new Vector3(29f, 32f, 0f);
			rectTransform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		}
		else if (m_FightDirectionType == 0.2f)
		{
			m_FightDirectionBtn.TrySetActive(true);
			// Type 0.2f: bottom-right corner, unrotated.
			rectTransform.anchorMax = new Vector2(1f, 0f);
			rectTransform.anchorMin = new Vector2(1f, 0f);
			rectTransform.anchoredPosition = new Vector3(-29f, 32f, 0f);
			rectTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		else if (m_FightDirectionType == 0.3f)
		{
			m_FightDirectionBtn.TrySetActive(false);
		}
		// Spectators get the button hidden whatever the type.
		showFightDirectBtn();
	}

	/// <summary>
	/// Spectators give no fight directions, so the button stays hidden while watching.
	/// </summary>
	private void showFightDirectBtn()
	{
		if (global::졶.WorldManager.singleton.IsWatch())
		{
			m_FightDirectionBtn.TrySetActive(false);
		}
	}

	private void OnBtnChatInputClick(GameObject target, PointerEventData eventData)
	{
		Logger.Error("OnBtnChatInputClick");
		// Focuses the chat input through the event system.
		EventSystem.current.SetSelectedGameObject(m_chatInput.gameObject);
	}

	private void OnChangeChatChannel(GameObject target, PointerEventData eventData)
	{
		// Each click flips between Team and Fight and swaps the button sprite to match.
		if (m_chatchannel == MessageType.Team)
		{
			m_chatchannel = MessageType.Fight;
			ExtendFuncHelper.SetSprite(m_chatChannelImg, ResourceManager.LoadSprite("Battle2", "ChangeWorld"));
		}
		else
		{
			m_chatchannel = MessageType.Team;
			ExtendFuncHelper.SetSprite(m_chatChannelImg, ResourceManager.LoadSprite("Battle2", "ChangeTeam"));
		}
	}

	/// <summary>
	/// Opens quick input on the pop layer when it is closed and hides it when open.
	/// </summary>
	private void OnBtnQuickInput(GameObject target, PointerEventData eventData)
	{
		if (UIManager.GetPanel<PanelQuickInput>() == null || !UIManager.GetPanel<PanelQuickInput>().IsOpen())
		{
			UIManager.PopPanel<PanelQuickInput>(null, false, null, false, LayerType.POP, false);
		}
		else
		{
			UIManager.HidePanel<PanelQuickInput>();
		}
	}

	/// <summary>
	/// Key 1 to 5 selects medal slot 0 to 4. A rank of 1 to 3 shows the medal with its prefix plus
	/// rank, so key 4 at rank 1 loads "damage1"; any other rank hides it. Keys outside 1 to 5 are
	/// ignored.
	/// </summary>
	private void Toc_fight_update_rank(toc_fight_update_rank proto)
	{
		for (int i = 0; i < proto.ranks.Length; i++)
		{
			toc_fight_update_rank.p_key_rank p_key_rank = proto.ranks[i];
			if (p_key_rank.key == 1)
			{
				if (p_key_rank.rank > 0 && p_key_rank.rank <= 3)
				{
					m_medals[0].gameObject.TrySetActive(true);
					ExtendFuncHelper.SetSprite(m_medals[0], ResourceManager.LoadSprite("Battle2", m_medalname[0] + p_key_rank.rank));
				}
				else
				{
					m_medals[0].gameObject.TrySetActive(false);
				}
			}
			if (p_key_rank.key == 2)
			{
				if (p_key_rank.rank > 0 && p_key_rank.rank <= 3)
				{
					m_medals[1].gameObject.TrySetActive(true);
					ExtendFuncHelper.SetSprite(m_medals[1], ResourceManager.LoadSprite("Battle2", m_medalname[1] + p_key_rank.rank));
				}
				else
				{
					m_medals[1].gameObject.TrySetActive(false);
				}
			}
			if (p_key_rank.key == 3)
			{
				if (p_key_rank.rank > 0 && p_key_rank.rank <= 3)
				{
					m_medals[2].gameObject.TrySetActive(true);
					ExtendFuncHelper.SetSprite(m_medals[2], ResourceManager.LoadSprite("Battle2", m_medalname[2] + p_key_rank.rank));
				}
				else
				{
					m_medals[2].gameObject.TrySetActive(false);
				}
			}
			if (p_key_rank.key == 4)
			{
				if (p_key_rank.rank > 0 && p_key_rank.rank <= 3)
				{
					m_medals[3].gameObject.TrySetActive(true);
					ExtendFuncHelper.SetSprite(m_medals[3], ResourceManager.LoadSprite("Battle2", m_medalname[3] + p_key_rank.rank));
				}
				else
				{
					m_medals[3].gameObject.TrySetActive(false);
				}
			}
			if (p_key_rank.key == 5)
			{
				if (p_key_rank.rank > 0 && p_key_rank.rank <= 3)
				{
					m_medals[4].gameObject.TrySetActive(true);
					ExtendFuncHelper.SetSprite(m_medals[4], ResourceManager.LoadSprite("Battle2", m_medalname[4] + p_key_rank.rank));
				}
				else
				{
					m_medals[4].gameObject.TrySetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes once per gathered second. The ping badge is green under 100 ms, red over 200 ms
	/// and orange from 100 to 200 inclusive, with its bar filled to 1, 0.33 or 0.66.
	/// </summary>
	private void UpdateFps()
	{
		m_fTick += Time.deltaTime;
		if (m_fTick >= 1f)
		{
			textNetScore.text = $"Network Connection Score: {GameNetManager.netscore}";
			udpping.text = $"udpping:{(int)Singleton<UDPping>.Instance.ping * 1000}ms";
			m_fTick = 0f;
			if (m_goFps.activeSelf)
			{
				int lastFps = Driver.LastFps;
				// The FPS text turns red below 25 frames per second.
				string fpsColor = (lastFps >= 25) ? "#FFFFFF" : "#FF0000";
				m_txtFps.text = $"<color='{fpsColor}'>FPS:{lastFps}</color>  Ping:{_PingTxt(NetLayer.netWorkDelay)}/{_PingTxt(NetLayer.netWorkDelayBattle)}/{_PingTxt(NetLayer.netWorkDelayActorHandle)}";
				// Allocated bytes divided by 1,000,000, shown in decimal megabytes.
				m_mem.text = "mem:" + UnityEngine.Profiler.GetTotalAllocatedMemory() / 1000000;
				m_memuse.text = "menleft:" + Util.GetFreeMemory();
			}
			m_pingtxt.text = $"{NetLayer.curNetWorkDelay}ms";
			if (NetLayer.curNetWorkDelay < 100)
			{
				m_pingtxt.color = new Color(0f, 1f, 0f);
				m_ping.color = new Color(0f, 1f, 0f);
				m_ping.fillAmount = 1f;
			}
			else if (NetLayer.curNetWorkDelay > 200)
			{
				m_pingtxt.color = new Color(1f, 0f, 0f);
				m_ping.color = new Color(1f, 0f, 0f);
				m_ping.fillAmount = 0.33f;
			}
			else
			{
				m_pingtxt.color = new Color(1f, 0.65f, 0f);
				m_ping.color = new Color(1f, 0.65f, 0f);
				m_ping.fillAmount = 0.66f;
			}
		}
	}

	public void UpdatePower(float power)
	{
	}

	/// <summary>
	/// Wraps a delay in a color tag: green up to 100, orange strictly between 100 and 200, red from
	/// 200. Exactly 100 is green here.
	/// </summary>
	private string _PingTxt(int val)
	{
		string color = ((val > 100 && val < 200) ? "#FFA500" : ((val >= 200) ? "#FF0000" : "#00FF00"));
		return $"<color='{color}'>{val}</color>";
	}

	private void OnChatEditEnd(string s)
	{
		// End of edit from the input field sends plain text with no audio.
		OnChatEditEnd(s, null, 0);
	}

	/// <summary>
	/// Ignores text that is empty after trimming spaces and newlines. The exact strings fps,
	/// fpsdebugpanel, hidefpsdebugpanel, enterfreecamerawatch and exitfreecamerawatch run debug
	/// actions; any other text goes to ChatModel on m_chatchannel as the main role, then the field
	/// is cleared.
	/// </summary>
	private void OnChatEditEnd(string s, byte[] audio_data, int duration)
	{
		if (string.IsNullOrEmpty(s.Trim(' ', '\n')))
		{
			return;
		}
		if (s == "fps")
		{
			m_goFps.TrySetActive(!m_goFps.activeSelf);
			return;
		}
		if (s == "fpsdebugpanel")
		{
			UIGmPanel uIGmPanel = Driver.singleton.gameObject.AddMissingComponent<UIGmPanel>();
			uIGmPanel.enabled = true;
			return;
		}
		if (s == "hidefpsdebugpanel")
		{
			UIGmPanel component = Driver.singleton.gameObject.GetComponent<UIGmPanel>();
			if (component != null)
			{
				component.enabled = false;
			}
			return;
		}
		if (s == "enterfreecamerawatch")
		{
			GameDispatcher.Dispatch("watch_switch_to_free_view");
			return;
		}
		if (s == "exitfreecamerawatch")
		{
			GameDispatcher.Dispatch("watch_switch_next_view");
			return;
		}
		ChatModel.singleton.SendMessage(new Message(m_chatchannel, MainModel.singleton.mainRole.id, MainModel.singleton.mainRole.name, MainModel.singleton.mainRole.level, s));
		m_chatInput.text = "";
		// Both the field and its text component are cleared so no old text stays on screen.
		m_chatInput.textComponent.text = "";
	}

	/// <summary>
	/// Status 1 with a message is success: the message is split on '|', part 0 is the text and part
	/// 1 the duration, so "hi|3" sends "hi" with duration 3. In overseas builds the text is a
	/// single tab, which OnChatEditEnd does not trim, so it is still sent. Status 1 with an empty
	/// message shows the error text, any other nonzero status shows the message, and status 0 asks
	/// the user to speak.
	/// </summary>
	private void OnSpeechHandler(int status, string msg)
	{
		PanelSpeechSpeaker.closeSpeaker();
		if (status == 1 && !string.IsNullOrEmpty(msg))
		{
			string[] array = msg.Split('|');
			string content = "\t";
			if (!SdkManager.IsOverSea)
			{
				content = array[0];
			}
			OnChatEditEnd(content, global::졶.ChatHandler.GetRecordAudioCache(), int.Parse(array[1]));
		}
		else if (status != 0)
		{
			TipsManager.GetInstance().ShowTip((status == 1) ? $"Speech Error: \nstatus:{status},\nmessage: {msg}" : msg);
		}
		else
		{
			TipsManager.GetInstance().ShowTip("You haven't spoken yet.");
		}
	}

	private void OnChatNew(MessageType type)
	{
		// Any new message type rebuilds the grid from the World channel.
		refreshChat();
	}

	/// <summary>
	/// Rebuilds the grid from the World channel whatever type triggered it, and leaves the grid as
	/// it was when that channel is empty.
	/// </summary>
	private void refreshChat()
	{
		QueueList<Message> messageListByType = ChatModel.singleton.GetMessageListByType(ChannelType.World);
		List<BattleChat.BattleChatItemData> list = new List<BattleChat.BattleChatItemData>();
		// Take at most the last three messages; with 2 messages shownCount is 2 and the loop starts at
		// index 0.
		int shownCount = 3 > messageListByType.Count ? messageListByType.Count : 3;
		if (messageListByType.Count > 0)
		{
			for (int i = messageListByType.Count - shownCount; i < messageListByType.Count; i++)
			{
				float createTime = messageListByType[i].createTime;
				// Messages older than DELAY_REMOVE_CHAT_MSG are left out, so the grid can show
				// fewer than three rows.
				if (!(Time.realtimeSinceStartup - createTime > DELAY_REMOVE_CHAT_MSG))
				{
					BattleChat.BattleChatItemData panelChatItemData = new BattleChat.BattleChatItemData();
					panelChatItemData.message = messageListByType[i];
					list.Add(panelChatItemData);
				}
			}
			m_dataGridChat.Data = list.ToArray();
			m_dataGridChat.UpdateView();
		}
	}

	/// <summary>
	/// At most every 5 s, rebuilds the grid when any shown message has aged past
	/// DELAY_REMOVE_CHAT_MSG, so old rows vanish even when no new message arrives.
	/// </summary>
	private void checkChatDataGrid()
	{
		if (Time.timeSinceLevelLoad - lastUpdateChat < 5f)
		{
			return;
		}
		lastUpdateChat = Time.timeSinceLevelLoad;
		if (m_dataGridChat == null || m_dataGridChat.Data == null || m_dataGridChat.Data.Length == 0)
		{
			return;
		}
		bool hasExpired = false;
		for (int i = 0; i < m_dataGridChat.Data.Length; i++)
		{
			BattleChat.BattleChatItemData panelChatItemData = (BattleChat.BattleChatItemData)m_dataGridChat.Data[i];
			if (panelChatItemData != null && Time.realtimeSinceStartup - panelChatItemData.message.createTime > DELAY_REMOVE_CHAT_MSG)
			{
				hasExpired = true;
				break;
			}
		}
		if (hasExpired)
		{
			refreshChat();
		}
	}

	private static void Toc_fight_chat(toc_fight_chat data)
	{
	}

	/// <summary>
	/// Ignored while watching. Any death is recorded in the local harm list; when the local hero
	/// died, the controls and crosshair hide and the death summary and change hero button show.
	/// </summary>
	private void OnPlayerDie(HeroBase killer, HeroBase death)
	{
		if (!global::졶.WorldManager.singleton.IsWatch())
		{
			setBeAttckDieStatus(killer, death);
			if (death.isHeroMain)
			{
				HideControlUI(show: false);
				showHarmPanel(killer, death);
				OnShowCrossHairs(isShow: false);
				// SetChangeHeroBtnVisible still needs the rule to allow a hero change.
				SetChangeHeroBtnVisible(isVisible: true);
			}
		}
	}

	private void HideChatUI(bool show)
	{
		// A true argument shows the chat controls, false hides them.
		m_btnAudio.TrySetActive(show);
		m_btnChat.TrySetActive(show);
		m_btnChangeChatChannel.TrySetActive(show);
		m_btnQuickInput.TrySetActive(show);
		m_dataGridChat.gameObject.TrySetActive(show);
	}

	/// <summary>
	/// A true argument shows the battle controls, false hides them.
	/// </summary>
	private void HideControlUI(bool show)
	{
		// Reload shows only for a weapon with a positive clip size; HeroMain and its current
		// weapon must exist for this line.
		m_goReload.TrySetActive(show && HeroMain.singleton.weaponMgr.curWeapon.config.ClipSize > 0);
		m_goJump.TrySetActive(show);
		OnShowJoyback(show);
		SetChangeHeroBtnVisible(show);
		m_btnChangeHero.GetComponent<Image>().SetNativeSize();
		// Crouch stays hidden in both cases.
		m_crouch.TrySetActive(false);
		m_goAim.TrySetActive(show);
		m_biggo.TrySetActive(show);
		if (!show)
		{
			// Hiding releases held keys, so a key held while the controls vanish is not left down.
			InputController.TryReleasKeyDown();
		}
		m_skillGO.TrySetActive(show);
		// JumpLeft shows only when the Jump battle param is 0.
		m_goJumpLeft.TrySetActive(show && (int)GlobalBattleParams.singleton.GetBattleParam("Jump") == 0);
	}

	/// <summary>
	/// Shows the Hanzo crosshair for HeroMainHanzo and the common one otherwise; hiding hides
	/// whichever view is current. The auto-aim UI is then refreshed for spectators.
	/// </summary>
	private void OnShowCrossHairs(bool isShow)
	{
		if (m_crossHairsViewGroup != null)
		{
			if (isShow)
			{
				if (HeroMain.singleton is HeroMainHanzo)
				{
					m_crossHairsViewGroup.ShowView<PanelHanzoCrosshairs>();
				}
				else
				{
					m_crossHairsViewGroup.ShowView<PanelCrosshairs>();
				}
			}
			else
			{
				m_crossHairsViewGroup.CurView.HidePanel();
			}
		}
		CheackWatchShowAutoSkillUI();
	}

	/// <summary>
	/// Only the local hero's revive restores crosshair, controls, fire sprite and a hidden cancel
	/// button.
	/// </summary>
	private void OnPlayerRevive(HeroBase player)
	{
		if (player.isHeroMain)
		{
			OnHeroChange(player);
			HideControlUI(show: true);
			ExtendFuncHelper.SetSprite(m_imgShoot, m_spriteBtnFire);
			SetCancelSkillBtnVisible(false);
		}
	}

	private void OnWatchSwitchHero(HeroBase hero)
	{
		CheackWatchShowAutoSkillUI();
	}

	/// <summary>
	/// For the local hero, reloads the auto-aim setting of the new hero and shows its crosshair.
	/// </summary>
	private void OnHeroChange(HeroBase hero)
	{
		if (hero != null && hero.isHeroMain)
		{
			OnClickAutoAimToggle();
			OnShowCrossHairs(isShow: true);
		}
	}

	/// <summary>
	/// Reads the param named hero id plus "_AutoAim", so hero 7 reads "7_AutoAim"; only the exact
	/// value 1 turns auto-aim on.
	/// </summary>
	public void OnClickAutoAimToggle()
	{
		string key = HeroMain.singleton.heroCfg.ID + "_AutoAim";
		AutoAim.Enable = ((GlobalBattleParams.singleton.GetBattleParam(key) == 1f) ? true : false);
	}

	/// <summary>
	/// Resets per-showing state and sets the HUD for one of two cases. Watching hides controls,
	/// role info and chat and shows a full background; playing shows role info and chat and shows
	/// controls only for a living hero. Teaching modes then hide chat and the kill feed in either
	/// case.
	/// </summary>
	public override void OnShow()
	{
		isShowBroadCast = false;
		m_goCancelSkill.TrySetActive(false);
		m_killInfoGo.TrySetActive(false);
		m_tabtips.TrySetActive(true);
		m_pbbc.HidePanel();
		InitBeHitInfo();
		OnShowRoleInfoUI();
		OnShowChargeInfoUI();
		OnShowWeaponInfoUI();
		OnShowWSongSign();
		OnShowPopView();
		m_pinggo.TrySetActive(true);
		if (global::졶.WorldManager.singleton.IsWatch())
		{
			OnHeroChange(WatchManager.singleton.watchHero);
		}
		else
		{
			OnHeroChange(HeroMain.singleton);
		}
		// Fills the chat grid with the current messages.
		OnChatNew(MessageType.None);
		SoundManager.Instance.GetService("BGSoundService").mute = false;
		SoundManager.Instance.GetService("SpeechSoundService").mute = false;
		SoundManager.Instance.GetService("FxSoundService").mute = false;
		if (global::졶.WorldManager.singleton.IsWatch())
		{
			HideControlUI(show: false);
			ShowRoleInfo(isShow: false);
			// Spectators get a crosshair only in the watch manager's isFV view.
			OnShowCrossHairs(WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.isFV);
			HideChatUI(show: false);
			m_fullBg.TrySetActive(true);
		}
		else
		{
			ShowRoleInfo(isShow: true);
			if (HeroMain.singleton == null || !HeroMain.singleton.heroData.alive)
			{
				HideControlUI(show: false);
			}
			else
			{
				HideControlUI(show: true);
			}
			HideChatUI(show: true);
			m_fullBg.TrySetActive(false);
		}
		if (UIManager.IsOpen<PanelRunePageSelect>())
		{
			UIManager.HidePanel<PanelRunePageSelect>();
		}
		ShowAutoSkillUI(show: false);
		ConfigGameRuleLine lineByType = ConfigManager.GetConfig<ConfigGameRule>().GetLineByType(global::졶.WorldManager.singleton.GetGameRule());
		if (lineByType.GameType == "hero_teach" || lineByType.GameType == "ow_teach")
		{
			m_btnAudio.TrySetActive(false);
			m_btnChat.TrySetActive(false);
			m_btnChangeChatChannel.TrySetActive(false);
			m_btnQuickInput.TrySetActive(false);
			m_killGO.TrySetActive(false);
			m_dataGridChat.gameObject.TrySetActive(false);
		}
		else
		{
			m_btnAudio.TrySetActive(true);
			m_btnChat.TrySetActive(true);
			m_btnChangeChatChannel.TrySetActive(true);
			m_btnQuickInput.TrySetActive(true);
			m_killGO.TrySetActive(true);
			m_dataGridChat.gameObject.TrySetActive(true);
		}
		if (UIManager.IsOpen<PanelChatSelectHero>())
		{
			UIManager.HidePanel<PanelChatSelectHero>();
		}
	}

	/// <summary>
	/// In the editor a PanelTouch supplies touches, see GetTouchs. The joystick radius comes from
	/// the background width: 200 wide gives radius 100, a squared radius of 10000 and a slow zone
	/// of 4900, which is 70 squared.
	/// </summary>
	private void InitJoyStickUI()
	{
		if (Application.isEditor)
		{
			m_panelTouch = m_tran.GetComponent<PanelTouch>();
			if (m_panelTouch == null)
			{
				m_panelTouch = m_tran.gameObject.AddComponent<PanelTouch>();
			}
		}
		m_parentRectTransform = (m_go.transform.parent as RectTransform);
		m_touchRotationSmooth = new TouchRotationSmooth();
		m_goJoyback = m_tran.FindChild("JoystickBackNew").gameObject;
		m_goJoystick = m_tran.FindChild("JoystickBackNew/Joystick").gameObject;
		m_goJoystickCross = m_tran.FindChild("JoystickBackNew/JoystickCross").gameObject;
		m_goJoystickTriangle = m_tran.FindChild("JoystickBackNew/JoystickTriangle").gameObject;
		m_JoybackImg = m_goJoyback.GetComponent<Image>();
		m_JoystickImg = m_goJoystick.GetComponent<Image>();
		m_joystickMoveType = GlobalBattleParams.singleton.GetBattleParam("JoystickMoveType");
		// With 0.2f, UpdateTouch stores the stick-to-finger offset at touch start and adds it to
		// every later point.
		m_joystickMoveType = 0.2f;
		RectTransform component = m_goJoyback.GetComponent<RectTransform>();
		Vector2 sizeDelta = component.sizeDelta;
		RectTransform stickRect = m_goJoystick.GetComponent<RectTransform>();
		m_fMaxJoyDis = sizeDelta.x * 0.5f;
		m_fMaxJoyDisPow = Mathf.Pow(m_fMaxJoyDis, 2f);
		m_fSlowJoyDisPow = Mathf.Pow(m_fMaxJoyDis * 0.7f, 2f);
		m_kOrigStickPos = stickRect.anchoredPosition;
		m_goReload = m_tran.FindChild("ReloadBullet").gameObject;
		m_goJump = m_tran.FindChild("Jump").gameObject;
		m_goJumpLeft = m_tran.FindChild("JumpLeft").gameObject;
		m_goJumpLeftImage = m_tran.Find("Jump/Image").GetComponent<Image>();
		m_goJumpImage = m_tran.Find("JumpLeft/Image").GetComponent<Image>();
		m_crouch = m_tran.FindChild("BtnSquat").gameObject;
		// The left jump button starts visible only when the Jump param is 0.
		if ((int)GlobalBattleParams.singleton.GetBattleParam("Jump") == 0)
		{
			m_goJumpLeft.TrySetActive(true);
		}
		else
		{
			m_goJumpLeft.TrySetActive(false);
		}
	}

	/// <summary>
	/// Only a change of Jump has an effect: 0 shows the left jump button unless PanelDeath is open,
	/// any other value hides it.
	/// </summary>
	private void OnPlayerChangeBattleParamSetting(string paramName, float newValue)
	{
		if (!(paramName == "JoystickMoveType") && paramName == "Jump")
		{
			if ((int)newValue == 0)
			{
				if (!UIManager.IsOpen<PanelDeath>())
				{
					m_goJumpLeft.TrySetActive(true);
				}
			}
			else
			{
				m_goJumpLeft.TrySetActive(false);
			}
		}
	}

	/// <summary>
	/// Aim and Shoot point to the same Aim object; the shoot distance is that object's full width.
	/// </summary>
	private void InitAimUI()
	{
		m_goAim = m_tran.FindChild("Aim").gameObject;
		m_rtAim = m_goAim.GetComponent<RectTransform>();
		m_kAimOriginPos = m_rtAim.anchoredPosition;
		m_goShoot = m_tran.FindChild("Aim").gameObject;
		m_rtShoot = m_goShoot.GetComponent<RectTransform>();
		m_imgShoot = m_goShoot.GetComponent<Image>();
		m_spriteBtnFire = ResourceManager.LoadSprite("Battle2", "btnFire");
		m_spriteBtnFirePress = ResourceManager.LoadSprite("Battle2", "btnFirePress");
		RectTransform rectTransform = m_rtAim;
		_ = rectTransform.sizeDelta;
		m_kAimOriginPos = rectTransform.anchoredPosition;
		RectTransform rectTransform2 = m_rtShoot;
		Vector2 sizeDelta = rectTransform2.sizeDelta;
		m_fMaxShootDis = sizeDelta.x;
		m_fMaxShootDisPow = Mathf.Pow(m_fMaxShootDis, 2f);
	}

	/// <summary>
	/// Hides the mode panels and quick input, stops speech and empties its queue, releases held
	/// keys and hides every skill effect, which stays cached for the next show.
	/// </summary>
	public override void OnHide()
	{
		UIManager.HidePanel<PanelOccupy>();
		UIManager.HidePanel<PanelPlayModelTeamPvp>();
		UIManager.HidePanel<PanelCenterTip>();
		UIManager.HidePanel<PanelQuickInput>();
		_current_audio = 0;
		_audio_play_list.Clear();
		global::졶.ChatHandler.stopSpeech(false);
		InputController.TryReleasKeyDown();
		foreach (UIEffect value in m_skillEffectDic.Values)
		{
			value.Hide();
		}
	}

	public override void OnBack()
	{
	}

	/// <summary>
	/// Removes the listeners added without AddEventListener, including the song listeners from
	/// OnShowWSongSign, unhooks NotifyEvent and clears the speech callback.
	/// </summary>
	public override void OnDestroy()
	{
		GameDispatcher.RemoveEventListener("battle_input_tab_up", ShowGameInfoPanelUp);
		GameDispatcher.RemoveEventListener<bool>("ui_show_hpsign", UpdateSongSign);
		GameDispatcher.RemoveEventListener<bool>("ui_show_songvol", ShowSongVal);
		GameDispatcher.RemoveEventListener<float>("ui_set_songvol", SetSongVal);
		GlobalBattleParams.singleton.NotifyEvent -= OnPlayerChangeBattleParamSetting;
		InputController.TryReleasKeyDown();
		m_skillEffectDic.Clear();
		global::졶.ChatHandler.speechCallback = null;
	}

	public override void Update()
	{
		// Skill cooldowns first, then every other per-frame widget; touch input is handled after
		// the health animation and the auto-aim marker updates.
		for (int i = 0; i < m_SkillItemList.Count; i++)
		{
			m_SkillItemList[i].UpdateCD();
		}
		OnUpdate();
		UpdateGodTime();
		UpdateKillInfo();
		UpdateContributeInfo();
		UpdateAutoSkillUI();
		UpdatePinSiEffectSize();
		UpdateBeHitAngles();
		UpdateTouch();
		UpdateFps();
		CheckJumpFly();
		CheckPharaFlyAndJumpBtn();
		checkChatDataGrid();
		// The buff count hides while the local hero is dead.
		if (HeroMain.singleton != null && HeroMain.singleton.heroData != null && !HeroMain.singleton.heroData.alive)
		{
			m_buffnumber.gameObject.TrySetActive(false);
		}
		// Pops the first queued broadcast when none is showing; isShowBroadCast then holds further
		// pops off until OnShow clears it.
		if (!isShowBroadCast && global::졶.WorldManager.singleton.GetBroadcastList().Count > 0)
		{
			ShowBroadCast(global::졶.WorldManager.singleton.GetBroadcastList()[0]);
		}
	}

	/// <summary>
	/// A Began touch in the left half claims the joystick and any other claims the aim finger, one
	/// finger each. Joystick moves go to SetJoyPos and input_move; aim moves feed
	/// TouchRotationSmooth, whose pitch and yaw turn the hero or the spectator view. Ended frees
	/// the finger and resets the stick. Returns early without a UI camera or event system, while
	/// settings are open, or when neither a ready hero nor a usable spectator view exists.
	/// </summary>
	private void UpdateTouch()
	{
		if (UIManager.m_uiCamera == null || EventSystem.current == null || UIManager.IsOpen<PanelSetting>())
		{
			return;
		}
		float battleParam = GlobalBattleParams.singleton.GetBattleParam("Sensity");
		GlobalBattleParams.singleton.GetBattleParam("AimAccTimes");
		bool heroReady = false;
		if (global::졶.WorldManager.singleton.IsWatch())
		{
			if (WatchManager.singleton.watchInputCtrl == null)
			{
				return;
			}
			if (WatchManager.singleton.isFree && (WatchManager.singleton.freeSpectator == null || WatchManager.singleton.freeSpectator.modelUnitCtrl == null))
			{
				return;
			}
			if (WatchManager.singleton.isFV)
			{
				return;
			}
		}
		else
		{
			// Playing needs hero, controller and a loaded model. heroReady stays false while
			// watching, which sends rotation to the spectator controller below.
			heroReady = (HeroMain.singleton != null && HeroMain.singleton.heroCtrl != null && HeroMain.singleton.modelUnit.modelLoaded);
			if (!heroReady)
			{
				return;
			}
		}
		List<MyTouch> touchs = GetTouchs();
		if (touchs == null)
		{
			Logger.Error("allTouch");
			return;
		}
		if (touchs.Count > 0 && heroReady)
		{
			HeroMain.singleton.SetLastAction(ActionType.TOUCH);
		}
		for (int i = 0; i < touchs.Count; i++)
		{
			MyTouch myTouch = touchs[i];
			Vector2 vec = new Vector2(myTouch.position.x, myTouch.position.y);
			Vector2 localPoint;
			// localPoint is in the panel parent's space for the aim image; localPoint2 is in the
			// stick parent's space for the joystick.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parentRectTransform, vec, UIManager.m_uiCamera, out localPoint);
			RectTransform component = m_goJoystick.GetComponent<RectTransform>();
			RectTransformUtility.ScreenPointToLocalPointInRectangle(component.parent as RectTransform, vec, UIManager.m_uiCamera, out Vector2 localPoint2);
			if (myTouch.phase == TouchPhase.Began)
			{
				GameObject obj = EventSystem.current.currentSelectedGameObject;
				// A touch that began on a Button drags the aim image only when that button is Aim;
				// a touch on no button always may.
				if (obj != null && obj.GetComponent<Button>() != null)
				{
					m_needMoveAimImage = (obj.name == "Aim");
				}
				else
				{
					m_needMoveAimImage = true;
				}
				if (IsInJoyArea(vec))
				{
					// A left-half touch on a button named Shoot does not take the joystick.
					if (obj != null && obj.GetComponent<Button>() != null && obj.name == "Shoot")
					{
						continue;
					}
					if (!m_bJoyTouch)
					{
						m_iJoyFingerId = myTouch.fingerId;
						m_bJoyTouch = true;
						if (m_joystickMoveType == 0.2f)
						{
							m_joyOffsetVector2 = component.anchoredPosition - localPoint2;
						}
						TouchEffect.ShowTouch(vec);
					}
				}
				else
				{
					if (heroReady && HeroMain.singleton.ForbidLookAround)
					{
						continue;
					}
					if (m_iAimFingerId < 0)
					{
						m_iAimFingerId = myTouch.fingerId;
						m_touchRotationSmooth.TouchBegan(myTouch.position);
						// With the Fire param 0, the aim button jumps to a new aim touch that
						// began on no selected object. ForbidLookLeftRight pins it to x 0, and the
						// move runs from a 0.001 s TimerManager timeout.
						if (GlobalBattleParams.singleton.GetBattleParam("Fire") == 0f && (!heroReady || HeroMain.singleton != null) && obj == null && m_needMoveAimImage)
						{
							if (heroReady && HeroMain.singleton.ForbidLookLeftRight)
							{
								localPoint.x = 0f;
							}
							float time = 0.001f;
							TimerManager.SetTimeOut(time, delegate
							{
								m_rtAim.anchoredPosition = localPoint;
							});
						}
					}
				}
			}
			else if (myTouch.phase == TouchPhase.Moved)
			{
				if (myTouch.fingerId == m_iJoyFingerId)
				{
					if (m_joystickMoveType == 0.2f)
					{
						// Adding the stored offset keeps the stick where it was relative to the
						// finger.
						localPoint2 += m_joyOffsetVector2;
					}
					SetJoyPos(localPoint2);
					GameDispatcher.Dispatch("input_move", true);
				}
				else if (myTouch.fingerId == m_iAimFingerId && (!heroReady || !HeroMain.singleton.ForbidLookAround))
				{
					m_touchRotationSmooth.TouchMove(myTouch, battleParam);
					if (heroReady)
					{
						HeroMain.singleton.heroCtrl.TouchLookRotate(m_touchRotationSmooth.PitchAdd, m_touchRotationSmooth.YawAdd);
					}
					else
					{
						WatchManager.singleton.watchInputCtrl.TouchLookRotate(m_touchRotationSmooth.PitchAdd, m_touchRotationSmooth.YawAdd);
					}
					// The aim image follows the finger only outside the joystick half and inside
					// the shoot area, so it does not slide over other controls.
					if (!IsInJoyArea(vec) && IsInShootArea(localPoint) && GlobalBattleParams.singleton.GetBattleParam("Fire") == 0f)
					{
						if (heroReady && HeroMain.singleton.ForbidLookLeftRight)
						{
							localPoint.x = 0f;
						}
						if (m_needMoveAimImage)
						{
							m_rtAim.anchoredPosition = localPoint;
						}
					}
				}
			}
			else if (myTouch.phase == TouchPhase.Ended)
			{
				if (myTouch.fingerId == m_iJoyFingerId)
				{
					if (m_joystickMoveType == 0.2f)
					{
						localPoint2 += m_joyOffsetVector2;
					}
					// Release sends the stick home and stops movement before the finger is freed.
					SetJoyPos(localPoint2, bReset: true);
					GameDispatcher.Dispatch("input_move", false);
					m_bJoyTouch = false;
					m_iJoyFingerId = -1;
					TouchEffect.ShowTouch(vec);
				}
				else if (myTouch.fingerId == m_iAimFingerId)
				{
					m_iAimFingerId = -1;
				}
			}
		}
	}

	/// <summary>
	/// Screen x left of the middle. Screen.width / 2 is integer division, so on a 1081 pixel wide
	/// screen the bound is 540.
	/// </summary>
	private bool IsInJoyArea(Vector2 pos)
	{
		return pos.x < (float)(Screen.width / 2);
	}

	/// <summary>
	/// Takes a point in the parent's local space and moves its origin to the lower-left corner of
	/// the parent rect. Returns false within 10 units of an edge, or within 10 units of any active
	/// child, other than Aim, that has a Selectable or UGUIClickHandler and a point anchor;
	/// children with stretched anchors are not tested. For a 1334 by 750 rect centered on its
	/// pivot, local (-667, -375) becomes (0, 0) and fails the margin.
	/// </summary>
	private bool IsInShootArea(Vector2 pos)
	{
		float margin = 10f;
		Rect rect = m_parentRectTransform.rect;
		pos.x -= rect.xMin;
		pos.y -= rect.yMin;
		if (pos.x < margin || pos.x > rect.width - margin || pos.y < margin || pos.y > rect.height - margin)
		{
			return false;
		}
		foreach (Transform item in m_tran)
		{
			if (!(item == null) && !(item.name == "Aim") && item.gameObject.activeSelf && (!(item.GetComponent<Selectable>() == null) || !(item.GetComponent<UGUIClickHandler>() == null)))
			{
				RectTransform component = item.GetComponent<RectTransform>();
				if (!(component == null) && !(component.anchorMin != component.anchorMax))
				{
					Rect rect2 = component.rect;
					// Child's left and bottom edges in the same corner-based space: anchor
					// fraction of the parent size, plus anchoredPosition, plus the child's own
					// rect minimum.
					float childLeft = rect.width * component.anchorMin.x + component.anchoredPosition.x + rect2.xMin;
					float childBottom = rect.height * component.anchorMin.y + component.anchoredPosition.y + rect2.yMin;
					if (pos.x > childLeft - margin && pos.x < childLeft + rect2.width + margin && pos.y > childBottom - margin && pos.y < childBottom + rect2.height + margin)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// With bReset, sends the stick home, clears the slow flag and zeroes the direction. Otherwise
	/// the stick follows the point inside the radius and is clamped onto the circle outside it, and
	/// input_move_slow is true only within 70 percent of the radius. With radius 100, offset (50,
	/// 0) is slow with direction (1, 0, 0); offset (0, 300) becomes (0, 100) and gives direction
	/// (0, 0, 1).
	/// </summary>
	private void SetJoyPos(Vector2 loaclPos, bool bReset = false)
	{
		if (bReset)
		{
			GameDispatcher.Dispatch("input_move_slow", false);
			m_goJoystick.GetComponent<RectTransform>().anchoredPosition = m_kOrigStickPos;
			m_moveDir = Vector2.zero;
			return;
		}
		float x = loaclPos.x;
		float y = loaclPos.y;
		float distSqr = Mathf.Pow(x - m_kOrigStickPos.x, 2f) + Mathf.Pow(y - m_kOrigStickPos.y, 2f);
		Vector2 vector;
		if (distSqr < m_fMaxJoyDisPow)
		{
			vector = new Vector2(m_kOrigStickPos.x + (x - m_kOrigStickPos.x), m_kOrigStickPos.y + (y - m_kOrigStickPos.y));
			m_goJoystick.GetComponent<RectTransform>().anchoredPosition = vector;
			if (distSqr < m_fSlowJoyDisPow)
			{
				GameDispatcher.Dispatch("input_move_slow", true);
			}
			else
			{
				GameDispatcher.Dispatch("input_move_slow", false);
			}
		}
		else
		{
			GameDispatcher.Dispatch("input_move_slow", false);
			float angle = Mathf.Atan2(y - m_kOrigStickPos.y, x - m_kOrigStickPos.x);
			// Outside the radius the point is moved onto the circle along the same angle.
			vector = new Vector3(m_kOrigStickPos.x + Mathf.Cos(angle) * m_fMaxJoyDis, m_kOrigStickPos.y + Mathf.Sin(angle) * m_fMaxJoyDis);
			m_goJoystick.GetComponent<RectTransform>().anchoredPosition = vector;
		}
		// Length of the shown offset. It is zero when the finger rests exactly on the rest
		// position, and the direction is then zero.
		float length = Mathf.Sqrt(Mathf.Pow(vector.x - m_kOrigStickPos.x, 2f) + Mathf.Pow(vector.y - m_kOrigStickPos.y, 2f));
		if (length == 0f)
		{
			m_moveDir = Vector3.zero;
			return;
		}
		// Screen y goes into z, so the direction lies on the ground plane.
		m_moveDir.x = (vector.x - m_kOrigStickPos.x) / length;
		m_moveDir.z = (vector.y - m_kOrigStickPos.y) / length;
	}

	public Vector3 GetDir()
	{
		return new Vector3(m_moveDir.x, m_moveDir.y, m_moveDir.z);
	}

	/// <summary>
	/// In the editor PanelTouch supplies the list. Otherwise the cached list for the current touch
	/// count is reused and its MyTouch objects are refreshed from Input.GetTouch, so a caller's
	/// list is overwritten by the next call with the same count.
	/// </summary>
	public List<MyTouch> GetTouchs()
	{
		if (Application.isEditor && m_panelTouch != null)
		{
			return m_panelTouch.GetTouchs();
		}
		List<MyTouch> value = null;
		int touchCount = Input.touchCount;
		m_mapMyTouch.TryGetValue(touchCount, out value);
		if (value == null)
		{
			value = new List<MyTouch>(touchCount);
			m_mapMyTouch.Add(touchCount, value);
			for (int i = 0; i < touchCount; i++)
			{
				value.Add(new MyTouch());
			}
		}
		for (int j = 0; j < value.Count; j++)
		{
			value[j].SetTouch(Input.GetTouch(j));
		}
		return value;
	}

	/// <summary>
	/// Opens the mode overlay and the center tip on each show; subclasses may override it.
	/// </summary>
	protected virtual void OnShowPopView()
	{
		CreatePlayModelView();
		UIManager.PopPanel<PanelCenterTip>();
	}

	/// <summary>
	/// Chooses the mode overlay by game type: occupy for ow, ow_teach and attack, team pvp with the
	/// tab tips hidden, or kill all. Other types and a missing rule line get none.
	/// </summary>
	protected void CreatePlayModelView()
	{
		ConfigGameRuleLine lineByType = ConfigManager.GetConfig<ConfigGameRule>().GetLineByType(global::졶.WorldManager.singleton.GetGameRule());
		if (lineByType != null)
		{
			if (lineByType.GameType == "ow" || lineByType.GameType == "ow_teach" || lineByType.GameType == "attack")
			{
				UIManager.PopPanel<PanelOccupy>();
			}
			else if (lineByType.GameType == "team_pvp")
			{
				m_tabtips.TrySetActive(false);
				UIManager.PopPanel<PanelPlayModelTeamPvp>();
			}
			else if (lineByType.GameType == "killall")
			{
				UIManager.PopPanel<PanelPlayModelKillAll>();
			}
		}
	}

	/// <summary>
	/// When the rule forbids a hero change, shows one of two tips depending on team pvp. Otherwise
	/// opens hero selection only in the born area or while dead, and not while selection or
	/// PanelRaise is already open.
	/// </summary>
	private void OnShowSelectHeroPanel()
	{
		if (!global::졶.WorldManager.singleton.CanChangeHero())
		{
			if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP)
			{
				TipsManager.GetInstance().ShowTip("Can't select a hero now");
			}
			else
			{
				TipsManager.GetInstance().ShowTip("Can't select a hero in current mode");
			}
		}
		else if (HeroMain.singleton.InBornArea || !HeroMain.singleton.heroData.alive)
		{
			PanelSelectHero panel = UIManager.GetPanel<PanelSelectHero>();
			PanelRaise panel2 = UIManager.GetPanel<PanelRaise>();
			if (panel == null || !panel.IsOpen())
			{
				if (panel2 == null || !panel2.IsOpen())
				{
					UIManager.ShowPanel<PanelSelectHero>(new object[1]
					{
						true
					});
				}
			}
		}
	}

	private void OnTriggerHomeZone(bool value)
	{
		BattleDataCenter.singleton.inHomeZone = value;
	}

	/// <summary>
	/// Toggles the notice: closing it locks and hides the cursor, opening frees and shows it.
	/// </summary>
	private void ShowEscNoticePanel()
	{
		PanelEscNotice panel = UIManager.GetPanel<PanelEscNotice>();
		if (panel != null && panel.IsOpen())
		{
			UIManager.HidePanel<PanelEscNotice>();
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		else
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			UIManager.PopPanel<PanelEscNotice>();
		}
	}

	/// <summary>
	/// Tab down opens the game info unless PanelRaise is open; tab up hides it.
	/// </summary>
	private void ShowGameInfoPanelDown()
	{
		PanelRaise panel = UIManager.GetPanel<PanelRaise>();
		if (panel == null || !panel.IsOpen())
		{
			UIManager.PopPanel<PanelGameInfo>(null, true, null, false, LayerType.POP, false);
		}
	}

	private void ShowGameInfoPanelUp()
	{
		UIManager.HidePanel<PanelGameInfo>();
	}

	/// <summary>
	/// Z opens the scoreboard of the battle's players (quit, return, vote kick).
	/// </summary>
	private void ShowBattleRecord()
	{
		UIManager.PopPanel<PanelBattleRecord>(new object[] { Battle_Record_Type.battle }, true, null, false, LayerType.POP);
	}

	/// <summary>
	/// Outside hero_teach, the center tip changes after 5 s to the text for the rule model and
	/// hides 5 s later; hero_teach hides it at once. The timer callbacks check their targets, since
	/// the panel may be gone by then.
	/// </summary>
	private void InitTipsInfoUI()
	{
		m_TipGo = m_tran.Find("Center").gameObject;
		m_TipText = m_tran.Find("Center/tip/desc/Text").GetComponent<Text>();
		ConfigGameRuleLine lineByType = ConfigManager.GetConfig<ConfigGameRule>().GetLineByType(global::졶.WorldManager.singleton.GetGameRule());
		if (lineByType.GameType != "hero_teach")
		{
			TimerManager.SetTimeOut(5f, delegate
			{
				if (global::졶.WorldManager.singleton.GetRuleModel() != RuleModel.TeamPVP)
				{
					if (m_TipText != null)
					{
						m_TipText.text = "Enter to capture Objective. Battle ends when occupation reaches 100%";
					}
				}
				else if (m_TipText != null)
				{
					m_TipText.text = "Defeat enough enemy heroes to win a victory";
				}
				TimerManager.SetTimeOut(5f, delegate
				{
					if ((bool)m_TipGo)
					{
						m_TipGo.TrySetActive(false);
					}
				});
			});
		}
		else
		{
			m_TipGo.TrySetActive(false);
		}
		// Adds a RoomTip child on the UI layer with its own Canvas and a BattleRoomTips component.
		RectTransform rectTransform = new GameObject("RoomTip").AddComponent<RectTransform>();
		rectTransform.gameObject.layer = SGameSetting.LAYER_VALUE_UI;
		rectTransform.gameObject.AddComponent<Canvas>();
		rectTransform.SetParent(m_tran, worldPositionStays: false);
		rectTransform.gameObject.AddComponent<BattleRoomTips>();
	}

	private void ShowTip(bool isShow)
	{
		// In team pvp this event leaves the tip as it is.
		if (global::졶.WorldManager.singleton.GetRuleModel() != RuleModel.TeamPVP)
		{
			m_TipGo.TrySetActive(isShow);
		}
	}

	/// <summary>
	/// Finds the head, health and fire power widgets. Five zeros fill both health lists so indices
	/// 0 to 4 exist before InitHp writes them.
	/// </summary>
	private void InitRoleInfoUI()
	{
		m_goRoleInfo = m_tran.Find("RoleInfo").gameObject;
		m_HeadIcon = m_tran.Find("RoleInfo/HeadBg/HeadIconBg/HeadIcon").GetComponent<Image>();
		m_LevelText = m_tran.Find("RoleInfo/HeadBg/HeadIconBg/LevelText").GetComponent<Text>();
		m_imgBound = m_tran.Find("RoleInfo/HeadBg/HeadIconBg").GetComponent<Image>();
		m_vip = m_tran.Find("RoleInfo/HeadBg/HeadIconBg/vip").gameObject;
		m_viplevel = m_tran.Find("RoleInfo/HeadBg/HeadIconBg/vip/Text").GetComponent<Text>();
		m_headEffectTran = m_tran.Find("RoleInfo/HeadBg/HeadIconBg");
		m_HpText = m_tran.Find("RoleInfo/Hp").GetComponent<Text>();
		m_HpBarBg = m_tran.Find("RoleInfo/HpBarBg").GetComponent<OWHealthBar>();
		m_HpBar = m_tran.Find("RoleInfo/HpBar").GetComponent<OWHealthBar>();
		m_HpBarFrame = m_tran.Find("RoleInfo/HpBarFrame").GetComponent<OWHealthBar>();
		m_HpBarBuffBg = m_tran.Find("RoleInfo/HpBarBuffBg").GetComponent<Image>();
		m_HpBarBuffIcon = m_tran.Find("RoleInfo/HpBarBuffIcon").GetComponent<Image>();
		m_FirePowerBar = m_tran.Find("RoleInfo/FirePower/FirePowerBg/FirePowerFg").GetComponent<Image>();
		m_powerSlider = m_tran.Find("RoleInfo/FirePower/FirePowerBg").GetComponent<Slider>();
		m_sliderHandle = m_tran.Find("RoleInfo/FirePower/FirePowerBg/Handle");
		m_pinsiEffectParent = m_tran.Find("Effect/pinsiEffect").gameObject;
		m_CurHpList = new List<float>();
		m_CurHpList.Add(0f);
		m_CurHpList.Add(0f);
		m_CurHpList.Add(0f);
		m_CurHpList.Add(0f);
		m_CurHpList.Add(0f);
		m_ChangeHpList = new List<float>();
		m_ChangeHpList.Add(0f);
		m_ChangeHpList.Add(0f);
		m_ChangeHpList.Add(0f);
		m_ChangeHpList.Add(0f);
		m_ChangeHpList.Add(0f);
		m_powerSlider.value = 0f;
		// The slider handle effect is made once and replayed on later calls.
		if (m_sliderHandleEffect == null)
		{
			m_sliderHandleEffect = UIEffect.ShowEffect(m_sliderHandle, "UI_huoliquankai_huolizhitiao", new Vector3(-6f, 0f, 0f));
		}
		else
		{
			m_sliderHandleEffect.Play();
		}
	}

	private void ShowRoleInfo(bool isShow)
	{
		if (m_goRoleInfo != null)
		{
			m_goRoleInfo.TrySetActive(isShow);
		}
	}

	private void ShowPinSiEffect()
	{
		if (m_pinsiEffect == null)
		{
			m_pinsiEffect = UIEffect.ShowEffect(m_pinsiEffectParent.transform, "UI4_dixueliang_hei", new Vector3(0f, 0f, 0f));
		}
		else
		{
			m_pinsiEffect.Play();
		}
	}

	/// <summary>
	/// Stretches the low-health effect to the screen aspect along one axis. With a 1600 by 900
	/// design and a 2400 by 1080 screen the screen is wider, so x scales by 2400 × 900 / 1080 /
	/// 1600 = 1.25.
	/// </summary>
	private void UpdatePinSiEffectSize()
	{
		if (!(m_pinsiEffectParent == null) && m_pinsiEffect != null && !(m_pinsiEffect.m_goEffect == null))
		{
			float x = UIManager.m_resolution.x;
			float y = UIManager.m_resolution.y;
			float designAspect = x / y;
			float screenAspect = (float)Screen.width / (float)Screen.height;
			float scale = 0f;
			if (designAspect < screenAspect)
			{
				scale = (float)Screen.width * y / (float)Screen.height / x;
				m_pinsiEffectParent.transform.localScale = new Vector3(scale, 1f, 1f);
			}
			else
			{
				scale = (float)Screen.height * x / (float)Screen.width / y;
				m_pinsiEffectParent.transform.localScale = new Vector3(1f, scale, 1f);
			}
		}
	}

	private void StopPinSiEffect()
	{
		if (m_pinsiEffect != null)
		{
			m_pinsiEffect.Hide();
		}
	}

	/// <summary>
	/// Sets head icon, level, frame and vip from the hero config and role data, then refreshes
	/// health, ammo, song sign and hit markers, even when the hero line is missing.
	/// </summary>
	private void OnShowRoleInfoUI()
	{
		ConfigHeroLine line = SGlobalConfig.hero.GetLine(BattleDataCenter.singleton.heroMainCfgID);
		if (line != null)
		{
			ExtendFuncHelper.SetSprite(m_HeadIcon, ResourceManager.LoadSprite("Role", line.Icon));
			m_LevelText.text = MainModel.singleton.mainRole.level.ToString();
			// A frame id of 0 disables the frame image, though its sprite is still set.
			m_imgBound.enabled = (PlayerSystem.roleData.head_frame_id != 0);
			ConfigRoleIconBoxLine line2 = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(PlayerSystem.roleData.head_frame_id);
			ExtendFuncHelper.SetSprite(m_imgBound, ResourceManager.LoadSprite("Common2", line2.Icon));
			m_vip.TrySetActive(PlayerSystem.roleData.vip_level != 0);
			m_viplevel.text = PlayerSystem.roleData.vip_level.ToString();
		}
		InitHp();
		SetBulletFull();
		OnShowWSongSign();
		ResetHitInfo();
	}

	/// <summary>
	/// Copies all five life layers into both lists, so display and target agree and OnUpdate starts
	/// no animation. lifeInfo must hold at least five entries.
	/// </summary>
	private void InitHp()
	{
		Logger.Log("InitHp start");
		if (HeroMain.singleton == null || HeroMain.singleton.heroData == null || HeroMain.singleton.heroData.lifeInfo == null)
		{
			return;
		}
		Logger.Log("InitHp success");
		List<LifeInfo> lifeInfo = HeroMain.singleton.heroData.lifeInfo;
		float maxHp = lifeInfo[0].life_max + lifeInfo[1].life_max + lifeInfo[2].life_max + lifeInfo[3].life_max + lifeInfo[4].life_max;
		float totalHp = 0f;
		for (int i = 0; i < 5; i++)
		{
			m_CurHpList[i] = lifeInfo[i].life;
			m_ChangeHpList[i] = lifeInfo[i].life;
			totalHp += m_CurHpList[i];
		}
		// Sets bar maximum, bars and text at once; the last call writes the current total over the
		// maximum.
		SetHpInfo(maxHp, m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4]);
		SetBarProgress(m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4], maxHp);
		SetHpInfo(totalHp, maxHp);
	}

	/// <summary>
	/// Takes the maximum and the five layers, stores them as the new targets and sets
	/// m_ChangeHpDelta so OnUpdate animates from the displayed values. Example: display totals 200
	/// and a hit leaves 150, so the delta is -50 and OnUpdate drains the bar toward 150.
	/// </summary>
	private void SetHpInfo(float totalHp, float whiteHp, float yellowHp, float addyellowHp, float blueHp, float unknownHp)
	{
		m_HpBarBg.MaxHp = Mathf.CeilToInt(totalHp);
		m_HpBarFrame.MaxHp = Mathf.CeilToInt(totalHp);
		m_HpBar.MaxHp = Mathf.CeilToInt(totalHp);
		if (unknownHp != 0f)
		{
			Logger.Log("-------------------------------蓝甲：{0}", unknownHp);
		}
		m_CurHp = whiteHp + yellowHp + addyellowHp + blueHp + unknownHp;
		SetHpInfo(m_CurHp, totalHp);
		// A differing layer resets m_HpChangeTime, so OnUpdate ramps its step up again from zero.
		if (m_ChangeHpList[0] != whiteHp)
		{
			m_HpChangeTime = 0f;
		}
		if (m_ChangeHpList[1] != blueHp)
		{
			m_HpChangeTime = 0f;
		}
		if (m_ChangeHpList[2] != yellowHp)
		{
			m_HpChangeTime = 0f;
		}
		if (m_ChangeHpList[3] != unknownHp)
		{
			m_HpChangeTime = 0f;
		}
		if (m_ChangeHpList[4] != unknownHp)
		{
			m_HpChangeTime = 0f;
		}
		m_ChangeHpList[0] = whiteHp;
		m_ChangeHpList[1] = yellowHp;
		m_ChangeHpList[2] = addyellowHp;
		m_ChangeHpList[3] = blueHp;
		m_ChangeHpList[4] = unknownHp;
		m_ChangeHpDelta = GetCurHp() - GetTempHp();
		m_boolchange = (GetChangeHp() > 0f);
		// When the total is unchanged but value moved between layers, OnUpdate would not run, so
		// the bars are set to the targets at once.
		if (m_ChangeHpDelta == 0f && m_boolchange)
		{
			SetBarProgress(m_ChangeHpList[0], m_ChangeHpList[1], m_ChangeHpList[2], m_ChangeHpList[3], m_ChangeHpList[4], HeroMain.singleton.heroData.MaxLife);
		}
		// The low-health screen effect shows only when the hero is alive and at or below
		// GameConst.BattleUIDefine.LowHpRate of the maximum. The addyellowHp layer is not counted in this test.
		if (whiteHp + yellowHp + blueHp + unknownHp <= totalHp * GameConst.BattleUIDefine.LowHpRate && whiteHp + yellowHp + blueHp + unknownHp > 0f)
		{
			ShowPinSiEffect();
		}
		else
		{
			StopPinSiEffect();
		}
	}

	/// <summary>
	/// Shows a loss effect for each white segment lost. With HpDelta 25, white going from 100 to 60
	/// drops from 4 segments to ceil(2.4) = 3, so segment 4 plays its effect. No effect plays when
	/// white is at the maximum.
	/// </summary>
	private void SetBarProgress(float whiteHp, float yellowHp, float addyellowhp, float blueHp, float unknownHp, float maxHp)
	{
		int oldSegments = Mathf.CeilToInt((float)m_HpBar.WhiteHp / (float)m_HpBar.HpDelta);
		int newSegments = Mathf.CeilToInt(whiteHp / m_HpBar.HpDelta);
		if (oldSegments > newSegments && whiteHp != maxHp)
		{
			for (int segment = oldSegments; segment > newSegments; segment--)
			{
				HeadHp.ShowReduceEff(segment, false, m_HpBar, 222f);
			}
		}
		// Each layer is rounded up before it reaches the bar.
		m_HpBar.WhiteHp = Mathf.CeilToInt(whiteHp);
		m_HpBar.BlueHp = Mathf.CeilToInt(blueHp);
		m_HpBar.YellowHp = Mathf.CeilToInt(yellowHp);
		m_HpBar.AddYellowHp = Mathf.CeilToInt(addyellowhp);
		m_HpBar.DarkBlueHp = Mathf.CeilToInt(unknownHp);
	}

	/// <summary>
	/// Total of the displayed layers.
	/// </summary>
	private float GetTempHp()
	{
		return m_CurHpList[0] + m_CurHpList[1] + m_CurHpList[2] + m_CurHpList[3] + m_CurHpList[4];
	}

	/// <summary>
	/// Total of the target layers.
	/// </summary>
	private float GetCurHp()
	{
		return m_ChangeHpList[0] + m_ChangeHpList[1] + m_ChangeHpList[2] + m_ChangeHpList[3] + m_ChangeHpList[4];
	}

	/// <summary>
	/// Sum of the absolute gaps per layer; nonzero even when gains and losses between layers cancel
	/// in the totals.
	/// </summary>
	private float GetChangeHp()
	{
		float change = 0f;
		for (int i = 0; i < 5; i++)
		{
			change += Math.Abs(m_ChangeHpList[i] - m_CurHpList[i]);
		}
		return change;
	}

	/// <summary>
	/// Animates displayed layers toward the targets while m_ChangeHpDelta is nonzero. The step is
	/// the full delta scaled by time since the last target change over 0.1 s: delta -50 after 0.05
	/// s gives a step of 25. Healing fills layers in the order 0, 2, 1, 3, 4 and damage drains 1,
	/// 2, 0, 3, 4. Overshoot clamps at the target; on healing layer 0, or damage layers 1 and 2,
	/// the overshoot becomes the next layer's step in the same frame.
	/// </summary>
	private void OnUpdate()
	{
		if (!(m_ChangeHpDelta != 0f) || !(HeroMain.singleton != null))
		{
			return;
		}
		m_HpChangeTime += Time.deltaTime;
		float step = Mathf.Abs(m_ChangeHpDelta) * Mathf.Min(m_HpChangeTime / 0.1f, 1f);
		bool layerMoved = false;
		if (m_ChangeHpDelta > 0f)
		{
			if (m_ChangeHpList[0] != m_CurHpList[0])
			{
				layerMoved = true;
				m_CurHpList[0] = m_CurHpList[0] + step;
				if (m_CurHpList[0] > m_ChangeHpList[0])
				{
					layerMoved = false;
					step = m_CurHpList[0] - m_ChangeHpList[0];
					m_CurHpList[0] = m_ChangeHpList[0];
				}
			}
			if (m_ChangeHpList[2] != m_CurHpList[2] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[2] = m_CurHpList[2] + step;
				if (m_CurHpList[2] > m_ChangeHpList[2])
				{
					m_CurHpList[2] = m_ChangeHpList[2];
				}
			}
			if (m_ChangeHpList[1] != m_CurHpList[1] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[1] = m_CurHpList[1] + step;
				if (m_CurHpList[1] > m_ChangeHpList[1])
				{
					layerMoved = false;
					m_CurHpList[1] = m_ChangeHpList[1];
				}
			}
			if (m_ChangeHpList[3] != m_CurHpList[3] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[3] = m_CurHpList[3] + step;
				if (m_CurHpList[3] > m_ChangeHpList[3])
				{
					layerMoved = false;
					m_CurHpList[3] = m_ChangeHpList[3];
				}
			}
			if (m_ChangeHpList[4] != m_CurHpList[4] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[4] = m_CurHpList[4] + step;
				if (m_CurHpList[4] > m_ChangeHpList[4])
				{
					layerMoved = false;
					m_CurHpList[4] = m_ChangeHpList[4];
				}
			}
			// No layer moved this frame, so the animation ends.
			if (!layerMoved)
			{
				m_ChangeHpDelta = 0f;
			}
		}
		else if (m_ChangeHpDelta < 0f)
		{
			if (m_ChangeHpList[1] != m_CurHpList[1] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[1] = m_CurHpList[1] - step;
				if (m_CurHpList[1] < m_ChangeHpList[1])
				{
					layerMoved = false;
					step = m_ChangeHpList[1] - m_CurHpList[1];
					m_CurHpList[1] = m_ChangeHpList[1];
				}
			}
			if (m_ChangeHpList[2] != m_CurHpList[2] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[2] = m_CurHpList[2] - step;
				if (m_CurHpList[2] < m_ChangeHpList[2])
				{
					layerMoved = false;
					step = m_ChangeHpList[2] - m_CurHpList[2];
					m_CurHpList[2] = m_ChangeHpList[2];
				}
			}
			if (m_ChangeHpList[0] != m_CurHpList[0] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[0] = m_CurHpList[0] - step;
				if (m_CurHpList[0] < m_ChangeHpList[0])
				{
					m_CurHpList[0] = m_ChangeHpList[0];
				}
			}
			if (m_ChangeHpList[3] != m_CurHpList[3] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[3] = m_CurHpList[3] - step;
				if (m_CurHpList[3] < m_ChangeHpList[3])
				{
					m_CurHpList[3] = m_ChangeHpList[3];
				}
			}
			if (m_ChangeHpList[4] != m_CurHpList[4] && !layerMoved)
			{
				layerMoved = true;
				m_CurHpList[4] = m_CurHpList[4] - step;
				if (m_CurHpList[4] < m_ChangeHpList[4])
				{
					m_CurHpList[4] = m_ChangeHpList[4];
				}
			}
			if (!layerMoved)
			{
				// No layer moved this frame, so the animation ends.
				m_ChangeHpDelta = 0f;
			}
		}
		// Writes the animated values to the bars and the text on every frame of the animation.
		SetBarProgress(m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4], HeroMain.singleton.heroData.MaxLife);
		SetHpInfo(m_CurHpList[0] + m_CurHpList[1] + m_CurHpList[2] + m_CurHpList[3] + m_CurHpList[4], HeroMain.singleton.heroData.MaxLife);
	}

	/// <summary>
	/// Rounds both values up: 149.2 of 200 shows "150 / 200", with the slash and maximum in a
	/// smaller size.
	/// </summary>
	private void SetHpInfo(float curHp, float maxHp)
	{
		m_CurHp = curHp;
		string format = "{0}<size=14> <color=#45DFA9FF>/</color> {1}</size>";
		m_HpText.text = string.Format(format, Mathf.CeilToInt(curHp), Mathf.CeilToInt(maxHp));
	}

	/// <summary>
	/// Only for the local hero. args[0] is the background sprite and args[1] the icon, both in
	/// Battle2; fewer than two args hides both.
	/// </summary>
	public void ShowHpBuffUI(HeroBase hero, bool isShow, string[] args = null)
	{
		if (!(m_HpBarBuffBg == null) && !(m_HpBarBuffIcon == null) && hero.isHeroMain)
		{
			if (isShow && args != null && args.Length >= 2)
			{
				ExtendFuncHelper.SetSprite(m_HpBarBuffBg, ResourceManager.LoadSprite("Battle2", args[0]));
				ExtendFuncHelper.SetSprite(m_HpBarBuffIcon, ResourceManager.LoadSprite("Battle2", args[1]));
				m_HpBarBuffBg.enabled = true;
				m_HpBarBuffIcon.enabled = true;
			}
			else
			{
				m_HpBarBuffBg.enabled = false;
				m_HpBarBuffIcon.enabled = false;
			}
		}
	}

	private void OnMainHeroDead()
	{
		// After death the tab tips show again, except in team pvp.
		if (global::졶.WorldManager.singleton.GetRuleModel() != RuleModel.TeamPVP)
		{
			m_tabtips.TrySetActive(true);
		}
	}

	/// <summary>
	/// Walks the default layout's keys, using the given layout's line where it has one and the
	/// default line otherwise. SkillIconItem keys place skill buttons by list index when that many
	/// exist, and SkillIconItem2 also places the two zarya fire type markers. Any other key is a
	/// child path under the panel; paths not found are skipped.
	/// </summary>
	private void UpdateUserSetUIPos(ConfigBattleUIControlPos controlsUserSetPos)
	{
		ConfigBattleUIControlPosLine[] dataArr = m_defaultControlPosInfo.m_dataArr;
		for (int i = 0; i < dataArr.Length; i++)
		{
			ConfigBattleUIControlPosLine configBattleUIControlPosLine = dataArr[i];
			if (configBattleUIControlPosLine.key == "SkillIconItem1")
			{
				if (m_SkillItemList.Count >= 1)
				{
					ConfigBattleUIControlPosLine line = controlsUserSetPos.GetLine(configBattleUIControlPosLine.key);
					if (line != null)
					{
						SetUIControlPos(m_SkillItemList[0].skillItemGo, line);
					}
					else
					{
						SetUIControlPos(m_SkillItemList[0].skillItemGo, configBattleUIControlPosLine);
					}
				}
				continue;
			}
			if (configBattleUIControlPosLine.key == "SkillIconItem2")
			{
				if (m_SkillItemList.Count >= 2)
				{
					ConfigBattleUIControlPosLine line2 = controlsUserSetPos.GetLine(configBattleUIControlPosLine.key);
					if (line2 != null)
					{
						SetUIControlPos(m_SkillItemList[1].skillItemGo, line2);
					}
					else
					{
						SetUIControlPos(m_SkillItemList[1].skillItemGo, configBattleUIControlPosLine);
					}
				}
				ConfigBattleUIControlPosLine line3 = controlsUserSetPos.GetLine(configBattleUIControlPosLine.key);
				if (line3 != null)
				{
					SetUIControlPos(m_goIsLine, line3);
					SetUIControlPos(m_goIsBoom, line3);
				}
				else
				{
					SetUIControlPos(m_goIsLine, configBattleUIControlPosLine);
					SetUIControlPos(m_goIsBoom, configBattleUIControlPosLine);
				}
				continue;
			}
			if (configBattleUIControlPosLine.key == "SkillIconItem3")
			{
				if (m_SkillItemList.Count >= 3)
				{
					ConfigBattleUIControlPosLine line4 = controlsUserSetPos.GetLine(configBattleUIControlPosLine.key);
					if (line4 != null)
					{
						SetUIControlPos(m_SkillItemList[2].skillItemGo, line4);
					}
					else
					{
						SetUIControlPos(m_SkillItemList[2].skillItemGo, configBattleUIControlPosLine);
					}
				}
				continue;
			}
			Transform transform = m_go.transform.Find(configBattleUIControlPosLine.key);
			if (!(transform == null))
			{
				GameObject gameObject = transform.gameObject;
				ConfigBattleUIControlPosLine line5 = controlsUserSetPos.GetLine(configBattleUIControlPosLine.key);
				if ((bool)gameObject)
				{
					if (line5 != null)
					{
						SetUIControlPos(gameObject, line5);
					}
					else
					{
						SetUIControlPos(gameObject, configBattleUIControlPosLine);
					}
				}
			}
		}
	}

	/// <summary>
	/// Registers each laid-out control found under the panel with PanelUserDefine under its layout
	/// key.
	/// </summary>
	private void CloneCanDragElements()
	{
		for (int i = 0; i < m_defaultControlPosInfo.m_dataArr.Length; i++)
		{
			string key = m_defaultControlPosInfo.m_dataArr[i].key;
			Transform transform = m_go.transform.Find(key);
			if (!(transform == null))
			{
				GameObject gameObject = transform.gameObject;
				PanelUserDefine.AddCanDragElements(key, gameObject);
			}
		}
	}

	/// <summary>
	/// Anchors and size are set before anchoredPosition, which is measured from the anchors; scale
	/// is uniform from fLocalScale.
	/// </summary>
	private void SetUIControlPos(GameObject obj, ConfigBattleUIControlPosLine info)
	{
		RectTransform component = obj.GetComponent<RectTransform>();
		Vector2 anchorMin = component.anchorMin;
		anchorMin.x = info.fAnchorMinX;
		anchorMin.y = info.fAnchorMinY;
		component.anchorMin = anchorMin;
		anchorMin = component.anchorMax;
		anchorMin.x = info.fAnchorMaxX;
		anchorMin.y = info.fAnchorMaxY;
		component.anchorMax = anchorMin;
		anchorMin = component.sizeDelta;
		anchorMin.x = info.fWidth;
		anchorMin.y = info.fHeight;
		component.sizeDelta = anchorMin;
		Vector3 localScale = component.localScale;
		localScale.x = info.fLocalScale;
		localScale.y = info.fLocalScale;
		localScale.z = info.fLocalScale;
		component.localScale = localScale;
		anchorMin = component.anchoredPosition;
		anchorMin.x = info.anchorX;
		anchorMin.y = info.anchorY;
		component.anchoredPosition = anchorMin;
	}

	/// <summary>
	/// Always returns a new layout: the saved string URL-unescaped and loaded, or the defaults when
	/// nothing is saved or loading throws, in which case the saved key is also deleted.
	/// </summary>
	private ConfigBattleUIControlPos ReadControlPosFromPlayerPrefs()
	{
		ConfigBattleUIControlPos scriptableObject = ScriptableObject.CreateInstance<ConfigBattleUIControlPos>();
		string @string = PlayerPrefs.GetString(SAVE_BATTLE_UI_POS_KEY, "");
		bool loadFailed = false;
		if (@string != "")
		{
			try
			{
				scriptableObject.Load(WWW.UnEscapeURL(@string));
			}
			catch
			{
				loadFailed = true;
				PlayerPrefs.DeleteKey(SAVE_BATTLE_UI_POS_KEY);
			}
		}
		if (loadFailed || @string == "")
		{
			scriptableObject.Load(m_defaultControlPosInfo);
		}
		return scriptableObject;
	}

	private void OnUserSetPos(ConfigBattleUIControlPos userSetPos)
	{
		UpdateUserSetUIPos(userSetPos);
	}

	private void CheckJumpFly()
	{
		// Each press of the jump key may toggle flying.
		if (InputController.GetKeyDown(SGameSetting.KeyCode_Jump))
		{
			CheckFlySkillUse();
		}
	}

	/// <summary>
	/// Acts only for hero config ID 1002, setting both jump buttons every frame: flyOn while
	/// flying, flybtn otherwise. Being grounded with at least 0.2 s since the last toggle ends
	/// flying and shows flybtn.
	/// </summary>
	private void CheckPharaFlyAndJumpBtn()
	{
		if (HeroMain.singleton == null || HeroMain.singleton.heroCfg == null || HeroMain.singleton.modelUnit == null || HeroMain.singleton.heroCfg.ID != 1002 || m_goJumpImage == null || m_goJumpLeftImage == null)
		{
			return;
		}
		if (HeroMain.singleton.modelUnit.isGround && Time.timeSinceLevelLoad - JumpBtnStartTime >= 0.2f)
		{
			ExtendFuncHelper.SetSprite(m_goJumpImage, flybtn);
			ExtendFuncHelper.SetSprite(m_goJumpLeftImage, flybtn);
			SuspensionSkill.skillusing = false;
			m_goJumpImage.SetNativeSize();
			m_goJumpLeftImage.SetNativeSize();
		}
		else if (!SuspensionSkill.skillusing)
		{
			ExtendFuncHelper.SetSprite(m_goJumpImage, flybtn);
			ExtendFuncHelper.SetSprite(m_goJumpLeftImage, flybtn);
			m_goJumpImage.SetNativeSize();
			m_goJumpLeftImage.SetNativeSize();
		}
		else
		{
			ExtendFuncHelper.SetSprite(m_goJumpImage, flyOn);
			ExtendFuncHelper.SetSprite(m_goJumpLeftImage, flyOn);
			m_goJumpImage.SetNativeSize();
			m_goJumpLeftImage.SetNativeSize();
		}
	}

	/// <summary>
	/// Without speech support, shows the no-function notice. Otherwise marks recording with -1, so
	/// queued speech waits, and opens the speaker.
	/// </summary>
	private void OnAudioBtnActionDown(GameObject target, PointerEventData eventData)
	{
		if (!SdkManager.IsSupportFunction("showSpeaker2") && !SdkManager.IsSupportFunction("showSpeaker"))
		{
			UIManager.ShowNoThisFunc();
			return;
		}
		_current_audio = -1;
		PanelSpeechSpeaker.showSpeaker(0);
	}

	/// <summary>
	/// On release closes the speaker, clears the recording mark and starts any queued speech.
	/// </summary>
	private void OnAudioBtnActionUp(GameObject target, PointerEventData eventData)
	{
		if (!SdkManager.IsSupportFunction("showSpeaker2") && !SdkManager.IsSupportFunction("showSpeaker"))
		{
			return;
		}
		PanelSpeechSpeaker.showSpeaker(1);
		_current_audio = 0;
		PlayNextAudio();
	}

	/// <summary>
	/// Plays queued speech ids one after another by passing itself as the completion callback.
	/// Stops with 0 when the queue is empty or the panel is gone, and keeps -1 while recording.
	/// </summary>
	private void PlayNextAudio()
	{
		if (m_go == null || _audio_play_list.Count == 0 || _current_audio == -1)
		{
			_current_audio = ((_current_audio != -1) ? 0 : (-1));
			return;
		}
		_current_audio = _audio_play_list.Dequeue();
		global::졶.ChatHandler.playSpeech(_current_audio, PlayNextAudio);
	}

	private void Toc_player_notice(toc_player_notice data)
	{
		// Other notice types are ignored here.
		if (data.type == 4)
		{
			UIManager.ShowTv(data.msg);
		}
	}

	/// <summary>
	/// Runs on every show: finds the hit templates and makes a fresh LowHpTip on the Red image.
	/// </summary>
	private void InitBeHitInfo()
	{
		behitGo = m_tran.Find("beHitInfo/go").gameObject;
		behitJuJiGo = m_tran.Find("beHitInfo/goHead").gameObject;
		hitEffectParent = m_tran.Find("beHitInfo").gameObject;
		lowHpTip = new LowHpTip();
		lowHpTip.Init(m_tran.Find("Red").GetComponent<Image>());
	}

	/// <summary>
	/// Destroys each direction effect that is still held.
	/// </summary>
	public void ClearEff()
	{
		if (m_topEffect != null)
		{
			m_topEffect.Destroy();
		}
		if (m_top_right_Effect != null)
		{
			m_top_right_Effect.Destroy();
		}
		if (m_top_left_Effect != null)
		{
			m_top_left_Effect.Destroy();
		}
		if (m_left_Effect != null)
		{
			m_left_Effect.Destroy();
		}
		if (m_right_Effect != null)
		{
			m_right_Effect.Destroy();
		}
		if (m_down_right_Effect != null)
		{
			m_down_right_Effect.Destroy();
		}
		if (m_down_left_Effect != null)
		{
			m_down_left_Effect.Destroy();
		}
		if (m_down_Effect != null)
		{
			m_down_Effect.Destroy();
		}
	}

	/// <summary>
	/// Shows where a hit came from. Bullet 507 is ignored, as is an attacker missing from the hero
	/// dictionary. The angle is 0 for a hit from behind, 180 from the front, 90 from the right and
	/// 270 from the left; a hit from the local hero itself counts as from the front. Each 30 or 60
	/// degree sector has its own effect, made on the first hit and held by CheackBeHitEffectCDTime.
	/// </summary>
	private void HeroBeHit(int damage, int attackId, int bullutId)
	{
		if (bullutId == 507)
		{
			return;
		}
		Dictionary<int, HeroBase> heros = global::졶.WorldManager.singleton.GetHeroDict();
		if (!heros.ContainsKey(attackId))
		{
			return;
		}
		HeroBase heroBase = heros[attackId];
		Transform transform = HeroMain.singleton.modelUnit.transform;
		Transform attackerTransform = heroBase.modelUnit.transform;
		attackerPos = attackerTransform.position;
		lastBeHitPos = transform.position;
		lastMainDir = transform.forward;
		Vector3 forward = transform.forward;
		Vector3 normalized = (attackerTransform.position - transform.position).normalized;
		// Angle to the attacker minus 180, giving -180 to 0; the cross product's up component sets
		// the sign. An attacker straight ahead gives 0 - 180 = -180, a zero cross product flips it
		// to 180.
		float degree = Vector3.Angle(forward, normalized) - 180f;
		degree *= ((Vector3.Dot(Vector3.up, Vector3.Cross(forward, normalized)) < 0f) ? 1 : (-1));
		if (attackId == BattleDataCenter.singleton.heroMainID)
		{
			degree = 180f;
		}
		// Bullet ids 501, 502, 601 and 602 use the head marker variant.
		BeHitInfo beHitInfo = CreateBeHitGO(bullutId == 501 || bullutId == 502 || bullutId == 601 || bullutId == 602);
		if (beHitInfo != null)
		{
			beHitInfo.ResetData(degree, damage);
		}
		// Brings negative angles into 0 to 360, so an attacker on the left at -90 becomes 270.
		if (degree < 0f)
		{
			degree += 360f;
		}
		if (!(degree < 0f))
		{
			// Sector from behind: up to 15 or above 345 degrees.
			if (degree <= 15f || degree > 345f)
			{
				if (m_down_Effect == null)
				{
					m_down_Effect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_top", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(0f, 50f, 0f),
						new Vector3(0f, 0f, 180f),
						new Vector3(70f, 70f, 70f)
					});
				}
				// Each sector has a direction id from 1 to 8 that keys its timer.
				CheackBeHitEffectCDTime(8, m_down_Effect);
			}
			else if (degree > 15f && degree <= 75f)
			{
				if (m_down_right_Effect == null)
				{
					m_down_right_Effect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_xie", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(105f, 72f, 0f),
						new Vector3(0f, 0f, 133f),
						new Vector3(70f, 70f, 70f)
					});
				}
				CheackBeHitEffectCDTime(6, m_down_right_Effect);
			}
			else if (degree > 75f && degree <= 105f)
			{
				if (m_right_Effect == null)
				{
					m_right_Effect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_left", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(50f, 0f, 0f),
						new Vector3(0f, 0f, 180f),
						new Vector3(70f, 70f, 70f)
					});
				}
				CheackBeHitEffectCDTime(5, m_right_Effect);
			}
			else if (degree > 105f && degree <= 165f)
			{
				if (m_top_right_Effect == null)
				{
					m_top_right_Effect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_xie", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(90f, -30f, 0f),
						new Vector3(0f, 0f, 220f),
						new Vector3(70f, 70f, 70f)
					});
				}
				CheackBeHitEffectCDTime(2, m_top_right_Effect);
			}
			else if (degree > 165f && degree <= 195f)
			{
				if (m_topEffect == null)
				{
					m_topEffect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_top", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(0f, -75f, 0f),
						new Vector3(0f, 0f, 0f),
						new Vector3(70f, 70f, 70f)
					});
				}
				CheackBeHitEffectCDTime(1, m_topEffect);
			}
			else if (degree > 195f && degree <= 255f)
			{
				if (m_top_left_Effect == null)
				{
					m_top_left_Effect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_xie", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(-120f, -120f, 0f),
						new Vector3(0f, 0f, 312f),
						new Vector3(70f, 70f, 70f)
					});
				}
				CheackBeHitEffectCDTime(3, m_top_left_Effect);
			}
			else if (degree > 255f && degree <= 285f)
			{
				if (m_left_Effect == null)
				{
					m_left_Effect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_left", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(-50f, 0f, 0f),
						new Vector3(0f, 0f, 0f),
						new Vector3(70f, 70f, 70f)
					});
				}
				CheackBeHitEffectCDTime(4, m_left_Effect);
			}
			else if (degree > 285f && degree <= 345f)
			{
				if (m_down_left_Effect == null)
				{
					m_down_left_Effect = UIEffect.ShowEffect(hitEffectParent.transform, "shouji_xie", 0f, SetEffect, new Vector3[3]
					{
						new Vector3(-60f, 70f, 0f),
						new Vector3(0f, 0f, 40f),
						new Vector3(70f, 70f, 70f)
					});
				}
				CheackBeHitEffectCDTime(7, m_down_left_Effect);
			}
		}
	}

	/// <summary>
	/// Restarts the direction's timer on every hit. When it fires after BeHitEffectDelay it
	/// re-enables the Animator, clears the field so the next hit makes a new effect, and destroys
	/// this effect after BeHitEffectDelay plus 0.92 s. A stream of hits thus keeps one effect
	/// frozen until the hits stop.
	/// </summary>
	private void CheackBeHitEffectCDTime(int dirType, UIEffect effect)
	{
		// On the first hit of a direction no id is stored and 0 is removed.
		effTimeUid.TryGetValue(dirType, out int value);
		TimerManager.RemoveTimeOut(value);
		value = TimerManager.SetTimeOut(GameConst.BattleUIDefine.BeHitEffectDelay, delegate
		{
			TimerManager.SetTimeOut(GameConst.BattleUIDefine.BeHitEffectDelay + 0.92f, delegate
			{
				effect.Destroy();
			});
			if (effect.m_goEffect != null)
			{
				effect.m_goEffect.GetComponent<Animator>().enabled = true;
			}
			switch (dirType)
			{
			case 1:
				m_topEffect = null;
				break;
			case 2:
				m_top_right_Effect = null;
				break;
			case 3:
				m_top_left_Effect = null;
				break;
			case 4:
				m_left_Effect = null;
				break;
			case 5:
				m_right_Effect = null;
				break;
			case 6:
				m_down_right_Effect = null;
				break;
			case 7:
				m_down_left_Effect = null;
				break;
			case 8:
				m_down_Effect = null;
				break;
			}
		});
		if (effTimeUid.ContainsKey(dirType))
		{
			effTimeUid[dirType] = value;
		}
		else
		{
			effTimeUid.Add(dirType, value);
		}
	}

	/// <summary>
	/// Applies position, rotation and scale from the three vectors, then stops the Animator after
	/// 0.08 s so the effect holds until CheackBeHitEffectCDTime enables it again.
	/// </summary>
	private void SetEffect(GameObject goEffect, object effectParam)
	{
		Vector3[] array = (Vector3[])effectParam;
		if (array == null || array.Length != 3)
		{
			return;
		}
		Transform transform = goEffect.transform;
		transform.localPosition = array[0];
		transform.localEulerAngles = array[1];
		transform.localScale = array[2];
		TimerManager.SetTimeOut(0.08f, delegate
		{
			Animator component = goEffect.GetComponent<Animator>();
			if ((bool)component)
			{
				component.enabled = false;
			}
		});
	}

	/// <summary>
	/// Re-aims unfinished markers from the last attacker position once the hero has moved or turned
	/// since the last hit. lastBeHitPos is only set by HeroBeHit, so after any move this recomputes
	/// every frame.
	/// </summary>
	private void UpdateBeHitAngles()
	{
		if (HeroMain.singleton == null)
		{
			return;
		}
		for (int i = 0; i < beHitImgList.Count; i++)
		{
			BeHitInfo beHitInfo = beHitImgList[i];
			if (beHitInfo != null && !beHitInfo.IsComplete)
			{
				Transform transform = HeroMain.singleton.modelUnit.transform;
				if (!(lastBeHitPos != transform.position) && !(lastMainDir != transform.forward))
				{
					continue;
				}
				Vector3 forward = transform.forward;
				Vector3 normalized = (attackerPos - transform.position).normalized;
				float degree = Vector3.Angle(forward, normalized) - 180f;
				degree *= ((Vector3.Dot(Vector3.up, Vector3.Cross(forward, normalized)) < 0f) ? 1 : (-1));
				beHitInfo.RefreshAngles(degree);
			}
		}
	}

	/// <summary>
	/// Clones the body or head template under the same parent with its position, layer and scale,
	/// and adds the new marker to the shared list.
	/// </summary>
	private BeHitInfo CreateBeHitGO(bool isJuji)
	{
		GameObject original = isJuji ? behitJuJiGo : behitGo;
		GameObject gameObject = UnityEngine.Object.Instantiate(original);
		gameObject.transform.SetParent(original.transform.parent);
		gameObject.transform.localPosition = original.transform.localPosition;
		gameObject.layer = original.layer;
		gameObject.transform.localScale = original.transform.localScale;
		BeHitInfo beHitInfo = (!isJuji) ? new BeHitInfo(gameObject) : new BeHitJuJiInfo(gameObject);
		beHitInfo.beHitImgList = beHitImgList;
		beHitImgList.Add(beHitInfo);
		return beHitInfo;
	}

	/// <summary>
	/// Starts both hit markers invisible and reads the marker images. For each type the sight image
	/// ends as the second-to-last image of that type: type 1 images a, b, c give b, and a single
	/// image gives an empty name.
	/// </summary>
	private void InitHitInfo()
	{
		m_BodyHitTrans = m_tran.Find("hitInfo/body");
		m_BodyHitTrans.GetComponent<CanvasGroup>().alpha = 0f;
		m_HeadHitTrans = m_tran.Find("hitInfo/head");
		m_HeadHitTrans.GetComponent<CanvasGroup>().alpha = 0f;
		ConfigHitXSizeLine[] dataArr = ConfigManager.GetConfig<ConfigHitXSize>().m_dataArr;
		string sightSecondSrc_ = "";
		string sightSecondSrc_2 = "";
		for (int i = 0; i < dataArr.Length; i++)
		{
			if (dataArr[i].Type == 1)
			{
				m_sightSecondSrc_1 = sightSecondSrc_;
				sightSecondSrc_ = dataArr[i].imageSrc;
			}
			else
			{
				m_sightSecondSrc_2 = sightSecondSrc_2;
				sightSecondSrc_2 = dataArr[i].imageSrc;
			}
		}
		m_headSightPos.Clear();
		Image[] componentsInChildren = m_HeadHitTrans.GetComponentsInChildren<Image>();
		foreach (Image image in componentsInChildren)
		{
			// Child Image names key both dictionaries; UpdateHeadHitInfo looks up each head image
			// by name in both, so every image under hitInfo/head needs one of the names 1 to 4.
			m_headSightPos.Add(image.name, image.GetComponent<RectTransform>().anchoredPosition);
		}
		m_headOffsetSightPos.Add("1", new Vector2(-4f, 0f));
		m_headOffsetSightPos.Add("2", new Vector2(0f, 4f));
		m_headOffsetSightPos.Add("3", new Vector2(0f, -4f));
		m_headOffsetSightPos.Add("4", new Vector2(4f, 0f));
	}

	/// <summary>
	/// Zeroes both totals, stops both sequences and hides both markers.
	/// </summary>
	private void ResetHitInfo()
	{
		m_HitBodyDegree = 0f;
		m_HitHeadDegree = 0f;
		if (m_HitBodySequence != null)
		{
			m_HitBodySequence.Kill();
		}
		if (m_HitHeadSequence != null)
		{
			m_HitHeadSequence.Kill();
		}
		m_BodyHitTrans.GetComponent<CanvasGroup>().alpha = 0f;
		m_HeadHitTrans.GetComponent<CanvasGroup>().alpha = 0f;
	}

	private void UpdateHitInfoState(bool isHead, int bulletId, float dis, float chargeTime)
	{
		// Damage comes from GameUtil.CaculateDamage; zero or less shows nothing.
		int damage = GameUtil.CaculateDamage(isHead, bulletId, dis, chargeTime);
		if (damage > 0)
		{
			ShowHitInfoState(isHead, bulletId, damage);
		}
	}

	/// <summary>
	/// Head and body markers exclude each other: showing one stops and hides the other and clears a
	/// negative body total.
	/// </summary>
	private void ShowHitInfoState(bool isHead, int bulletId, int damage)
	{
		if (damage <= 0)
		{
			return;
		}
		if (isHead)
		{
			if (m_HitBodySequence != null)
			{
				m_HitBodySequence.Kill();
			}
			m_BodyHitTrans.GetComponent<CanvasGroup>().alpha = 0f;
			if (m_HitBodyDegree < 0f)
			{
				m_HitBodyDegree = 0f;
			}
			UpdateHeadHitInfo(bulletId, damage);
			return;
		}
		if (m_HitHeadSequence != null)
		{
			m_HitHeadSequence.Kill();
		}
		m_HeadHitTrans.GetComponent<CanvasGroup>().alpha = 0f;
		m_HitHeadDegree = 0f;
		if (m_HitBodyDegree < 0f)
		{
			m_HitBodyDegree = 0f;
		}
		UpdateBodyHitInfo(bulletId, damage);
	}

	/// <summary>
	/// Adds the hit to the 0.5 s total, picks the size image for it and shows the body marker. At
	/// top size the sight image shows first and the final image 0.083 s later, holding 0.04 s;
	/// otherwise it holds 0.12 s. The marker then fades out over 0.67 s.
	/// </summary>
	private void UpdateBodyHitInfo(int bulletId, int damage)
	{
		if (m_HitBodySequence != null)
		{
			m_HitBodySequence.Kill();
		}
		bullet = ConfigManager.GetConfig<ConfigBullet>().GetLine(bulletId);
		m_HitBodySequence = DOTween.Sequence();
		m_HitBodyDegree += damage;
		TimerManager.SetTimeOut(0.5f, delegate
		{
			m_HitBodyDegree -= damage;
			reduceTime++;
		});
		Image[] hitImage = m_BodyHitTrans.GetComponentsInChildren<Image>();
		m_BodyHitTrans.GetComponent<CanvasGroup>().alpha = 1f;
		// GetHitInfoImage reads reduceTime before it is reset to 0 on the next line.
		string imageSrc = GetHitInfoImage(m_HitBodyDegree, 1, out bool isMaxDamage, damage);
		reduceTime = 0;
		Image[] array = hitImage;
		foreach (Image item in array)
		{
			if (isMaxDamage)
			{
				ExtendFuncHelper.SetSprite(item, ResourceManager.LoadSprite("Battle2", m_sightSecondSrc_1));
				float size = 1f;
				// The tween on a local float only delays the final sprite by 0.083 s.
				DOTween.To(() => size, delegate(float x)
				{
					size = x;
				}, 0f, 0.083f).OnComplete(delegate
				{
					ExtendFuncHelper.SetSprite(item, ResourceManager.LoadSprite("Battle2", imageSrc));
				});
			}
			else
			{
				ExtendFuncHelper.SetSprite(item, ResourceManager.LoadSprite("Battle2", imageSrc));
			}
			item.SetNativeSize();
		}
		if (isMaxDamage)
		{
			float size = 1f;
			m_HitBodySequence.Append(DOTween.To(() => size, delegate(float x)
			{
				size = x;
			}, 0f, 0.083f).OnComplete(delegate
			{
				foreach (Image image in hitImage)
				{
					ExtendFuncHelper.SetSprite(image, ResourceManager.LoadSprite("Battle2", imageSrc));
					image.SetNativeSize();
				}
			}));
			m_HitBodySequence.AppendInterval(0.04f);
		}
		else
		{
			m_HitBodySequence.AppendInterval(0.12f);
		}
		float alpha = 1f;
		// The fade writes straight to the marker's CanvasGroup alpha.
		m_HitBodySequence.Append(DOTween.To(() => alpha, delegate(float x)
		{
			alpha = x;
			m_BodyHitTrans.GetComponent<CanvasGroup>().alpha = alpha;
		}, 0f, 0.67f));
	}

	/// <summary>
	/// Walks the config lines in order. The result starts as the first line's image and becomes the
	/// image of the last line of this type whose minDamage the total reaches. isMaxDamage stays
	/// true only when the total before this hit reaches every threshold of the type, or, when
	/// reduceTime is 1, the total itself does. Thresholds 0, 50, 100 with total 150 from a 30 hit:
	/// 120 reaches all, so it is true.
	/// </summary>
	private string GetHitInfoImage(float damage, int type, out bool isMaxDamage, int nowDamage)
	{
		ConfigHitXSizeLine[] dataArr = ConfigManager.GetConfig<ConfigHitXSize>().m_dataArr;
		string result = "";
		isMaxDamage = true;
		for (int i = 0; i < dataArr.Length; i++)
		{
			if (string.IsNullOrEmpty(result))
			{
				result = dataArr[i].imageSrc;
			}
			if (dataArr[i].Type == type)
			{
				if (damage >= (float)dataArr[i].minDamage)
				{
					result = dataArr[i].imageSrc;
				}
				if (reduceTime == 1)
				{
					if (damage < (float)dataArr[i].minDamage)
					{
						isMaxDamage = false;
					}
				}
				else if (damage - (float)nowDamage < (float)dataArr[i].minDamage)
				{
					isMaxDamage = false;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same flow as UpdateBodyHitInfo with type 2 lines and m_sightSecondSrc_2; each image also
	/// snaps to its rest position and slides 4 units outward over 0.12 s.
	/// </summary>
	private void UpdateHeadHitInfo(int bulletId, int damage)
	{
		if (m_HitHeadSequence != null)
		{
			m_HitHeadSequence.Kill();
		}
		bullet = ConfigManager.GetConfig<ConfigBullet>().GetLine(bulletId);
		m_HitHeadSequence = DOTween.Sequence();
		// Adds to m_HitBodyDegree like a body hit, and the 0.5 s timer removes it again.
		m_HitBodyDegree += damage;
		TimerManager.SetTimeOut(0.5f, delegate
		{
			m_HitBodyDegree -= damage;
			reduceTime++;
		});
		Image[] hitImage = m_HeadHitTrans.GetComponentsInChildren<Image>();
		m_HeadHitTrans.GetComponent<CanvasGroup>().alpha = 1f;
		string imageSrc = GetHitInfoImage(m_HitBodyDegree, 2, out bool isMaxDamage, damage);
		reduceTime = 0;
		Image[] array = hitImage;
		foreach (Image item in array)
		{
			if (isMaxDamage)
			{
				ExtendFuncHelper.SetSprite(item, ResourceManager.LoadSprite("Battle2", m_sightSecondSrc_2));
				float size = 1f;
				DOTween.To(() => size, delegate(float x)
				{
					size = x;
				}, 0f, 0.083f).OnComplete(delegate
				{
					ExtendFuncHelper.SetSprite(item, ResourceManager.LoadSprite("Battle2", imageSrc));
				});
			}
			else
			{
				ExtendFuncHelper.SetSprite(item, ResourceManager.LoadSprite("Battle2", imageSrc));
			}
			item.SetNativeSize();
			item.GetComponent<RectTransform>().anchoredPosition = m_headSightPos[item.name];
			item.GetComponent<RectTransform>().DOAnchorPos(m_headSightPos[item.name] + m_headOffsetSightPos[item.name], 0.12f);
		}
		if (isMaxDamage)
		{
			float size = 1f;
			m_HitHeadSequence.Append(DOTween.To(() => size, delegate(float x)
			{
				size = x;
			}, 0f, 0.083f).OnComplete(delegate
			{
				foreach (Image image in hitImage)
				{
					ExtendFuncHelper.SetSprite(image, ResourceManager.LoadSprite("Battle2", imageSrc));
					image.SetNativeSize();
				}
			}));
			m_HitHeadSequence.AppendInterval(0.04f);
		}
		else
		{
			m_HitHeadSequence.AppendInterval(0.12f);
		}
		float alpha = 1f;
		m_HitHeadSequence.Append(DOTween.To(() => alpha, delegate(float x)
		{
			alpha = x;
			m_HeadHitTrans.GetComponent<CanvasGroup>().alpha = alpha;
		}, 0f, 0.67f));
	}

	/// <summary>
	/// Hides the death summary and finds its five rows.
	/// </summary>
	private void InitHarmUI()
	{
		m_harmListTips = m_tran.Find("HarmInfoList").gameObject;
		m_harmListTips.TrySetActive(false);
		m_killerNameText = m_tran.Find("HarmInfoList/killerName_txt").GetComponent<Text>();
		m_harmTipGunNameText = m_tran.Find("HarmInfoList/GumName_txt").GetComponent<Text>();
		m_beKillGunImg = m_tran.Find("HarmInfoList/weaponImg").GetComponent<Image>();
		for (int i = 0; i <= 4; i++)
		{
			m_harmTextList[i] = m_tran.Find("HarmInfoList/KillItem" + i).gameObject;
			m_harmTextList[i].TrySetActive(false);
		}
	}

	/// <summary>
	/// Shows the killer's name with the weapon skin of the killer hero's default skin. After the
	/// rule's WatchTime it hides the summary and, when the death panel is open, enables its big
	/// view unless hero selection is open and switches to the next player.
	/// </summary>
	private void showHarmPanel(HeroBase killer, HeroBase dier)
	{
		m_killerNameText.text = killer.heroData.mRoleData.name;
		int defaultHeroSkin = killer.heroCfg.DefaultHeroSkin;
		ConfigItemHeroSkinLine line = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(defaultHeroSkin);
		ConfigItemWeaponSkinLine line2 = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(line.WeaponSkin);
		m_harmTipGunNameText.text = line2.DispName;
		ExtendFuncHelper.SetSprite(m_beKillGunImg, ResourceManager.LoadSprite("Icon", line2.BigIcon));
		ShowHarmInfoListTip(isShow: true);
		if (m_showTime != -1)
		{
			TimerManager.RemoveTimeOut(m_showTime);
		}
		m_showTime = TimerManager.SetTimeOut(global::졶.WorldManager.singleton.GetGameRuleLine().WatchTime, delegate
		{
			ShowHarmInfoListTip(isShow: false);
			if (UIManager.IsOpen<PanelDeath>())
			{
				if (!UIManager.IsOpen<PanelSelectHero>())
				{
					UIManager.GetPanel<PanelDeath>().SetBigGoActive(true);
				}
				GameDispatcher.Dispatch("player_switch_next_player");
			}
		});
		showHarmData();
	}

	/// <summary>
	/// Marks every harm entry for the dead actor as dead. When the local hero killed, part is set
	/// only while it is -2 and killByMyself becomes 1 only while it is -1; a kill between two other
	/// heroes sets killByMyself to 0.
	/// </summary>
	private void setBeAttckDieStatus(HeroBase killer, HeroBase dier, int part = 0)
	{
		List<HarmInfo> beAttckHarmList = HeroMain.singleton.heroData.m_BeAttckHarmList;
		if (beAttckHarmList == null)
		{
			return;
		}
		for (int i = 0; i < beAttckHarmList.Count; i++)
		{
			if (beAttckHarmList[i].beActorId != dier.heroData.mRoleData.id)
			{
				continue;
			}
			beAttckHarmList[i].die = true;
			if (killer is HeroMain)
			{
				if (beAttckHarmList[i].part == -2)
				{
					beAttckHarmList[i].part = part;
				}
				if (beAttckHarmList[i].killByMyself == -1)
				{
					beAttckHarmList[i].killByMyself = 1;
				}
			}
			if (killer is HeroOther && dier is HeroOther)
			{
				beAttckHarmList[i].killByMyself = 0;
			}
		}
	}

	/// <summary>
	/// Drops entries whose actor GetHero still returns, then fills rows from index 6 down to 0,
	/// skipping indices past the end; rows above 4 are ignored by SetHarmListInfo. Own kills show
	/// orange, the rest grey. The list read from the hero data is cleared at the end.
	/// </summary>
	private void showHarmData()
	{
		List<HarmInfo> list = new List<HarmInfo>();
		list = HeroMain.singleton.heroData.m_BeAttckHarmList;
		if (list == null)
		{
			return;
		}
		string nameText = "";
		string harmText = "";
		int count = list.Count;
		int row = 0;
		int killByMyself = -1;
		int harm = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (global::졶.WorldManager.singleton.GetHero(list[i].beActorId) != null)
			{
				list.RemoveAt(i);
				i--;
			}
		}
		count = list.Count;
		for (int j = 6; j >= 0; j--)
		{
			if (j >= count || list[j] == null)
			{
				continue;
			}
			killByMyself = list[j].killByMyself;
			// With pid above 0 harm is shown as is; otherwise values above 100 lose 100, so 130
			// shows 30.
			harm = ((list[j].pid > 0) ? list[j].harm : ((list[j].harm <= 100) ? list[j].harm : (list[j].harm - 100)));
			if (list[j].die && killByMyself == 1)
			{
				nameText = "<color=#f19900>" + list[j].beActorName + "</color>\n";
				harmText = "<color=#f19900>" + harm + "</color>\n";
			}
			else
			{
				nameText = "<color=#b1b1b1>" + list[j].beActorName + "</color>\n";
				harmText = "<color=#b1b1b1>" + harm + "</color>\n";
			}
			SetHarmListInfo(row, nameText, harmText, list[j].part, killByMyself);
			row++;
		}
		list.Clear();
	}

	/// <summary>
	/// Hiding also hides all rows and clears both names.
	/// </summary>
	public void ShowHarmInfoListTip(bool isShow)
	{
		if (!(m_harmListTips == null))
		{
			m_harmListTips.TrySetActive(isShow);
			if (!isShow)
			{
				for (int i = 0; i < m_harmTextList.Length; i++)
				{
					m_harmTextList[i].TrySetActive(false);
				}
				m_harmTipGunNameText.text = "";
				m_killerNameText.text = "";
			}
		}
	}

	/// <summary>
	/// Only five rows exist; a higher index is ignored. The part icon is hidden here.
	/// </summary>
	public void SetHarmListInfo(int index, string name, string harm, int part, int killByMyself)
	{
		if (index >= m_harmTextList.Length)
		{
			return;
		}
		m_harmTextList[index].TrySetActive(true);
		m_harmTextList[index].transform.Find("name_txt").GetComponent<Text>().text = name;
		m_harmTextList[index].transform.Find("harm_txt").GetComponent<Text>().text = harm;
		string text = "";
		if (!string.IsNullOrEmpty(text) && killByMyself == 1)
		{
			ExtendFuncHelper.SetSprite(m_harmTextList[index].transform.Find("partIcon").GetComponent<Image>(), ResourceManager.LoadSprite("Battle", text));
			m_harmTextList[index].transform.Find("partIcon").gameObject.TrySetActive(true);
		}
		else
		{
			ExtendFuncHelper.SetSprite(m_harmTextList[index].transform.Find("partIcon").GetComponent<Image>(), null);
			m_harmTextList[index].transform.Find("partIcon").GetComponent<Image>().gameObject
				.TrySetActive(false);
		}
	}

	/// <summary>
	/// Builds a pool of four entries: the template plus three clones at the same position and
	/// scale, all hidden.
	/// </summary>
	private void InitKillInfoUI()
	{
		m_killInfoGo = m_tran.Find("killInfo/killInfo").gameObject;
		m_killInfoList.Add(new KillInfo(m_killInfoGo));
		m_oriPos = m_killInfoGo.transform.position;
		for (int i = 1; i < 4; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(m_killInfoGo);
			gameObject.transform.SetParent(m_killInfoGo.transform.parent);
			gameObject.transform.position = m_oriPos;
			gameObject.transform.localScale = m_killInfoGo.transform.localScale;
			m_killInfoList.Add(new KillInfo(gameObject));
		}
		for (int j = 0; j < m_killInfoList.Count; j++)
		{
			m_killInfoList[j].gameObject.TrySetActive(false);
		}
		killEnemyGo = m_tran.Find("killIcon").gameObject;
		killEnemyCanvasGroup = killEnemyGo.GetComponent<CanvasGroup>();
		killEnemyGo.TrySetActive(false);
	}

	/// <summary>
	/// Callback from an entry: moves it from the shown list back into the free pool.
	/// </summary>
	private void RecoveryKillInfo(KillInfo info)
	{
		m_showKillInfoList.Remove(info);
		m_killInfoList.Add(info);
		if (bgTween != null)
		{
			bgTween.Kill();
		}
	}

	/// <summary>
	/// Adds at most one death every 0.2 s: shown entries move down, with three or more shown the
	/// oldest is told to finish, and the new entry joins the bottom. Finished entries then go back
	/// to the pool.
	/// </summary>
	private void UpdateKillInfo()
	{
		if (dieList.Count > 0)
		{
			if (Time.timeSinceLevelLoad - lastTime < 0.2f)
			{
				return;
			}
			toc_fight_actor_die toc_fight_actor_die = dieList[0];
			KillInfo killInfoGo = GetKillInfoGo();
			if (killInfoGo != null)
			{
				for (int i = 0; i < m_showKillInfoList.Count; i++)
				{
					m_showKillInfoList[i].MoveDown();
				}
				if (m_showKillInfoList.Count >= 3)
				{
					m_showKillInfoList[0].SetFinish();
				}
				killInfoGo.SetCallBack(RecoveryKillInfo);
				m_showKillInfoList.Add(killInfoGo);
				dieList.Remove(toc_fight_actor_die);
				killInfoGo.ResetData(toc_fight_actor_die.killer, toc_fight_actor_die.actor_id, toc_fight_actor_die.atk_type, toc_fight_actor_die.part == 1);
				if (bgTween != null)
				{
					bgTween.Kill();
				}
				lastTime = Time.timeSinceLevelLoad;
			}
		}
		for (int i = m_showKillInfoList.Count - 1; i > 0; i--)
		{
			if (m_showKillInfoList[i].IsComplete)
			{
				KillInfo item = m_showKillInfoList[i];
				m_showKillInfoList.RemoveAt(i);
				m_killInfoList.Add(item);
			}
		}
	}

	/// <summary>
	/// Takes the first finished entry from the pool, or clones a new one when none is finished, so
	/// it never returns null and the pool can grow.
	/// </summary>
	private KillInfo GetKillInfoGo()
	{
		for (int i = 0; i < m_killInfoList.Count; i++)
		{
			if (m_killInfoList[i].IsComplete)
			{
				KillInfo killInfo = m_killInfoList[i];
				m_killInfoList.RemoveAt(i);
				return killInfo;
			}
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(m_killInfoGo);
		gameObject.transform.SetParent(m_killInfoGo.transform.parent);
		gameObject.transform.position = m_oriPos;
		gameObject.transform.localScale = m_killInfoGo.transform.localScale;
		return new KillInfo(gameObject);
	}

	/// <summary>
	/// Only when the local hero killed someone else. Stops any running pop, then scales to 1.7 in
	/// 0.067 s and back to 1 in 0.1 s while fading to 0.9 in 0.267 s, holds 0.167 s and fades out
	/// in 0.167 s before hiding.
	/// </summary>
	private void ShowKillEnemyInfo(toc_fight_actor_die toc)
	{
		if (BattleDataCenter.singleton != null && toc.killer == BattleDataCenter.singleton.heroMainID && toc.actor_id != toc.killer)
		{
			if (killEnemyTween != null)
			{
				killEnemyTween.Kill();
				killEnemyTween = null;
			}
			if (killEnemyTweenScale != null)
			{
				killEnemyTweenScale.Kill();
				killEnemyTweenScale = null;
			}
			if (killEnemyTimeId != 0)
			{
				TimerManager.RemoveTimeOut(killEnemyTimeId);
				killEnemyTimeId = 0;
			}
			killEnemyCanvasGroup.alpha = 0f;
			killEnemyGo.TrySetActive(true);
			killEnemyGo.transform.localScale = Vector3.one;
			killEnemyTweenScale = killEnemyGo.transform.DOScale(1.7f, 0.067f).OnComplete(delegate
			{
				killEnemyTweenScale = killEnemyGo.transform.DOScale(1f, 0.1f);
			});
			killEnemyTween = killEnemyCanvasGroup.DOFade(0.9f, 0.267f).OnComplete(delegate
			{
				killEnemyCanvasGroup.alpha = 0.9f;
				killEnemyTimeId = TimerManager.SetTimeOut(0.167f, delegate
				{
					killEnemyTimeId = 0;
					killEnemyTween = killEnemyCanvasGroup.DOFade(0f, 0.167f).OnComplete(delegate
					{
						killEnemyGo.TrySetActive(false);
						killEnemyTween = null;
					});
				});
			});
		}
	}

	/// <summary>
	/// Skips one server line per name already shown as a local kill, queues the rest for display
	/// and keeps their names. The kill sound plays at most once per second.
	/// </summary>
	private void Toc_fight_contribute(toc_fight_contribute proto)
	{
		for (int i = 0; i < proto.list.Length; i++)
		{
			if (m_selfKillName.Contains(proto.list[i].msg))
			{
				m_selfKillName.Remove(proto.list[i].msg);
				continue;
			}
			if (!string.IsNullOrEmpty(proto.list[i].msg))
			{
				m_ContributeName.Add(proto.list[i].msg);
			}
			contributeDataList.Add(proto.list[i]);
			if (Time.timeSinceLevelLoad - lastUpdateContributeInfoTime >= 1f)
			{
				SoundManager.Instance.PlayUISound("background/system/killword");
				lastUpdateContributeInfoTime = Time.timeSinceLevelLoad;
			}
		}
	}

	/// <summary>
	/// Ignored unless both killer and victim are known heroes. Every such death goes to the kill
	/// feed. The local role's death adds a death line; a kill by the local role adds a line with
	/// the share of damage, unless a server contribution for that name already came in.
	/// </summary>
	private void Toc_fight_actor_die(toc_fight_actor_die proto)
	{
		if (!global::졶.WorldManager.singleton.GetHeroDict().ContainsKey(proto.killer) || !global::졶.WorldManager.singleton.GetHeroDict().ContainsKey(proto.actor_id))
		{
			return;
		}
		dieList.Add(proto);
		ShowKillEnemyInfo(proto);
		if (proto.actor_id == BattleDataCenter.singleton.mainRoleID)
		{
			string message;
			if (proto.killer == proto.actor_id)
			{
				message = "You are dead";
			}
			else
			{
				string name = global::졶.WorldManager.singleton.GetHeroDict()[proto.killer].heroData.mRoleData.name;
				message = $"You have been killed by <color=#f64440>{name}</color>";
			}
			contributeStringList.Add(message);
		}
		else
		{
			if (proto.killer != BattleDataCenter.singleton.mainRoleID)
			{
				return;
			}
			ConfigManager.GetConfig<ConfigContribute>().GetLine(1);
			HeroBase heroBase = global::졶.WorldManager.singleton.GetHeroDict()[proto.actor_id];
			List<HarmInfo> beAttckHarmList = HeroMain.singleton.heroData.m_BeAttckHarmList;
			if (beAttckHarmList == null)
			{
				return;
			}
			for (int i = 0; i < beAttckHarmList.Count; i++)
			{
				if (beAttckHarmList[i].beActorId == heroBase.heroData.mRoleData.id)
				{
					if (m_ContributeName.Contains(heroBase.heroData.mRoleData.name))
					{
						m_ContributeName.Remove(heroBase.heroData.mRoleData.name);
						break;
					}
					int nearestHarm = beAttckHarmList[i].nearestHarm;
					// Integer share of maximum life, capped at 100: nearestHarm 150 on a 200 life
					// hero gives 75.
					int harmPercent = 100 * nearestHarm / heroBase.heroData.MaxLife;
					if (harmPercent > 100)
					{
						harmPercent = 100;
					}
					string item = $"Killed <color=#f64440>{heroBase.heroData.mRoleData.name}</color> {harmPercent}";
					contributeStringList.Add(item);
					m_selfKillName.Add(heroBase.heroData.mRoleData.name);
					if (Time.timeSinceLevelLoad - lastUpdateContributeInfoTime >= 1f)
					{
						SoundManager.Instance.PlayUISound("background/system/killword");
						lastUpdateContributeInfoTime = Time.timeSinceLevelLoad;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Static handler that reaches the current battle panel. Negative counts become 0, and a count
	/// of 0 hides the badge.
	/// </summary>
	private static void Toc_fight_misc_data(toc_fight_misc_data proto)
	{
		if (UIManager.GetBattlePanel() is PanelSBattle panelSBattle)
		{
			panelSBattle.buffnumber = proto.misc;
			if (panelSBattle.buffnumber <= 0)
			{
				panelSBattle.buffnumber = 0;
			}
			if (panelSBattle.txt_buffnumber != null)
			{
				panelSBattle.txt_buffnumber.text = panelSBattle.buffnumber.ToString();
			}
			if (panelSBattle.m_buffnumber != null)
			{
				if (panelSBattle.buffnumber == 0)
				{
					panelSBattle.m_buffnumber.gameObject.TrySetActive(false);
				}
				else
				{
					panelSBattle.m_buffnumber.gameObject.TrySetActive(true);
				}
			}
			panelSBattle.CheckJiantou();
		}
	}

	/// <summary>
	/// Queues a tip to show as a contribution line.
	/// </summary>
	private void showTip(string tips)
	{
		contributeStringList.Add(tips);
	}

	/// <summary>
	/// Builds four slots: the template plus three clones at its position and scale.
	/// </summary>
	private void InitContributeInfoUI()
	{
		m_contributeGo = m_tran.Find("ContributeInfo/go").gameObject;
		m_contributeInfoInfoList.Add(new ContributeInfo(m_contributeGo));
		for (int i = 1; i < 4; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(m_contributeGo);
			gameObject.transform.SetParent(m_contributeGo.transform.parent);
			gameObject.transform.position = m_contributeGo.transform.position;
			gameObject.transform.localScale = m_contributeGo.transform.localScale;
			m_contributeInfoInfoList.Add(new ContributeInfo(gameObject));
		}
	}

	/// <summary>
	/// Recovers every slot still showing, then advances the index modulo 4 and returns that slot.
	/// The index starts at 0, so the first line uses slot 1.
	/// </summary>
	private ContributeInfo GetContrbuteInfoThenMove()
	{
		for (int i = 0; i < m_contributeInfoInfoList.Count; i++)
		{
			if (!m_contributeInfoInfoList[i].IsComplete)
			{
				m_contributeInfoInfoList[i].Recovery();
			}
		}
		m_contributeInfoCurrentIndex++;
		if (m_contributeInfoCurrentIndex >= 4)
		{
			m_contributeInfoCurrentIndex = 0;
		}
		return m_contributeInfoInfoList[m_contributeInfoCurrentIndex];
	}

	/// <summary>
	/// Refreshes the fire power bar from the hero's contribution out of 350, then shows at most one
	/// server record and one text line from the queues.
	/// </summary>
	private void UpdateContributeInfo()
	{
		if (HeroMain.singleton != null && HeroMain.singleton.heroData != null)
		{
			SetFirePower((int)HeroMain.singleton.heroData.fightContribute, 350);
		}
		if (contributeDataList.Count > 0)
		{
			p_data_contribute item = contributeDataList[0];
			ContributeInfo contrbuteInfoThenMove = GetContrbuteInfoThenMove();
			if (contrbuteInfoThenMove != null)
			{
				contrbuteInfoThenMove.SetInfo(item);
				contributeDataList.Remove(item);
			}
		}
		if (contributeStringList.Count > 0)
		{
			string item2 = contributeStringList[0];
			ContributeInfo contrbuteInfoThenMove2 = GetContrbuteInfoThenMove();
			if (contrbuteInfoThenMove2 != null)
			{
				contrbuteInfoThenMove2.SetInfo(item2, false);
				contributeStringList.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Fills the slider with power over maxPower, capped at 1, so 175 of 350 gives 0.5. The handle
	/// hides at 0, and both head effects run from 250 up.
	/// </summary>
	private void SetFirePower(int power, int maxPower)
	{
		float num = (float)power / (float)maxPower;
		m_powerSlider.value = Mathf.Min(num, 1f);
		if (power == 0)
		{
			m_sliderHandle.gameObject.TrySetActive(false);
		}
		else
		{
			m_sliderHandle.gameObject.TrySetActive(true);
		}
		if ((double)power >= 250.0)
		{
			if (contributeEffect == null)
			{
				contributeEffect = UIEffect.ShowEffectAfter(m_headEffectTran, "UI_huoliquankai_touxiang02", new Vector3(38f, 35f, 0f));
			}
			else if (contributeEffect.m_goEffect != null && !contributeEffect.m_goEffect.activeSelf)
			{
				contributeEffect.Play();
			}
			if (contributeEffect2 == null)
			{
				contributeEffect2 = UIEffect.ShowEffectBefore(m_headEffectTran, "UI_huoliquankai_touxiang01", new Vector3(38f, 35f, 0f));
			}
			else if (contributeEffect2.m_goEffect != null && contributeEffect2.m_goEffect != null && !contributeEffect2.m_goEffect.activeSelf)
			{
				contributeEffect2.Play();
			}
		}
		else
		{
			if (contributeEffect != null)
			{
				contributeEffect.Hide();
			}
			if (contributeEffect2 != null)
			{
				contributeEffect2.Hide();
			}
		}
	}

	private void InitGodTimeUI()
	{
		GodTimeObj = m_tran.Find("GodTime").gameObject;
		godTimeBar = m_tran.Find("GodTime/godTimeBar").GetComponent<Image>();
	}

	/// <summary>
	/// Hides the bar without a living hero. Otherwise shows it while time remains and runs it down.
	/// </summary>
	private void UpdateGodTime()
	{
		if (HeroMain.singleton == null)
		{
			if (GodTimeObj != null)
			{
				GodTimeObj.TrySetActive(false);
			}
			return;
		}
		if (HeroMain.singleton.heroData == null || !HeroMain.singleton.heroData.alive)
		{
			if (GodTimeObj != null)
			{
				GodTimeObj.TrySetActive(false);
			}
			return;
		}
		if (godTime > 0f)
		{
			if (GodTimeObj != null)
			{
				GodTimeObj.TrySetActive(true);
			}
			// Fill is remaining over the rule's GodTime: 1500 left of 3000 fills half.
			godTimeBar.fillAmount = godTime / global::졶.WorldManager.singleton.GetGameRuleLine().GodTime;
			godTime -= Time.smoothDeltaTime * 1000f;
		}
		else if (GodTimeObj != null)
		{
			GodTimeObj.TrySetActive(false);
		}
	}

	/// <summary>
	/// Finds the weapon widgets and hides the skill template before building the buttons from it.
	/// </summary>
	private void InitWeaponInfoUI()
	{
		m_WeaponItem = m_tran.Find("ReloadBullet/WeaponIconIem");
		m_WeaponImg = m_tran.Find("ReloadBullet/WeaponIconIem/WeaponIcon").GetComponent<Image>();
		m_BulletInfo = m_tran.Find("ReloadBullet/WeaponIconIem/WeaponIcon/BulletNum").GetComponent<Text>();
		m_ReloadAmmoInfo = m_tran.Find("ReloadBullet/WeaponIconIem/WeaponIcon/AmmoCD").GetComponent<Text>();
		m_SkillItemTrans = m_tran.Find("WeaponSkillPart/SkillIconItem");
		m_SkillItemTrans.gameObject.TrySetActive(false);
		InitHeroSkillInfo();
	}

	/// <summary>
	/// Destroys the old skill buttons and builds new ones from the hero config: Skill2 as E in slot
	/// 1; Skill5 as RMB in slot 2, or else a bullet button; Skill1 as Shift in slot 3. Each button
	/// takes its saved layout line, or the default line when none is saved.
	/// </summary>
	private void InitHeroSkillInfo()
	{
		m_LingYinSkillUIItem = null;
		ConfigHeroLine line = ConfigManager.GetConfig<ConfigHero>().GetLine(BattleDataCenter.singleton.heroMainCfgID);
		ConfigBattleUIControlPos configBattleUIControlPos = ReadControlPosFromPlayerPrefs();
		ConfigBattleUIControlPosLine line2 = configBattleUIControlPos.GetLine("SkillIconItem1");
		ConfigBattleUIControlPosLine line3 = configBattleUIControlPos.GetLine("SkillIconItem2");
		ConfigBattleUIControlPosLine line4 = configBattleUIControlPos.GetLine("SkillIconItem3");
		foreach (SkillUIItem m_SkillItem in m_SkillItemList)
		{
			UnityEngine.Object.Destroy(m_SkillItem.skillItemGo);
		}
		m_SkillItemList.Clear();
		if (line != null)
		{
			if (line.Skill2 > 0)
			{
				SkillUIItem skillUIItem = new SkillUIItem(m_SkillItemTrans, ConfigManager.GetConfig<ConfigSSkill>().GetLine(line.Skill2), "E", new Vector3(-328f, 61f, 0f), "skillitem1");
				if (line2 == null)
				{
					ConfigBattleUIControlPosLine line5 = m_defaultControlPosInfo.GetLine("SkillIconItem1");
					SetUIControlPos(skillUIItem.skillItemGo, line5);
				}
				else
				{
					SetUIControlPos(skillUIItem.skillItemGo, line2);
				}
				m_SkillItemList.Add(skillUIItem);
			}
			if (line.Skill5 > 0)
			{
				SkillUIItem skillUIItem2 = new SkillUIItem(m_SkillItemTrans, ConfigManager.GetConfig<ConfigSSkill>().GetLine(line.Skill5), "RMB", new Vector3(-44f, 358f, 0f), "skillitem2");
				if (line3 == null)
				{
					ConfigBattleUIControlPosLine line6 = m_defaultControlPosInfo.GetLine("SkillIconItem2");
					SetUIControlPos(skillUIItem2.skillItemGo, line6);
				}
				else
				{
					SetUIControlPos(skillUIItem2.skillItemGo, line3);
				}
				m_SkillItemList.Add(skillUIItem2);
			}
			else
			{
				ConfigWeapon config = ConfigManager.GetConfig<ConfigWeapon>();
				List<ConfigBulletLine> list = new List<ConfigBulletLine>(3);
				ConfigWeaponLine[] dataArr = config.m_dataArr;
				foreach (ConfigWeaponLine configWeaponLine in dataArr)
				{
					// Only the current weapon of the hero, and not hero id 1010; its Bullet2
					// becomes a button when ClipType is above 0.
					if (configWeaponLine.HeroID == BattleDataCenter.singleton.heroMainCfgID && configWeaponLine.HeroID != 1010 && configWeaponLine.ID == BattleDataCenter.singleton.heroMainCurWeapon)
					{
						ConfigBulletLine line7 = ConfigManager.GetConfig<ConfigBullet>().GetLine(configWeaponLine.Bullet2);
						if (line7 == null || line7.ClipType <= 0)
						{
							break;
						}
						list.Add(line7);
						break;
					}
				}
				foreach (ConfigBulletLine config2 in list)
				{
					SkillUIItem skillUIItem3 = new SkillUIItem(m_SkillItemTrans, config2, new Vector3(-44f, 358f, 0f), "skillitem2");
					if (line3 == null)
					{
						ConfigBattleUIControlPosLine line8 = m_defaultControlPosInfo.GetLine("SkillIconItem2");
						SetUIControlPos(skillUIItem3.skillItemGo, line8);
					}
					else
					{
						SetUIControlPos(skillUIItem3.skillItemGo, line3);
					}
					m_SkillItemList.Add(skillUIItem3);
				}
			}
			if (line.Skill3 > 0)
			{
				m_PowerSkillIcon = ConfigManager.GetConfig<ConfigSSkill>().GetLine(line.Skill3).SkillIcon;
				if (m_ChargingDoneIcon != null)
				{
					ExtendFuncHelper.SetSprite(m_ChargingDoneIcon, null);
					ExtendFuncHelper.SetSprite(m_ChargingDoneIcon, ResourceManager.LoadSprite("SkillIcon", m_PowerSkillIcon));
				}
			}
			if (line.Skill1 > 0)
			{
				SkillUIItem skillUIItem4 = new SkillUIItem(m_SkillItemTrans, ConfigManager.GetConfig<ConfigSSkill>().GetLine(line.Skill1), "Shift", new Vector3(-195f, 340f, 0f), "skillitem3");
				if (line4 == null)
				{
					ConfigBattleUIControlPosLine line9 = m_defaultControlPosInfo.GetLine("SkillIconItem3");
					SetUIControlPos(skillUIItem4.skillItemGo, line9);
				}
				else
				{
					SetUIControlPos(skillUIItem4.skillItemGo, line4);
				}
				m_SkillItemList.Add(skillUIItem4);
			}
			ConfigWeapon config3 = ConfigManager.GetConfig<ConfigWeapon>();
			ConfigWeaponLine[] dataArr2 = config3.m_dataArr;
			// Every weapon line of the hero sets the icon, so the last matching line wins.
			foreach (ConfigWeaponLine configWeaponLine2 in dataArr2)
			{
				if (configWeaponLine2.HeroID == BattleDataCenter.singleton.heroMainCfgID)
				{
					ExtendFuncHelper.SetSprite(m_WeaponImg, ResourceManager.LoadSprite("Battle2", configWeaponLine2.WeaponIcon));
					m_WeaponImg.SetNativeSize();
				}
			}
			// Draws the weapon item above the skill buttons.
			m_WeaponItem.SetAsLastSibling();
		}
	}

	private void SetSkillCD(int skillID, int cd)
	{
		SkillUIItem skillItem = GetSkillItem(skillID);
		if (skillItem != null)
		{
			skillItem.SetCD(cd);
		}
	}

	private void SetSkillIcon(int skillID, string icon)
	{
		SkillUIItem skillItem = GetSkillItem(skillID);
		if (skillItem != null)
		{
			skillItem.SetSprite(icon);
		}
	}

	private void SkillEnergyChange(int skillID, int energy)
	{
		SkillUIItem skillItem = GetSkillItem(skillID);
		if (skillItem != null)
		{
			skillItem.SetEnergy(energy);
		}
	}

	private void SetBulletCD(int bulletID)
	{
		SkillUIItem skillItem = GetSkillItem(bulletID);
		if (skillItem != null)
		{
			skillItem.SetCD();
		}
	}

	private void ShowSkillCD(int skillID, bool isShow)
	{
		SkillUIItem skillItem = GetSkillItem(skillID);
		if (skillItem != null)
		{
			skillItem.ShowCD(isShow);
		}
	}

	private void ShowSkillIcon(int skillID, bool isShow)
	{
		SkillUIItem skillItem = GetSkillItem(skillID);
		if (skillItem != null)
		{
			skillItem.skillItemGo.TrySetActive(isShow);
		}
	}

	/// <summary>
	/// Returns the first button with the id, or null; the handlers above ignore unknown ids.
	/// </summary>
	private SkillUIItem GetSkillItem(int id)
	{
		for (int i = 0; i < m_SkillItemList.Count; i++)
		{
			if (m_SkillItemList[i].skillID == id)
			{
				return m_SkillItemList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Rebuilds the weapon and skill widgets for the current hero on show and on revive, and
	/// restarts god time.
	/// </summary>
	private void OnShowWeaponInfoUI()
	{
		InitHeroSkillInfo();
		SetBulletFull();
		UpdateSongSign(value: false);
		ShowHarmInfoListTip(isShow: false);
		InitJumpsp();
		godTime = global::졶.WorldManager.singleton.GetGameRuleLine().GodTime;
	}

	/// <summary>
	/// Hero 1002 gets the fly sprite and every other hero the jump sprite; both clear the fly
	/// state.
	/// </summary>
	private void InitJumpsp()
	{
		if (HeroMain.singleton != null && HeroMain.singleton.heroCfg.ID == 1002)
		{
			ExtendFuncHelper.SetSprite(m_goJumpImage, flybtn);
			ExtendFuncHelper.SetSprite(m_goJumpLeftImage, flybtn);
			SuspensionSkill.skillusing = false;
			m_goJumpImage.SetNativeSize();
			m_goJumpLeftImage.SetNativeSize();
		}
		else
		{
			ExtendFuncHelper.SetSprite(m_goJumpImage, jumpSp);
			ExtendFuncHelper.SetSprite(m_goJumpLeftImage, jumpSp);
			SuspensionSkill.skillusing = false;
			m_goJumpImage.SetNativeSize();
			m_goJumpLeftImage.SetNativeSize();
		}
	}

	/// <summary>
	/// Reloading hides the ammo count, shows the reload text and tints the weapon red.
	/// </summary>
	private void SetReloadWeaponInfo()
	{
		m_BulletInfo.gameObject.TrySetActive(false);
		m_ReloadAmmoInfo.gameObject.TrySetActive(true);
		m_WeaponImg.color = new Color(0.63f, 0.29f, 0.29f, 1f);
	}

	/// <summary>
	/// Shows a full clip of the current weapon.
	/// </summary>
	private void SetBulletFull()
	{
		if (BattleDataCenter.singleton != null && BattleDataCenter.singleton.heroMainCurWeaponCfg != null)
		{
			SetWeaponBulletInfo(BattleDataCenter.singleton.heroMainCurWeaponCfg.ClipSize);
		}
	}

	/// <summary>
	/// Spectators keep the old display. A negative ClipSize is shown as infinite and hidden;
	/// otherwise 12 of 30 shows "12 / 30".
	/// </summary>
	private void SetWeaponBulletInfo(int bulletNum)
	{
		if (!global::졶.WorldManager.singleton.IsWatch())
		{
			m_BulletInfo.gameObject.TrySetActive(true);
			m_ReloadAmmoInfo.gameObject.TrySetActive(false);
			m_WeaponImg.color = Color.white;
			if (BattleDataCenter.singleton.heroMainCurWeaponCfg.ClipSize < 0)
			{
				m_BulletInfo.text = $"<size=20><color=#00ff00>∞</color></size>";
				m_BulletInfo.gameObject.TrySetActive(false);
			}
			else
			{
				m_BulletInfo.text = $"{bulletNum} <size=20><color=#00ff00>/</color> {BattleDataCenter.singleton.heroMainCurWeaponCfg.ClipSize}</size>";
				m_BulletInfo.gameObject.TrySetActive(true);
			}
		}
	}

	/// <summary>
	/// Finds the charge widgets and hooks the change hero button to OnShowSelectHeroPanel.
	/// </summary>
	private void InitChargeInfoUI()
	{
		m_biggo = m_tran.Find("ChargePower").gameObject;
		m_ChargingBar = m_tran.Find("ChargePower/ChargingPower/ChargingPowerFg").GetComponent<Image>();
		m_ChargingPercent = m_tran.Find("ChargePower/ChargingPower/ChargingPowerFg/ChargingPercent").GetComponent<Text>();
		m_btnChangeHero = m_tran.FindChild("ChangeBtn").gameObject;
		m_ChagringDoneGo = m_tran.Find("ChargePower/ChargeDonePower").gameObject;
		UGUIClickHandler.Get(m_btnChangeHero).AddClickListener(delegate
		{
			OnShowSelectHeroPanel();
		});
		m_ChargingDoneIcon = m_tran.Find("ChargePower/ChargeDonePower/ChargeDonePowerFg").GetComponent<Image>();
		m_StartEffectSlot = m_tran.Find("ChargePower/effectslot");
		m_EffectSlot = m_tran.Find("ChargePower");
		if (!string.IsNullOrEmpty(m_PowerSkillIcon))
		{
			ExtendFuncHelper.SetSprite(m_ChargingDoneIcon, ResourceManager.LoadSprite("SkillIcon", m_PowerSkillIcon));
		}
		m_chargeGo = m_tran.Find("ChargePower/ChargingPower").gameObject;
		m_powerGo = m_tran.Find("ChargePower/ChargeDonePower").gameObject;
		m_powerbar = m_tran.Find("ChargePower/ChargingPower/ChargingPowerFg/powerbar").GetComponent<Image>();
		m_ChargingBar.fillAmount = 0f;
	}

	private void OnShowChargeInfoUI()
	{
		// The change hero button shows in the born area, if the rule allows a change.
		SetChangeHeroBtnVisible(HeroMain.singleton != null && HeroMain.singleton.InBornArea);
	}

	/// <summary>
	/// Visible only when asked and the rule allows a hero change.
	/// </summary>
	public void SetChangeHeroBtnVisible(bool isVisible)
	{
		m_btnChangeHero.TrySetActive(isVisible && global::졶.WorldManager.singleton.CanChangeHero());
	}

	public void OnShowJoyback(bool isShow)
	{
		if (!(m_goJoyback == null))
		{
			m_goJoyback.TrySetActive(isShow);
		}
	}

	/// <summary>
	/// Entering or leaving the born area shows the tab tips, never in team pvp, and the change hero
	/// button.
	/// </summary>
	private void TriggerEnterBornArea(bool isEnter)
	{
		if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP)
		{
			m_tabtips.TrySetActive(false);
		}
		else
		{
			m_tabtips.TrySetActive(isEnter);
		}
		SetChangeHeroBtnVisible(isEnter);
	}

	/// <summary>
	/// Percent is power over the Skill3 UsePower: 600 of 1200 gives 50. The bar and percent text
	/// follow it; the text is larger below 10, and at 100 or more the done view and power effect
	/// show.
	/// </summary>
	private void SetChargePowerInfo(float power)
	{
		m_power.text = "power:" + power.ToString();
		float a = 0f;
		TDSSKillInfo line = ConfigManager.GetConfig<ConfigSSkill>().GetLine(HeroMain.singleton.heroCfg.Skill3);
		if (line != null && line.UsePower != 0)
		{
			a = power / (float)line.UsePower * 100f;
		}
		// About 100 percent, within float tolerance, swaps the charging view for the done view.
		m_ChargingBar.transform.parent.gameObject.TrySetActive(!Mathf.Approximately(a, 100f));
		m_ChagringDoneGo.gameObject.TrySetActive(Mathf.Approximately(a, 100f));
		// A drop from the last percent returns to the charging view and lets the full effect play
		// again.
		if (a < m_LastPercent)
		{
			m_StartEffectSlot.gameObject.TrySetActive(false);
			m_powerGo.TrySetActive(false);
			m_chargeGo.TrySetActive(true);
			hasEffectPlay = false;
		}
		m_ChargingBar.fillAmount = Mathf.Clamp01(a / 100f);
		m_powerbar.fillAmount = Mathf.Clamp01(a / 100f);
		if (a < 10f)
		{
			string format = "{0}<color=#ffff00><size=12>%</size></color>";
			m_ChargingPercent.fontSize = 34;
			m_ChargingPercent.text = string.Format(format, Mathf.FloorToInt(a));
			hasEffectPlay = false;
		}
		else if (a < 100f)
		{
			string format2 = "<size=24>{0}<color=#ecd04c><size=12>%</size></color></size>";
			m_ChargingPercent.fontSize = 24;
			m_ChargingPercent.text = string.Format(format2, Mathf.FloorToInt(a));
			hasEffectPlay = false;
		}
		else if (a >= 100f)
		{
			string format3 = "<size=24>{0}<color=#ecd04c><size=12>%</size></color></size>";
			m_ChargingPercent.fontSize = 24;
			m_ChargingPercent.text = string.Format(format3, 100);
			ShowPowerEffect();
			hasEffectPlay = true;
			m_powerGo.TrySetActive(true);
			m_chargeGo.TrySetActive(false);
		}
		// The start effect shows for 0.5 s only on the first reach of 100.
		if (Mathf.Approximately(a, 100f) && !Mathf.Approximately(m_LastPercent, 100f))
		{
			m_StartEffectSlot.gameObject.TrySetActive(true);
			TimerManager.SetTimeOut(0.5f, delegate
			{
				m_StartEffectSlot.gameObject.TrySetActive(false);
			});
		}
		m_LastPercent = a;
	}

	/// <summary>
	/// Plays the start effect once per full charge; it is made on first use and replayed after.
	/// </summary>
	private void ShowPowerEffect()
	{
		if (!hasEffectPlay)
		{
			m_StartEffectSlot.gameObject.TrySetActive(true);
			if (m_PowerStartEffect == null)
			{
				m_PowerStartEffect = UIEffect.ShowEffect(m_StartEffectSlot, "UI4_anniu_zhongjijineng", Vector3.zero);
			}
			else
			{
				m_PowerStartEffect.Play();
			}
		}
	}

	private void SetAutoAimTime(float percent)
	{
		if (m_cir_3 != null)
		{
			m_cir_3.fillAmount = percent;
		}
	}

	/// <summary>
	/// Finds the song widgets and hides all of them until OnShowWSongSign.
	/// </summary>
	private void InitSongUI()
	{
		m_songsign = m_tran.Find("songsign");
		m_hpbuff = m_tran.Find("songsign/hpbuff");
		m_hpJiantou = m_tran.Find("songsign/hpbuff/hpbuff/shizijia01");
		m_speedbuff = m_tran.Find("songsign/speedbuff");
		m_speedJiantou = m_tran.Find("songsign/speedbuff/speedbuff/jiantou01");
		m_buffnumber = m_tran.Find("songsign/BuffNumber");
		m_hpVol = m_tran.Find("songsign/hpbuff/HpVol");
		m_speedVol = m_tran.Find("songsign/speedbuff/SpeedVol/");
		m_hpVolImg = m_tran.Find("songsign/hpbuff/HpVol/HpVol").gameObject.GetComponent<Image>();
		m_speedVolImg = m_tran.Find("songsign/speedbuff/SpeedVol/SpeedVol").gameObject.GetComponent<Image>();
		txt_buffnumber = m_buffnumber.Find("Text").GetComponent<Text>();
		tran_QiangYinEffect = m_tran.Find("songsign/QiangYinEffect");
		m_hpVol.gameObject.TrySetActive(false);
		m_speedVol.gameObject.TrySetActive(false);
		m_buffnumber.gameObject.TrySetActive(false);
		m_hpJiantou.gameObject.TrySetActive(false);
		m_speedJiantou.gameObject.TrySetActive(false);
		m_songsign.gameObject.TrySetActive(false);
	}

	/// <summary>
	/// Shows the song sign only for heroes with SpecialUI songsign, choosing the hp or speed buff
	/// from the current song.
	/// </summary>
	private void OnShowWSongSign()
	{
		ConfigHeroLine line = SGlobalConfig.hero.GetLine(BattleDataCenter.singleton.heroMainCfgID);
		if (line != null)
		{
			if (line.SpecialUI == "songsign")
			{
				if (m_songsign != null)
				{
					m_songsign.gameObject.TrySetActive(true);
				}
				if (HeroMain.singleton.skillMgr.IsHpSong())
				{
					if (m_hpbuff != null)
					{
						m_hpbuff.gameObject.TrySetActive(true);
					}
					if (m_speedbuff != null)
					{
						m_speedbuff.gameObject.TrySetActive(false);
					}
				}
				else
				{
					if (m_hpbuff != null)
					{
						m_hpbuff.gameObject.TrySetActive(false);
					}
					if (m_speedbuff != null)
					{
						m_speedbuff.gameObject.TrySetActive(true);
					}
				}
				// These listeners are removed before being added again, so they are held once.
				GameDispatcher.RemoveEventListener<bool>("ui_show_hpsign", UpdateSongSign);
				GameDispatcher.RemoveEventListener<bool>("ui_show_songvol", ShowSongVal);
				GameDispatcher.RemoveEventListener<float>("ui_set_songvol", SetSongVal);
				GameDispatcher.AddEventListener<bool>("ui_show_hpsign", UpdateSongSign);
				GameDispatcher.AddEventListener<bool>("ui_show_songvol", ShowSongVal);
				GameDispatcher.AddEventListener<float>("ui_set_songvol", SetSongVal);
			}
			else if (m_songsign != null)
			{
				m_songsign.gameObject.TrySetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows or hides the active song's bar and empties it. Showing also plays the matching effect
	/// after 0.5 s.
	/// </summary>
	private void ShowSongVal(bool value)
	{
		if (isHpSong)
		{
			if (m_hpVol != null)
			{
				m_hpVol.gameObject.TrySetActive(value);
			}
			if (m_hpVolImg != null)
			{
				m_hpVolImg.fillAmount = 0f;
			}
		}
		else
		{
			if (m_speedVol != null)
			{
				m_speedVol.gameObject.TrySetActive(value);
			}
			if (m_speedVolImg != null)
			{
				m_speedVolImg.fillAmount = 0f;
			}
		}
		if (!value)
		{
			return;
		}
		string path = isHpSong ? "UI_lingyin_qiangyin_lv" : "UI_lingyin_qiangyin_lan";
		TimerManager.SetTimeOut(0.5f, delegate
		{
			if (tran_QiangYinEffect != null)
			{
				UIEffect.ShowEffect(tran_QiangYinEffect, path, 1f);
			}
		});
	}

	/// <summary>
	/// Fills the bar of the active song.
	/// </summary>
	private void SetSongVal(float value)
	{
		if (isHpSong)
		{
			if (m_hpVolImg != null)
			{
				m_hpVolImg.fillAmount = value;
			}
		}
		else if (m_speedVolImg != null)
		{
			m_speedVolImg.fillAmount = value;
		}
	}

	/// <summary>
	/// Switches between hp and speed song: shows the matching buff, hides and empties both bars,
	/// stores the choice and updates the arrows and the skill icon.
	/// </summary>
	private void UpdateSongSign(bool value)
	{
		if (m_hpbuff != null)
		{
			m_hpbuff.gameObject.TrySetActive(value);
		}
		if (m_speedbuff != null)
		{
			m_speedbuff.gameObject.TrySetActive(!value);
		}
		if (m_hpVol != null)
		{
			m_hpVol.gameObject.TrySetActive(false);
		}
		if (m_speedVol != null)
		{
			m_speedVol.gameObject.TrySetActive(false);
		}
		if (m_hpVolImg != null)
		{
			m_hpVolImg.fillAmount = 0f;
		}
		if (m_speedVolImg != null)
		{
			m_speedVolImg.fillAmount = 0f;
		}
		isHpSong = value;
		CheckJiantou();
		if (m_LingYinSkillUIItem != null)
		{
			if (value)
			{
				m_LingYinSkillUIItem.SetSprite("jiaxue");
			}
			else
			{
				m_LingYinSkillUIItem.SetSprite("jiasu");
			}
		}
	}

	/// <summary>
	/// Both arrows hide while the count is 0; otherwise only the active song's arrow shows.
	/// </summary>
	private void CheckJiantou()
	{
		if (!(m_hpJiantou == null) && !(m_speedJiantou == null))
		{
			if (buffnumber <= 0)
			{
				m_hpJiantou.gameObject.TrySetActive(false);
				m_speedJiantou.gameObject.TrySetActive(false);
			}
			else
			{
				m_hpJiantou.gameObject.TrySetActive(isHpSong);
				m_speedJiantou.gameObject.TrySetActive(!isHpSong);
			}
		}
	}

	private void InitAutoAmiSkillUI()
	{
		m_autoAmiSkillGo = m_tran.Find("autoAmiSkill").gameObject;
		m_targetPos = m_tran.Find("autoAmiSkill/target").gameObject;
		m_canHitPrefab = m_tran.Find("autoAmiSkill/canHit").gameObject;
		m_cir_2 = m_tran.Find("autoAmiSkill/cir/cir_2").GetComponent<Image>();
		m_cir_3 = m_tran.Find("autoAmiSkill/cir/cir_3").GetComponent<Image>();
		m_inside = m_tran.Find("autoAmiSkill/inside");
		m_external = m_tran.Find("autoAmiSkill/external");
	}

	/// <summary>
	/// For spectators, shows the auto-aim UI only in isFV view and only while the watched hero's
	/// AutoAimSkill is swinging.
	/// </summary>
	private void CheackWatchShowAutoSkillUI()
	{
		if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null)
		{
			if (!WatchManager.singleton.isFV)
			{
				ShowAutoSkillUI(show: false);
				return;
			}
			HeroBase watchHero = WatchManager.singleton.watchHero;
			if (watchHero.skillMgr.GetSkill<AutoAimSkill>() != null && watchHero.skillMgr.GetSkill<AutoAimSkill>().action.status == EActionStatus.Swinging)
			{
				ShowAutoSkillUI(show: true);
			}
			else
			{
				ShowAutoSkillUI(show: false);
			}
		}
	}

	/// <summary>
	/// Showing needs HeroMain or a spectator in isFV view. Showing empties the ring and grows the
	/// inner circle from 0.59 to 1 in 0.5 s, then the outer one over 2 s. The target marker resets
	/// and every can-hit marker hides.
	/// </summary>
	private void ShowAutoSkillUI(bool show)
	{
		if (HeroMain.singleton == null && show && (WatchManager.singleton == null || !WatchManager.singleton.isFV))
		{
			return;
		}
		m_autoAmiSkillGo.TrySetActive(show);
		if (!show)
		{
			m_cir_3.fillAmount = 0f;
		}
		else
		{
			m_inside.gameObject.TrySetActive(false);
			m_external.gameObject.TrySetActive(false);
			m_cir_3.fillAmount = 0f;
			m_cir_2.color = Color.white;
			m_inside.gameObject.TrySetActive(true);
			m_inside.transform.localScale = new Vector3(0.59f, 0.59f, 0.59f);
			m_inside.DOScale(Vector3.one, 0.5f).OnComplete(delegate
			{
				m_external.gameObject.TrySetActive(true);
				m_external.transform.localScale = new Vector3(0.59f, 0.59f, 0.59f);
				m_external.DOScale(Vector3.one, 2f);
			});
		}
		m_targetPos.GetComponent<Animator>().PlayInFixedTime("", -1);
		lastId = 0;
		foreach (GameObject item in m_canHitCatchGo)
		{
			item.TrySetActive(false);
		}
	}

	/// <summary>
	/// Projects the world point to the screen with the game camera, then into UI space with the UI
	/// camera and z set to 0. Refreshing m_lastTime keeps the marker shown.
	/// </summary>
	private void SetAutoSkillUIPos(Vector3 pos, int id)
	{
		if (HeroMain.singleton != null || (WatchManager.singleton != null && WatchManager.singleton.isFV))
		{
			m_targetPos.TrySetActive(true);
			if (lastId != id)
			{
				m_targetPos.GetComponent<Animator>().PlayInFixedTime("", -1);
				lastId = id;
			}
			Vector3 position = CameraManager.singleton.WorldToScreenPoint(pos);
			position = UIManager.m_uiCamera.ScreenToWorldPoint(position);
			position.z = 0f;
			m_targetPos.transform.position = position;
			m_lastTime = Time.timeSinceLevelLoad;
		}
	}

	/// <summary>
	/// Places one marker per position, making new ones from the template when the pool is short and
	/// hiding pool entries past the list.
	/// </summary>
	private void SetCanHitUIPos(List<Vector3> posList)
	{
		if (HeroMain.singleton == null && (WatchManager.singleton == null || !WatchManager.singleton.isFV))
		{
			return;
		}
		int count = Mathf.Max(posList.Count, m_canHitCatchGo.Count);
		for (int i = 0; i < count; i++)
		{
			if (i > posList.Count - 1)
			{
				m_canHitCatchGo[i].TrySetActive(false);
				continue;
			}
			if (i > m_canHitCatchGo.Count - 1)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(m_canHitPrefab);
				Transform component = gameObject.GetComponent<Transform>();
				component.SetParent(m_canHitPrefab.transform.parent);
				gameObject.TrySetActive(true);
				component.localScale = Vector2.one;
				component.localEulerAngles = Vector2.zero;
				Vector3 position = CameraManager.singleton.WorldToScreenPoint(posList[i]);
				position = UIManager.m_uiCamera.ScreenToWorldPoint(position);
				position.z = 0f;
				component.position = position;
				m_canHitCatchGo.Add(gameObject);
				gameObject.GetComponent<Animator>().PlayInFixedTime("", -1);
				continue;
			}
			GameObject marker = m_canHitCatchGo[i];
			if (!marker.activeSelf)
			{
				marker.GetComponent<Animator>().PlayInFixedTime("", -1);
			}
			marker.TrySetActive(true);
			Vector3 markerPos = CameraManager.singleton.WorldToScreenPoint(posList[i]);
			markerPos = UIManager.m_uiCamera.ScreenToWorldPoint(markerPos);
			markerPos.z = 0f;
			marker.transform.position = markerPos;
		}
	}

	/// <summary>
	/// Hides the target marker after 0.3 s without an update, and the whole auto-aim UI once the
	/// hero is dead.
	/// </summary>
	private void UpdateAutoSkillUI()
	{
		if (HeroMain.singleton != null && !(Time.timeSinceLevelLoad - m_lastTime <= 0.3f))
		{
			m_targetPos.TrySetActive(false);
			if (HeroMain.singleton != null && !HeroMain.singleton.heroData.alive)
			{
				m_autoAmiSkillGo.TrySetActive(false);
			}
		}
	}

	public List<SkillUIItem> skillItemList => m_SkillItemList;

	/// <summary>
	/// Keeps one effect per skill. Hiding hides it, and showing replays it or makes it under path,
	/// or under the panel root when path is empty.
	/// </summary>
	private void ShowSkillEffect(SkillBase skillBase, bool isShow, string effectName, string path)
	{
		m_skillEffectDic.TryGetValue(skillBase, out UIEffect value);
		if (!isShow)
		{
			if (value != null)
			{
				value.Hide();
			}
		}
		else if (value == null)
		{
			Transform parent = (!string.IsNullOrEmpty(path)) ? m_tran.Find(path) : m_tran;
			UIEffect effect = UIEffect.ShowEffect(parent, effectName, false);
			m_skillEffectDic.Add(skillBase, effect);
			effect.Play();
		}
		else
		{
			value.Play();
		}
	}
}
