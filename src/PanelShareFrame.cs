/*
 * Hosts two tabbed views, share and gift, behind a close button; both child panels are preloaded
 * and added as tabs in Init. On show, one specific channel id hides the share tab and opens the
 * gift tab at index 1, and every other channel opens the share tab at index 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class PanelShareFrame : BasePanel
{
	private Tabbar m_tabbar;
	public PanelShareFrame()
	{
		SetPanelPrefabPath("UI/Activity/PanelShare");
		AddPreLoadRes("UI/Activity/PanelShare", EResType.UI);
		AddPreLoadPanel<PanelShare>();
		AddPreLoadPanel<PanelGift>();
	}

	public override void Init()
	{
		this.m_tabbar = this.find("tabbar").gameObject.AddComponent<Tabbar>();
		this.m_tabbar.AddTab("share", AddView<PanelShare>());
		this.m_tabbar.AddTab("gift", AddView<PanelGift>());
	}

	public override void InitEvent()
	{
		UIEventListener.Get(this.find("btnClose").gameObject).onClick  = delegate(GameObject param0, PointerEventData param1)
		{
			this.HidePanel();
		};
	}

	public override void OnShow()
	{
		if(SdkManager.m_fnChannelId == 7682)
		{
			m_tabbar.VisibleTab("share",false);
			m_tabbar.ShowTab(1,null,false);
		}else{
			m_tabbar.ShowTab(0,null,false);
		}
	}

    public override void OnHide()
	{
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
	}

	public override void Update()
	{
	}
}
