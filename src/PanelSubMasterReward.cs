/*
 * A master/apprentice social panel with tab buttons that switch between a master view, a student
 * view and a PanelMasterGrade popup. The current tab is stored as the clicked button's GameObject
 * name and reapplied on every OnShow, so the panel reopens on the last tab. Init caches every
 * child object and must run before InitEvent, which attaches click listeners to them. Clicking the
 * master head opens a drop list over a backdrop, and either a selection or a click on the backdrop
 * closes both. The nested ItemStudent class renders one row of the student grid.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class PanelSubMasterReward: BasePanel
{ 
	/// <summary>
	/// These strings must equal the tab buttons' GameObject names, because onClickTabBtn passes
	/// target.name straight into the switch in tabPageControl.
	/// </summary>
	private const string TABBTN_MASTER = "BtnTabMaster";

	private const string TABBTN_APPRENTICE = "BtnTabApprentice";

	private const string TABBTN_MASTERGRADE = "BtnTabMasterGrade";

	private const string TABBTN_MASTERTREE = "BtnTabMasterTree";

	private const int MAX_WEAPONPAGE = 4;

	public int m_stuNum;

	/// <summary>
	/// Preloads the prefab and three atlases the panel draws from.
	/// </summary>
	public PanelSubMasterReward()
	{
		SetPanelPrefabPath("UI/Master/PanelSubMasterReward");
		AddPreLoadRes("UI/Master/PanelSubMasterReward", EResType.UI, 0);
		AddPreLoadRes("Atlas/Icon", EResType.Atlas, 0);
		AddPreLoadRes("Atlas/Master", EResType.Atlas, 0);
		AddPreLoadRes("Atlas/Friend", EResType.Atlas, 0);
	}

	private GameObject m_viewMaster;

	private GameObject m_viewStudent;

	private GameObject m_noMaster;

	private GameObject m_hasMaster;

	private InputField m_masterId;

	private Image m_box;

	private Image m_head;

	private Text m_name;

	private Text m_lvl;
	
	private DataGrid m_studentlist;

	private Text m_getInfo;

	private long m_mid;

    private GameObject m_applybubble;

    private GameObject m_masterBubble;

    private GameObject m_masterGradeBubble;

	private int m_giftid;

	private ConfigMasterWelfareLine m_cmwl;

	private ConfigMasterWelfare m_cmw;

	private GameObject m_btnfindStu;

	private GameObject m_btnApply;

	/// <summary>
	/// Defaults to the master tab and keeps its value across hides, so OnShow restores whichever
	/// tab was last chosen.
	/// </summary>
	private string m_curTabType = TABBTN_MASTER;

	private GameObject m_btnTabMaster;

	private GameObject m_btnTabMasterGrade;

	private GameObject m_panelMaster;

	private GameObject m_panelStudent;

	private GameObject m_tabBtn;

    private int m_curWeaponPage;

    private float m_tick = 0;

	private int restTime;

	private bool hasStudent;

	/// <summary>
	/// A static timestamp read by isInKickMasterCD.
	/// </summary>
	public static int m_kickMasterTime;

    private Text m_num;

    private ConfigItemLine m_itemCfg;

	private ItemDropInfo[] m_dropArray;

	private GameObject m_goPopListPanel;

	/// <summary>
	/// True only while the drop list opened from the master head is showing. Both ways of closing
	/// that list reset it.
	/// </summary>
	private bool isClickMaster;

	public override void Init()
	{
		m_cmw = ConfigManager.GetConfig<ConfigMasterWelfare>();
		m_stuNum = 0;
		m_viewMaster = m_tran.Find("master").gameObject;
		m_viewStudent = m_tran.Find("student").gameObject;
		m_noMaster = m_tran.Find("master/NoMaster").gameObject;
		m_hasMaster = m_tran.Find("master/HasMaster").gameObject;
		m_masterId = m_tran.Find("master/NoMaster/MasterId").GetComponent<InputField>();
        m_masterId.gameObject.AddComponent<InputFieldFix>();
		m_head = m_tran.Find("master/HasMaster/head").GetComponent<Image>();
		m_name = m_tran.Find("master/HasMaster/namebg/Text").GetComponent<Text>();
		m_lvl = m_tran.Find("master/HasMaster/lvl").GetComponent<Text>();
		m_getInfo = m_tran.Find("master/HasMaster/getText").GetComponent<Text>();
		// The DataGrid is added at runtime, and the ItemStudent child serves as the row template.
		m_studentlist = m_tran.Find("master/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
		m_studentlist.SetItemRender(m_tran.Find("master/ScrollDataGrid/content/ItemStudent").gameObject, typeof(ItemStudent));
        m_applybubble = m_tran.Find("master/studentapply/bubble").gameObject;
        m_masterBubble = m_tran.Find("BtnFrame/TabBtn/BtnTabMaster/Bubble").gameObject;
        m_masterGradeBubble = m_tran.Find("BtnFrame/TabBtn/BtnTabMasterGrade/Bubble").gameObject;
		m_btnfindStu = m_tran.Find("master/findstudent").gameObject;
		m_btnApply = m_tran.Find("master/studentapply").gameObject;
		m_box = m_tran.Find("master/HasMaster/gift").GetComponent<Image>();
		m_num = m_tran.Find("master/HasMaster/num").GetComponent<Text>();
		// Gives the grid four entries, all null, before any real data is assigned.
		m_studentlist.Data = new object[4];
		m_studentlist.autoSelectFirst = false;
		// The master view starts in its no-master state.
		ExtendFuncHelper.TrySetActive(m_hasMaster,false);
		ExtendFuncHelper.TrySetActive(m_noMaster,true);
		m_btnTabMaster = m_tran.Find("BtnFrame/TabBtn/BtnTabMaster").gameObject;
		m_btnTabMasterGrade = m_tran.Find("BtnFrame/TabBtn/BtnTabMasterGrade").gameObject;
		m_panelMaster = m_tran.Find("master").gameObject;
		m_panelStudent = m_tran.Find("student").gameObject;
		m_tabBtn = m_tran.Find("BtnFrame/RightBtn").gameObject;
		ExtendFuncHelper.TrySetActive(m_tabBtn,false);
		m_studentlist.onItemSelected += onSelectStudentItem;
		
		// Order matters here, because OnDropListItemSelected picks an action by comparing against
		// entries 0, 1 and 2 of this array.
		m_dropArray = new[]
		{
			new ItemDropInfo
			{
				type = "STUDENT", subtype = "LOOK", label = "View"
			},
			new ItemDropInfo
			{
				type = "STUDENT", subtype = "FOLLOW", label = "Follow"
			},
			new ItemDropInfo
			{
				type = "STUDENT", subtype = "TALK", label = "PM"
			}
		};
		// A backdrop behind the drop list. Clicking it dismisses the list.
		m_goPopListPanel = m_tran.Find("poplistpanel").gameObject;
	}

	public override void OnBack()
	{
        UIManager.ShowPanel<PanelSocity>();
    }

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("master/NoMaster/sure").gameObject).AddClickListener(onClickFindMaster);
		UGUIClickHandler.Get(m_tran.Find("master/NoMaster/recommand").gameObject).AddClickListener(onClickRecommand);
		UGUIClickHandler.Get(m_tran.Find("master/HasMaster/kick").gameObject).AddClickListener(onClickKickMaster);
		UGUIClickHandler.Get(m_tran.Find("master/HasMaster/Button").gameObject).AddClickListener(onClickGetMasterGift);
		UGUIClickHandler.Get(m_tran.Find("master/studentapply").gameObject).AddClickListener(onClickStudentApply);
		UGUIClickHandler.Get(m_tran.Find("master/findstudent").gameObject).AddClickListener(onClickFindStudent);
		UGUIClickHandler.Get(m_tran.Find("rulebutton")).AddClickListener(((GameObject go, PointerEventData eventData) =>
		{
			UIManager.PopRulePanel("Master");
		}));

		UGUIClickHandler.Get(m_tran.Find("master/HasMaster/clickarea")).AddClickListener(onClickMasterHead);
		UGUIClickHandler.Get(m_tran.Find("btnBack")).AddClickListener(((GameObject go, PointerEventData eventData) =>
		{
            UIManager.ShowPanel<PanelSocity>();
        }));
        AddEventListener("ui_bubble_change", UpdateBubble);
		UGUIClickHandler.Get(m_btnTabMaster).AddClickListener(onClickTabBtn);
		UGUIClickHandler.Get(m_btnTabMasterGrade).AddClickListener(onClickTabBtn);
		// Dismissing the list without choosing an option hides both the backdrop and the list, and
		// clears isClickMaster.
		UGUIClickHandler.Get(m_goPopListPanel).AddClickListener(delegate(GameObject go, PointerEventData eventData)
		{
			isClickMaster = false;
			ExtendFuncHelper.TrySetActive(m_goPopListPanel, false);
			UIManager.HideDropList();
		});
	}

	private void OnClickChat(GameObject target, PointerEventData eventData)
	{
		
	}

	private void OnClickFollow(GameObject target, PointerEventData eventData)
	{
		
	}

	private void OnClickLookOver(GameObject target, PointerEventData eventData)
	{
		
	}

	private void Toc_player_view_player(toc_player_view_player data)
	{
		
	}

	private void onClickMasterHead(GameObject target, PointerEventData data)
	{
		isClickMaster = true;
		// The backdrop is activated before the list is shown, so a click outside the list lands on
		// it and closes everything.
		ExtendFuncHelper.TrySetActive(m_goPopListPanel, true);
		UIManager.ShowDropList(m_dropArray, OnDropListItemSelected, m_tran, target, 132, 45, UIManager.DropListPattern.Pop);
	}

	private void onSelectStudentItem(object renderdata)
	{
		
	}

	private void OnDropListItemSelected(object renderData)
	{
		// The list and backdrop close first, even when the selected data is not an ItemDropInfo.
		UIManager.HideDropList();
		ExtendFuncHelper.TrySetActive(m_goPopListPanel, false);
		ItemDropInfo info = renderData as ItemDropInfo;
		if (info == null)
		{
			return;
		}
		// Subtypes map LOOK to OnClickLookOver, FOLLOW to OnClickFollow and TALK to OnClickChat,
		// each called with null arguments.
		if (info.subtype == m_dropArray[0].subtype)
		{
			OnClickLookOver(null, null);
		}
		else if (info.subtype == m_dropArray[1].subtype)
		{
			OnClickFollow(null, null);
		}
		else if (info.subtype == m_dropArray[2].subtype)
		{
			OnClickChat(null, null);
		}

		isClickMaster = false;
	}

	private void onClickTabBtn(GameObject target, PointerEventData eventData)
	{
		// Clicking the tab that is already active does nothing. For example, clicking BtnTabMaster
		// while on the master tab skips tabPageControl.
		if (target.name != m_curTabType)
		{
			tabPageControl(target.name);
		}
	}

	private void UpdateBubble()
	{
        ExtendFuncHelper.TrySetActive(m_applybubble,FriendModel.m_hasApply);
		// The master tab bubble lights up for either an ApprenticeGift bubble or a pending apply.
		// The apply bubble itself depends only on the pending apply.
		ExtendFuncHelper.TrySetActive(m_masterBubble, GameCore.BubbleManager.HasBubble("ApprenticeGift") || FriendModel.m_hasApply);
        ExtendFuncHelper.TrySetActive(m_masterGradeBubble, GameCore.BubbleManager.HasBubble("MasterGrade"));
    }

	private void onClickKickMaster(GameObject target, PointerEventData eventData)
	{
	}

	private void onClickRecommand(GameObject target, PointerEventData eventData)
	{
		UIManager.PopPanel<PanelRecoMaster>(null, true);
	}

	private void onClickFindMaster(GameObject target, PointerEventData eventData)
	{
		// Empty input is ignored. Otherwise the field is cleared.
		if (m_masterId.text == "")
		{
			return;
		}
		m_masterId.text = "";
	}

	private void onClickGetMasterGift(GameObject target, PointerEventData eventData)
	{
		
	}

	private void onClickStudentApply(GameObject target, PointerEventData eventData)
	{
		UIManager.PopPanel<PanelStudentApply>(null, true);
	}

	private void onClickFindStudent(GameObject target, PointerEventData eventData)
	{
        // Level 19 is refused with a tip, and level 20 opens PanelFindStudent.
        if (PlayerSystem.roleData.level < 20)
        {
            TipsManager.Instance.showTips("Only level 20+ players can recruit apprentices.", default(Vector4), default(Vector2), 3, 1f);
            return;
        }
        UIManager.PopPanel<PanelFindStudent>(null, true);
	}

	public override void OnDestroy()
	{
		
	}

	public override void OnHide()
	{
        // Closes every child popup this panel may have opened, along with the drop list, so none
        // stays on screen after the panel hides.
        if (UIManager.IsOpen<PanelFindStudent>())
        {
            UIManager.GetPanel<PanelFindStudent>().HidePanel();
        }
        if (UIManager.IsOpen<PanelStudentApply>())
        {
            UIManager.GetPanel<PanelStudentApply>().HidePanel();
        }
        if (UIManager.IsOpen<PanelRecoMaster>())
        {
            UIManager.GetPanel<PanelRecoMaster>().HidePanel();
        }
        UIManager.HideDropList();
	}

	public override void OnShow()
	{
        // Reapplies the remembered tab, which also refreshes the bubbles, and makes sure the
        // backdrop starts hidden.
        tabPageControl(m_curTabType);
		ExtendFuncHelper.TrySetActive(m_goPopListPanel, false);
		isClickMaster = false;
    }

	private void tabPageControl(string type)
	{
        // Bubbles refresh on every tab change, including the one triggered by OnShow.
        UpdateBubble();
        // The value is stored even when no case matches, and in that case nothing is toggled.
        m_curTabType = type;
		switch (type)
		{
		case TABBTN_MASTER:
			ExtendFuncHelper.TrySetActive(m_panelMaster, true);
			ExtendFuncHelper.TrySetActive(m_panelStudent, false);
			if (UIManager.IsOpen<PanelMasterGrade>())
			{
				UIManager.GetPanel<PanelMasterGrade>().HidePanel();
			}
			break;
		case TABBTN_APPRENTICE:
			ExtendFuncHelper.TrySetActive(m_panelMaster, false);
			ExtendFuncHelper.TrySetActive(m_panelStudent, true);
			if (UIManager.IsOpen<PanelMasterGrade>())
			{
				UIManager.GetPanel<PanelMasterGrade>().HidePanel();
			}
			break;
		case TABBTN_MASTERGRADE:
			ExtendFuncHelper.TrySetActive(m_panelMaster, false);
			ExtendFuncHelper.TrySetActive(m_panelStudent, false);
			// The master-grade tab hides both views and opens PanelMasterGrade instead, passing
			// this panel along. Every other tab closes that popup if it is open.
			UIManager.PopPanel<PanelMasterGrade>(null, false, this, false);
			break;
		case TABBTN_MASTERTREE:
			ExtendFuncHelper.TrySetActive(m_panelMaster, false);
			ExtendFuncHelper.TrySetActive(m_panelStudent, false);
			if (UIManager.IsOpen<PanelMasterGrade>())
			{
				UIManager.GetPanel<PanelMasterGrade>().HidePanel();
			}
			break;
		}
    }

	public override void Update()
	{
	}

    /// <summary>
    /// With a gift available, the box sprite comes from m_giftid: for example, m_giftid 6 gives
    /// (6-4)*5 = 10, so the sprite is "10_gift". When m_giftid is 0 the sprite is left unchanged.
    /// </summary>
    private void CheckHasGift(bool hasgift)
    {
        if (hasgift)
        {
            if (m_giftid != 0)
            {
                ExtendFuncHelper.SetSprite(m_box, ResourceManager.LoadSprite("Common2", (m_giftid - 4) * 5 + "_gift"), "");
            }
            ExtendFuncHelper.TrySetActive(m_tran.Find("master/HasMaster/Button").gameObject, true);
            ExtendFuncHelper.TrySetActive(m_getInfo.gameObject, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_tran.Find("master/HasMaster/Button").gameObject, false);
            ExtendFuncHelper.TrySetActive(m_getInfo.gameObject, true);
            // The next tier is level/5+1. For example, level 17 gives 4, which shows "Reach Lv.20"
            // with sprite "15_gift".
            int num = PlayerSystem.roleData.level / 5 + 1;
            // Level 25 or above gives at least 6, so the text reads all claimed and the method
            // returns before changing the sprite.
            if (num > 5)
            {
                m_getInfo.text = "Already claimed all";
                return;
            }
            // Levels 0 to 4 give 1, which is raised to 2, so the text shows Lv.10 and sprite
            // "5_gift".
            if (num < 2)
            {
                num = 2;
            }
            m_getInfo.text = "Reach Lv." + num * 5 + " to claim";
            ExtendFuncHelper.SetSprite(m_box, ResourceManager.LoadSprite("Common2", (num * 5 - 5) + "_gift"), "");
        }
    }

	public static bool isInKickMasterCD()
	{
		bool result = false;
		// Returns true while less than 24 hours have passed since m_kickMasterTime, as measured by
		// TimeUtil.GetPassTime.
		if (TimeUtil.GetPassTime(m_kickMasterTime).TotalHours < 24.0)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// One row of the student grid. Awake caches the hasStu and noStu children and wires the kick
	/// and get buttons, so Awake must run before CheckHasGift or NoGift.
	/// </summary>
	public class ItemStudent : ItemRender
	{
		private Text m_name;

		private Text m_lvl;

        private Text m_goldnum;

        private GameObject m_goldicon;

        private GameObject m_giftbox;

        private Image m_headicon;

		public long m_id;

		private GameObject m_noStu;

		private GameObject m_hasStu;

		public int m_giftid;

		private int m_level;

        public int m_gold;

		private Image m_box;

        private Text double_num;

		private Image m_online;

		public override void Awake()
		{
			m_giftid = 0;
            m_gold = 0;
			Transform transform = base.transform;
			m_online = transform.Find("hasStu/online").GetComponent<Image>();
			m_name = transform.Find("hasStu/name").GetComponent<Text>();
			m_lvl = transform.Find("hasStu/lvl").GetComponent<Text>();
            m_goldnum = transform.Find("hasStu/icon/num").GetComponent<Text>();
            m_giftbox = transform.Find("hasStu/gift").gameObject;
            m_goldicon = transform.Find("hasStu/icon").gameObject;
            m_headicon = transform.Find("hasStu/head").GetComponent<Image>();
			m_noStu = transform.Find("noStu").gameObject;
			m_hasStu = transform.Find("hasStu").gameObject;
			m_box = m_giftbox.GetComponent<Image>();
            double_num = transform.Find("hasStu/num").GetComponent<Text>();
			UGUIClickHandler.Get(transform.Find("hasStu/kick").gameObject).AddClickListener(OnKickStudentClick);
            UGUIClickHandler.Get(transform.Find("hasStu/get").gameObject).AddClickListener(OnGetGiftClick);
		}
		
		protected override void OnSetData(object data)
		{
		}

		public void OnKickStudentClick(GameObject target, PointerEventData eventData)
		{
			
		}

		public void OnGetGiftClick(GameObject target, PointerEventData eventData)
		{
		}

        public void CheckHasGift(bool hasgift)
        {
            if (hasgift)
            {
                ExtendFuncHelper.TrySetActive(m_giftbox, true);
                // The sprite name is m_giftid*5. For example, m_giftid 2 gives "10_gift".
                ExtendFuncHelper.SetSprite(m_box, ResourceManager.LoadSprite("Common2", m_giftid * 5 + "_gift"), "");
                ExtendFuncHelper.TrySetActive(m_goldicon, false);
                ExtendFuncHelper.TrySetActive(base.transform.Find("hasStu/get").gameObject, true);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_giftbox, false);
                // Without a gift, the gold icon shows m_gold instead. The get button stays visible
                // in both branches.
                ExtendFuncHelper.TrySetActive(m_goldicon, true);
                m_goldnum.text = ""+m_gold;
                ExtendFuncHelper.TrySetActive(base.transform.Find("hasStu/get").gameObject, true);
            }
        }

        public void NoGift()
        {
            // Hides the gift box, the gold icon and the get button together.
            ExtendFuncHelper.TrySetActive(m_giftbox, false);
            ExtendFuncHelper.TrySetActive(m_goldicon, false);
            ExtendFuncHelper.TrySetActive(base.transform.Find("hasStu/get").gameObject, false);
        }
	}
}
