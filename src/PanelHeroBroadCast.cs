/*
 * Lists hero broadcast items from config in a grid, split into an owned tab and a not-owned tab,
 * and lets the player use, remove or go obtain one. GetList builds each tab's data from the depot
 * and item time limits; each row's ItemHeroBroadCast works out a button label from ownership,
 * expiry and equip state, and Equip acts on that label. The server's equip reply stores the
 * equipped uid and redraws the grid so labels follow.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelHeroBroadCast : BasePanel
{
    public PanelHeroBroadCast()
    {
        SetPanelPrefabPath("UI/Main/PanelHeroBroadCast");
        AddPreLoadRes("UI/Main/PanelHeroBroadCast", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    }

    private List<ConfigItemOtherLine> m_itemlist;

    DataGrid m_items;
	/// <summary>
	/// Which tab is showing; set true once in Init, so reopening the panel returns to the last tab
	/// chosen.
	/// </summary>
	bool showhas;
    public override void Init()
    {
		showhas = true;
        m_itemlist = ConfigManager.GetConfig<ConfigItemOther>().GetItemListBySubType("HEROBROADCAST");
        m_items =m_tran.Find("smallbg/panelgroup/broadPanel/HeroCardGrid/content").gameObject.AddComponent<DataGrid>();
        m_items.SetItemRender(
			m_tran.Find("smallbg/panelgroup/broadPanel/HeroCardGrid/content/itemBroadcast").gameObject, 
			typeof(ItemHeroBroadCast));
		m_items.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
		m_tran.Find("back").Get().onClick += delegate(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) {
			HidePanel();UIManager.ShowPanel<PanelMain2>(); 
		};
		m_tran.Find ("smallbg/panelgroup/broadPanel/HeroTab/content/tabhas").Get ().onClick += delegate(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) 
		{
			showhas = true;
			m_items.Data = GetList(showhas).ToArray();
		};
		m_tran.Find ("smallbg/panelgroup/broadPanel/HeroTab/content/tabunhas").Get ().onClick += delegate(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) 
		{
			showhas = false;
			m_items.Data = GetList(showhas).ToArray();
		};
    }

    public override void OnBack()
    {
    }

	public override void OnDestroy ()
    {
    }

	public override void OnHide()
    {

    }

	public override void OnShow()
    {
		m_items.Data = GetList (showhas).ToArray ();
    }
	List<ConfigItemOtherLine> GetList(bool has){
		List<ConfigItemOtherLine> configItems = new List<ConfigItemOtherLine>();
		// Owned means a depot item that has no time limit (0) or has seconds left; e.g. one with
		// 30 seconds remaining counts, one that ran out is skipped.
		if (has) {
			for (int i = 0; i < m_itemlist.Count; i++) {
				p_item p=ItemDataManager.GetDepotItem (m_itemlist[i].ID);
				if(p!=null){
					if(p.time_limit!=0){
						TimeSpan ts = TimeUtil.GetRemainTime (p.time_limit);
						if(ts.TotalSeconds<=0){
							continue;
						}
					}
					configItems.Add (m_itemlist[i]);
				}
			}
		} else {
			// Not owned means no depot item at all, or a timed item whose remaining time has gone
			// negative.
			for (int i = 0; i < m_itemlist.Count; i++) {
				p_item p=ItemDataManager.GetDepotItem (m_itemlist[i].ID);
				if(p==null){
					configItems.Add (m_itemlist[i]);
				}else{
					if(p.time_limit!=0){
						TimeSpan ts = TimeUtil.GetRemainTime (p.time_limit);
						if(ts.TotalSeconds<0){
							configItems.Add (m_itemlist[i]);
						}
					}
				}
			}
		}
		return configItems;
	}
    public override void Update()
    {
    }
	private void Toc_player_equip_herobroadcast(toc_player_equip_herobroadcast proto){
		// Redrawing after storing the uid lets each row reread whether it is the equipped one.
		ItemDataManager.hero_broad_cast = proto.equip_item_uid;
		m_items.UpdateView ();
	}
    private class ItemHeroBroadCast : ItemRender
    {
		private GameObject tips;
		private Text m_tipstxt;
		private Image Icon;
		private Text Title;
		private GameObject m_time;
		private Text m_timelimit;
		private GameObject use;
		private Text useTxt;
		private p_item pitem;
        public override void Awake()
        {
			tips = m_tran.Find ("tips").gameObject;
			m_tipstxt=m_tran.Find("tips/Text").GetComponent<Text>();
			Icon=m_tran.Find("icon").GetComponent<Image>();
			Title = m_tran.Find ("title").GetComponent<Text> ();
			m_time = m_tran.Find ("timelimit").gameObject;
			m_timelimit = m_tran.Find ("timelimit/Text").GetComponent<Text> ();
			useTxt = m_tran.Find ("Button/Text").GetComponent<Text> ();
			use=m_tran.Find ("Button").gameObject;
			use.Get ().onClick += delegate(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) {
				Equip();
			};
        }
        protected override void OnSetData(object data)
        {
            ConfigItemOtherLine config = data as ConfigItemOtherLine;
			Icon.SetSprite (ResourceManager.LoadSprite ("Icon", config.BigIcon), "");
			Icon.SetNativeSize ();
			Title.text = config.DispName;
			p_item p=ItemDataManager.GetDepotItem (config.ID);
			if(p==null){
				// m_time is hidden here when nothing is owned; Update only runs its countdown
				// while m_time is active.
				m_time.gameObject.TrySetActive (false);
			}
			pitem = p;
			if (p != null){
				if(p.time_limit!=0){
					TimeSpan ts = TimeUtil.GetRemainTime (p.time_limit);
					if (ts.TotalDays <= 0) {
						m_time.gameObject.TrySetActive (false);
					} else {
						m_time.gameObject.TrySetActive (true);
						// More than a day shows whole days plus hours, e.g. 2.5 days reads "2 days
						// 12 hours"; a day or less uses FormatTime on the total seconds.
						if (ts.TotalDays > 1) {
							m_timelimit.text = string.Format ("Remaining time: {0} days {1} hours", (int)ts.TotalDays, ts.Hours);
						} else {
							m_timelimit.text = string.Format ("Remaining time: {0}", TimeUtil.FormatTime ((int)ts.TotalSeconds));
						}
					}
				}else{
					m_time.gameObject.TrySetActive (false);
				}
			}

			if(ItemDataManager.IsEquipedHeroBroadCast(p)){
				tips.TrySetActive(true);
				useTxt.text="Remove";
			}else{
				tips.TrySetActive(false);
				useTxt.text="Use";
			}
			// Runs last so it can override the Use/Remove label for items not owned or expired.
			CheckUseText (pitem,config);
        }
		private void Equip(){
			// The action depends on the label text, so the strings set in OnSetData and
			// CheckUseText must match these exactly; Remove sends uid 0.
			if(useTxt.text=="Use"){
				NetClient.Send(new tos_player_equip_herobroadcast(){uid=pitem.uid});
			}else if(useTxt.text=="Remove"){
				NetClient.Send(new tos_player_equip_herobroadcast(){uid=0});
			}else if(useTxt.text=="Claim now"){
				UIManager.ShowPanel<PanelMall>(new object[]{(m_renderData as ConfigItemOtherLine).GetWayPanel});
			}
		}
		private void CheckUseText(p_item pitem,ConfigItemOtherLine info){
			// Resets the button to normal and visible first, since an earlier call may have grayed
			// or hidden it.
			use.GetComponent<Image> ().SetNormalShader ();
			use.TrySetActive (true);
			// No item shows "Stay tuned" grayed when GetWayPanel is empty, else "Claim now"; an
			// expired timed item gets the same labels but is not grayed.
			if (pitem == null) {
				if (string.IsNullOrEmpty(info.GetWayPanel)) {
					useTxt.text = "Stay tuned";
					use.SetGoGrayShader (true);
				} else {
					useTxt.text = "Claim now";
				}
			}else{
				if (pitem.time_limit != 0) {
					TimeSpan ts = TimeUtil.GetRemainTime (pitem.time_limit);
					if (ts.TotalDays <= 0) {
						if (string.IsNullOrEmpty(info.GetWayPanel)) {
							useTxt.text = "Stay tuned";
						} else {
							useTxt.text = "Claim now";
						}
					}
				}
			}
		}
		void Update(){
			if (m_time.activeSelf) {
				if(pitem!=null){
					if(pitem.time_limit!=0){
						TimeSpan ts = TimeUtil.GetRemainTime (pitem.time_limit);
						// Once the time runs out the button and timer hide, and with m_time
						// inactive later calls skip this block.
						if (ts.TotalDays <= 0) {
							use.TrySetActive (false);
							m_time.gameObject.TrySetActive (false);
							return;
						}
						m_time.gameObject.TrySetActive (true);
						if (ts.TotalDays > 1) {
							m_timelimit.text = string.Format ("Remaining time: {0} days {1} hours", (int)ts.TotalDays, ts.Hours);
							return;
						} else {
							m_timelimit.text = string.Format ("Remaining time: {0}", TimeUtil.FormatTime ((int)ts.TotalSeconds));
						}
					}else{
						m_time.gameObject.TrySetActive (false);
						use.TrySetActive (true);
					}
				}
			}
		}
    }
}
