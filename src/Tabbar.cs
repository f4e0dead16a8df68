/*
 * Binds toggles under this object to named tabs, each showing either a panel view through its
 * parent panel or a plain GameObject, and switches between them. Player clicks arrive through a
 * UIEventListener on each toggle and reach OnTabToggleChange, while ShowTab selects a tab from
 * code. Both paths hide every other tab's view, show the chosen one, record curTab and raise
 * onTabClick and onTabChange. The tab name is the key throughout, and a repeated name is ignored
 * when adding.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Tabbar : MonoBehaviour {
	
	public class Tab{
		public string name;
		public int index;
		public Toggle toggle;
		public BasePanel parent;
		public BasePanel view;
		public GameObject viewGameObject;

		public string unEnableTip;
	}

	private List<Tab> tabs = new List<Tab>();
	
	public List<Tab> Tabs{
		get{ return tabs; }
	}
	
	private Tab curTab;
	
	public Tab CurTab{
		get{ return curTab; }
	}
	
	public event System.Action<string> onTabChange;
	public event System.Action<string> onTabClick;
	
	public void AddTab(string tabName, BasePanel view){
		// Transform.Find with a plain name looks only at direct children; a missing child, or one
		// without a Toggle, is skipped silently.
		Transform child = transform.Find(tabName);
		Toggle toggle = child != null ? child.GetComponent<Toggle>() : null;
		if(toggle == null){
			return;
		}
		AddTab(tabName, toggle, view);
	}
	
	public void AddTab(string tabName, GameObject viewGameObject=null){
		Transform child = transform.Find(tabName);
		Toggle toggle = child != null ? child.GetComponent<Toggle>() : null;
		if(toggle == null){
			return;
		}
		AddTab(tabName, toggle, null, null, viewGameObject);
	}
	
	public void AddTab(string tabName, Toggle toggle, BasePanel view = null){
		AddTab(tabName, toggle, null, view);
	}
	
	/// <summary>
	/// A duplicate name returns without renaming the toggle or adding a listener, so the first
	/// registration wins.
	/// </summary>
	public void AddTab(string tabName, Toggle toggle, string label, BasePanel view = null, GameObject viewGameObject=null){
		bool isExist = false;
		for(int i=0;i<tabs.Count;i++){
			if(tabs[i].name == tabName){
				isExist = true;
				break;
			}
		}
		if(!isExist){
			tabs.Add(new Tab(){
				name = tabName,
				index = tabs.Count,
				toggle = toggle,
				parent = view != null ? view.ParentPanel : null,
				view = view,
				viewGameObject = viewGameObject
			});
			// The GameObject takes the tab name because the click handler finds its tab by
			// go.name.
			toggle.name = tabName;
			if(label != null){
				Text lab = toggle.GetComponentInChildren<Text>();
				if(lab){
					lab.text = label;
				}
			}
			// This hooks pointer clicks rather than Toggle value changes, so code that sets isOn
			// raises no tab events through this path.
			UIEventListener.Get(toggle.gameObject).onClick += OnTabToggleChange;
		}
	}

	public Tab GetTab(string tabName){
		for(int i=0;i<tabs.Count;i++){
			if(tabs[i].name == tabName){
				return tabs[i];
			}
		}
		return null;
	}

	public void VisibleTab(string tabName, bool visible){
		Tab tab = GetTab(tabName);
		if (tab == null || tab.toggle == null) {
			return;
		}
		tab.toggle.gameObject.TrySetActive(visible);
	}
	
	public void EnableTab(string tabName, bool enable, string unEnableTip = null){
		Tab tab = GetTab(tabName);
		if (tab == null || tab.toggle == null){
			return;
		}
		// Copying the normal color into the disabled color keeps a locked tab looking unchanged; a
		// click on it shows unEnableTip instead.
		if (!enable){
			ColorBlock cb = tab.toggle.colors;
			cb.disabledColor = cb.normalColor;
			tab.toggle.colors = cb;
		}
		tab.unEnableTip = unEnableTip;
		tab.toggle.interactable = enable;
	}
	
	public void ShowTab(string tabName, object[] @params = null, bool forceEvent = false){
		for(int i=0;i<tabs.Count;i++){
			if(tabs[i].name == tabName){
				ShowTab(i, @params, forceEvent);
				break;
			}
		}
	}
	
	public void ShowTab(int index, object[] @params = null, bool forceEvent = false){
		if(index >= tabs.Count){
			return;
		}

		for(int i=0;i<tabs.Count;i++){
			if(i == index){
				tabs[index].toggle.isOn = true;
				break;
			}
		}
		// The views are switched even when this tab is already current; events fire only on a
		// change or with forceEvent, onTabClick before onTabChange.
		OnTabClick(index, @params);
		if(forceEvent || curTab != tabs[index]){
			curTab = tabs[index];
			if(onTabClick != null){
				onTabClick(curTab.name);
			}
			if(onTabChange != null){
				onTabChange(curTab.name);
			}
		}
		else{
			curTab = tabs[index];
		}
	}
	
	void OnTabClick(string tab, object[] @params = null){
		for(int i=0;i<tabs.Count;i++){
			if(tabs[i].name == tab){
				OnTabClick(i, @params);
				break;
			}
		}
	}
	
	void OnTabClick(int index, object[] @params = null){
		if(index >= tabs.Count){
			return;
		}
		
		for(int i=0;i<tabs.Count;i++){
			// A tab with a parent and a view is hidden through HidePanel; one without them falls
			// back to its viewGameObject, if it has one.
			if(i != index && tabs[i].parent != null && tabs[i].view != null ){
				tabs[i].view.HidePanel();
			}
			else if(i != index && tabs[i].viewGameObject != null){
				tabs[i].viewGameObject.TrySetActive(false);
			}
		}
		
		if(tabs[index].parent != null && tabs[index].view != null ){
			tabs[index].parent.ShowView(tabs[index].view, @params); 
		}
		else if(tabs[index].viewGameObject != null){
			tabs[index].viewGameObject.TrySetActive(true);
		}
	}
	
	public void AllowSwitchOff(bool enable){
		ToggleGroup group = transform.GetComponent<ToggleGroup>();
		if(group == null){
			return;
		}
		group.allowSwitchOff = enable;
	}
	
	public void SetAllTogglesOff(){
		ToggleGroup group = transform.GetComponent<ToggleGroup>();
		if(group == null){
			return;
		}
		// Forcing allowSwitchOff lets the group accept every toggle off; both events fire with
		// each switched-off tab's name, while curTab is left as it was.
		group.allowSwitchOff = true;
		for(int i=0;i<tabs.Count;i++){
			if(tabs[i].toggle.isOn){
				tabs[i].toggle.isOn = false;
				if(onTabClick != null){
					onTabClick(tabs[i].name);
				}
				if(onTabChange != null){
					onTabChange(tabs[i].name);
				}
			}
		}
	}
	
	public void SetAllTogglesOn(bool isOn) {
		ToggleGroup group = transform.GetComponent<ToggleGroup>();
		if(group == null){
			return;
		}
		group.allowSwitchOff = true;
		for(int i=0;i<tabs.Count;i++){
            // Raises no events and leaves curTab unchanged.
            tabs[i].toggle.isOn = isOn;
        }
	}
	
	void OnTabToggleChange(GameObject go, PointerEventData pd){
		// onTabClick fires before the interactable check, so listeners also hear clicks on
		// disabled tabs.
		if(onTabClick != null){
			onTabClick(go.name);
		}
		Tab tab = GetTab(go.name);
		if(tab == null || tab.toggle == null){
			return;
		}
		if(!tab.toggle.interactable){
			TipsManager.Instance.Show(string.IsNullOrEmpty(tab.unEnableTip)?"Not available yet":tab.unEnableTip);
			return;
		}
		OnTabClick(go.name);
		if(curTab != tab){
			curTab = tab;
			if(onTabChange != null){
				onTabChange(curTab.name);
			}
		}
		else{
			curTab = tab;
		}
	}
	
	public void OnTabChange(){
		// Re-raises the event for the current tab; nothing happens before any tab has been
		// selected.
		if(onTabChange != null && curTab != null){
			onTabChange(curTab.name);
		}
	}
	
	public void OnTabClick(){
		if(onTabClick != null && curTab != null){
			onTabClick(curTab.name);
		}
	}
}
