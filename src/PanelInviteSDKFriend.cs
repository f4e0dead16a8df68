/*
 * Shows a searchable, multi-select list of SDK friends and sends them an invite through
 * SdkManager. OnShow stores the passed friend array and fills the DataGrid, which builds one
 * ItemSDKfriend row per entry. Search replaces the grid data with exact name matches and selects
 * them all. Invite joins the selected friends' id strings and sends them, then restores the full
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

//@debug
public class PanelInviteSDKFriend : BasePanel {
	
	/// <summary>
	/// Row renderer for one SDKFriendData. Awake caches the head image and name label, and
	/// OnSetData fills them each time the grid assigns data to the row.
	/// </summary>
	public class ItemSDKfriend : ItemRender{
		Image head;
		Text name;
        string friendStr = string.Empty;
        int friendid;
        bool hasbeInvited;
        public override void Awake(){
			head = transform.Find("headicon").GetComponent<Image>();
			name = transform.Find("Text").GetComponent<Text>();
		}
		
		/// <summary>
		/// Assumes data is an SDKFriendData; any other type gives a null itemdata and fails on the
		/// next line. The head sprite loads through a callback, so the image updates after this
		/// returns. The callback also clears the material.
		/// </summary>
		protected override void OnSetData (object data){
            SDKFriendData itemdata = data as SDKFriendData;
            friendid = itemdata.friendid;
            friendStr = itemdata.friendIdStr;
            name.text = itemdata.name;
			
			ResourceManager.LoadCacheSprite(itemdata.headicon, (Sprite sprite)=>{
				head.sprite = sprite;
				head.material = null;
			});
		}
	}
	
	/// <summary>
	/// The full list received in OnShow. Search filters it, and invite puts it back into the grid
	/// afterwards.
	/// </summary>
	private SDKFriendData[] m_friendArray = new SDKFriendData[0];
	/// <summary>
	/// Static, so it keeps the names of the last invited selection after this panel is gone. It is
	/// rebuilt on every invite click.
	/// </summary>
	public static string[] m_friendName = new string[0];
	
	private GameObject close;
	private DataGrid m_friendlist;
	private Text m_title;
	private Toggle m_allChooseToggle;
	private InputField m_inputCode;
	
	public PanelInviteSDKFriend()
	{
		SetPanelPrefabPath("UI/Activity/PanelInviteSDKFriend");
		
		AddPreLoadRes("UI/Activity/PanelInviteSDKFriend", EResType.UI);
		AddPreLoadRes("Atlas/Activity", EResType.Atlas);
	}
	
	public override void Init()
	{	
		// Clicking a row does not select it (useClickEvent is false), and nothing is
		// auto-selected. Selection is driven only by ShowSelectedMultiData from search and the
		// select-all toggle.
		m_friendlist = transform.Find("frame/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
		m_friendlist.SetItemRender(transform.Find("frame/ScrollDataGrid/ItemSDKFriend").gameObject, typeof(ItemSDKfriend));
		m_friendlist.autoSelectFirst = false;
		m_friendlist.useClickEvent = false;
		m_friendlist.onItemSelected += OnSelectFriend;
		
		close = transform.Find("frame/close").gameObject;
		m_allChooseToggle = transform.Find("frame/ChooseAll").GetComponent<Toggle>();
		m_title = transform.Find("frame/Title/Text").GetComponent<Text>();
		m_inputCode = transform.Find("frame/InputFieldCode").GetComponent<InputField>();
		m_inputCode.gameObject.AddComponent<InputFieldFix>();
	}
	
	public  override void InitEvent(){
		close.Click(delegate(GameObject target, PointerEventData eventData) {
			HidePanel();
		});
		
		transform.Find("frame/Search").gameObject.Click(OnClickSearch);
		transform.Find("frame/ChooseAll").gameObject.Click(OnClickAllModeToggle);
		transform.Find("frame/Invite").gameObject.Click(OnClickInvite);
	}
	
	void OnClickSearch(GameObject target, PointerEventData eventData)
	{
		   // An empty or missing input field shows a tip and leaves the grid unchanged.
		   if(m_inputCode == null || m_inputCode.text == ""){
			TipsManager.Instance.showTips("Enter friend's name");
			return;
		}
		   List<SDKFriendData> friendlist = new List<SDKFriendData>();
		 
		   foreach(SDKFriendData item in m_friendArray){
			  // Matching is exact and case-sensitive on the whole name. For example, input "Tom"
			  // matches "Tom" but not "tom" or "Tommy".
			  if(m_inputCode.text == item.name) {
					friendlist.Add(item);
				}
			}
		   if(friendlist.Count == 0){
			TipsManager.Instance.showTips("Haven't found friend");
			return;
		}
		  
		   	// The grid is replaced by the matches only, and every match is marked selected, so
		   	// clicking Invite next invites exactly the matches.
		   	m_friendlist.Data = friendlist.ToArray();
		   	m_allChooseToggle.isOn = true;
		   	m_friendlist.ShowSelectedMultiData(true);
	}
	
	void OnClickAllModeToggle(GameObject target, PointerEventData eventData){
		if(m_allChooseToggle.isOn){
			m_friendlist.ShowSelectedMultiData(true);
		}else{
			m_friendlist.ShowSelectedMultiData(false);
		}
	}
	
	void OnSelectFriend(object renderData)
	{
	}

	void OnClickInvite(GameObject target, PointerEventData eventData)
	{
		// Only the rows currently marked selected in the grid are invited.
		List<SDKFriendData> friendList = m_friendlist.SelectedMultiData<SDKFriendData>();
		
		int i =0;
		m_friendName = new string[friendList.Count];
		foreach(SDKFriendData item in friendList){
			m_friendName[i] = item.name;
			i++;
		}
		if(m_friendName.Length>0){
			string str = "";
			foreach(SDKFriendData item in friendList){
			// Each id is followed by '#'. For ids "a" and "b" this builds "a#b#", and the next
			// step drops the final '#' to send "a#b".
			str = string.Format("{0}{1}#", str, item.friendIdStr);
			}
			if(str != null)
			{
				str = str.Remove(str.Length-1,1);
				SdkManager.InviteFriend(str);
				TipsManager.Instance.showTips("Invitation sent");
			}
		
			
		}else{
			TipsManager.Instance.showTips("Haven't selected friend");
		}
		
		// The full list is restored whether or not anything was sent, which also undoes a search
		// filter.
		m_friendlist.Data = m_friendArray;
	}

	public override void OnBack()
	{
	}
	
	public override void OnDestroy()
	{
	}
	
	public override void OnHide()
	{
	}
	
	public override void OnShow()
	{
		if (HasParams(1))
        {
            // The whole m_params array is cast to SDKFriendData[]. The panel must therefore be
            // shown with an SDKFriendData[] as its parameter array, or the grid gets null. The
            // same array becomes m_friendArray.
            m_friendlist.Data = m_params as SDKFriendData[];
            SDKFriendData[] temp = m_params as SDKFriendData[];
			m_friendArray = new SDKFriendData[temp.Length];
			m_friendArray = temp;
        }
	}

	public override void Update()
	{
	}
}
