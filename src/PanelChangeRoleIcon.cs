/*
 * Lets the player pick a role head icon, with a second tab holding the head frame view
 * PanelChangeRoleIconBox. OnShow filters the icon config down to usable icons, sorts them and
 * fills pooled toggles named by icon ID. A click stores that ID in m_selected, and OK sends it to
 * the server. OnHide pops the career info panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

class PanelChangeRoleIcon : BasePanel
{
	/// <summary>
	/// Pool of toggle rows; it only grows, and rows beyond the current icon count are hidden rather
	/// than destroyed.
	/// </summary>
	List<Toggle> m_list = new List<Toggle>();

	int m_selected;

	Transform m_content;

	GameObject m_renderSource;

	public PanelChangeRoleIcon()
	{
		SetPanelPrefabPath("UI/PlayerInfo/PanelChangeRoleIcon");
		AddPreLoadRes("UI/PlayerInfo/PanelChangeRoleIcon", EResType.UI);
		AddPreLoadPanel<PanelChangeRoleIconBox>();
	}
	public PanelChangeRoleIconBox m_boxpanel;
	GameObject m_headgo;
	public override void Init()
	{
		m_content = m_tran.Find("background/HeadIconGo/icon_list/content");
		m_renderSource = m_tran.Find("background/HeadIconGo/icon_list/itemRender").gameObject;
		m_headgo=m_tran.Find ("background/HeadIconGo").gameObject;
		m_boxpanel=AddView<PanelChangeRoleIconBox>();
	}

	public override void InitEvent()
	{
		m_tran.Find("background/Tab/content/Hero").Get().onClick += (go, evtData) =>
		{
			OnClickToggle1();
		};
		m_tran.Find("background/Tab/content/Skin").Get().onClick += (go, evtData) =>
		{
			OnClickToggle2();
		};
		m_tran.Find("background/HeadIconGo/btnOk").Get().onClick += OnBtnOkClick;

		m_tran.Find("background/HeadIconGo/btnCancel").Get().onClick += (go, evtData) =>
		{
			HidePanel();
		};
		m_tran.Find("background/btnClose").Get().onClick += (go, evtData) =>
		{
			HidePanel();
		};
	}
	/// <summary>
	/// Hero tab: show the icon grid and hide the frame view; the Skin tab does the reverse.
	/// </summary>
	private void OnClickToggle1()
	{
		m_boxpanel.HidePanel ();
		m_headgo.TrySetActive(true);
	}
	private void OnClickToggle2(){
		ShowView(m_boxpanel);
		m_headgo.TrySetActive (false);
	}

	void OnBtnOkClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// m_selected starts as the current icon in OnShow, so OK without clicking resends the icon
		// already in use.
		NetClient.Send(new tos_player_set_icon(){icon=m_selected});
		HidePanel();
	}

	public override void OnShow()
    {
		m_selected = GameSocket.instance.mainRole.icon;
		ConfigRoleIconLine[] lines= ConfigManager.GetConfig<ConfigRoleIcon>().m_dataArr;
		List<ConfigRoleIconLine> myCanUseIcon = new List<ConfigRoleIconLine> ();
		if (lines != null) {
			for (int i = 0; i < lines.Length; i++) {
				// Source 0 marks an icon usable by everyone; a positive Source is an item ID that
				// must be in the depot, and a negative one requires the icon's ID in the
				// achievement head icon list.
				bool canuse = lines[i].Source == 0;
				if (!canuse) {
					if (lines [i].Source > 0) {
						if (ConfigManager.GetConfig<ConfigItemWeaponSkin> ().GetLine (lines [i].Source) != null) {
							p_item skinitem = ItemDataManager.GetDepotItem (lines [i].Source);
							// A weapon skin unlocks the icon only when GetRemainTimeType returns
							// 0, while other items only need a result other than -1.
							canuse=skinitem!=null?TimeUtil.GetRemainTimeType(skinitem.time_limit)==0:false;
							
						} else {
							p_item iconitem=ItemDataManager.GetDepotItem(lines [i].Source);
							canuse=iconitem!=null?TimeUtil.GetRemainTimeType(iconitem.time_limit)!=-1:false;
						}
					} else if (lines [i].Source < 0) {
						if (AchieveManager.m_lstHeadIcon.IndexOf (lines [i].ID) > -1) {
							canuse=true;
						} 
					}
				}
				if (canuse) {
					myCanUseIcon.Add (lines [i]);
				} 
			}
		}
		// Ascending DisplayIndex order, e.g. indices 5, 2, 9 come out as 2, 5, 9.
		myCanUseIcon.Sort (delegate(ConfigRoleIconLine a, ConfigRoleIconLine b) {
			return a.DisplayIndex-b.DisplayIndex;
		});

		for(int i = 0,len = myCanUseIcon.Count; i < len; i++)
		{
			GameObject item = null;
			if (i < m_list.Count)
			{
				item = m_list[i].gameObject;
			}else
			{
				item = UIHelper.Instantiate(m_renderSource);
				m_list.Add(item.GetComponent<Toggle>());
				item.Get().onClick += OnItemClick;
			}
			// The name holds the icon ID so OnItemClick can parse it back and the isOn check can
			// match it against m_selected.
			item.name = myCanUseIcon[i].ID.ToString();
			item.TrySetActive(true);
			Transform t = item.transform;
			t.SetParent(m_content, false);
			Image icon = t.Find("icon").GetComponent<Image>();
			icon.SetSprite(ResourceManager.LoadRoleIcon(myCanUseIcon[i].ID,0),"");
			icon.SetNativeSize();

			m_list[i].isOn = (m_list[i].name == m_selected.ToString());
		}

		for (int idx = myCanUseIcon.Count; idx < m_list.Count; idx++)
		{
			m_list[idx].gameObject.TrySetActive(false);
		}
    }

    void UpdateSelect()
    {
    }

	void OnItemClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		m_selected = int.Parse(target.name);
	}
	
	public override void OnHide()
    {
		UIManager.PopPanel<PanelCareerInfo>(null, false, null, true, LayerType.POP, false, 0.5f);
    }

	public override void OnBack()
    {

    }

	public override void OnDestroy ()
    {
		m_list.Clear ();
		m_list = null;
    }

	public override void Update()
    {
    }
}
