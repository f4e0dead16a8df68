/*
 * Shows a list of recommended masters with a countdown to the next refresh, and marks a row as
 * applied when the server confirms. Clicking a row's apply button stores that row's player ID in
 * the static m_index. The Toc_master_add_master reply then finds the rows whose m_id matches and
 * swaps their apply button for a text label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelRecoMaster : BasePanel
{
	#region 内部类
	public class ItemMasterApply : ItemRender
	{
		private Image m_headicon;
		private Image m_armyImg;
		private Text m_lvl;
		private Text m_name;
		private Text m_mvp;
		private Text m_ace;
		public long m_id;	// 玩家ID
		private GameObject m_apply;
		private GameObject m_text;
		private int m_goldNum;
		/// <summary>
		/// Write-only: true hides the apply button and false shows it; Awake sets it to false.
		/// </summary>
		public bool m_hasapply{
			set{
				m_apply.TrySetActive(!value);
				}
		}

		public override void Awake()
		{
			var t		= this.transform;
			m_headicon	= t.Find ("Head/icon").GetComponent< Image >();
			m_armyImg	= t.Find ("level/imgArmy").GetComponent<Image>();
			m_lvl		= t.Find ("level/Text").GetComponent< Text >();
			m_mvp		= t.Find ("info/mvp/Text").GetComponent< Text >();
			m_name		= t.Find ("info/name").GetComponent< Text >();
			m_ace		= t.Find ("info/ace/Text").GetComponent< Text >();
			m_apply		= t.Find("apply").gameObject;
			UGUIClickHandler.Get(t.Find("apply")).AddListener (SendApply);
			m_text		= t.Find("Text").gameObject;
			m_hasapply  = false;
		}
		public void changeView(){
			m_apply.TrySetActive(false);
			m_text.TrySetActive(true);
		}
		private void SendApply(GameObject target, PointerEventData data){
			// m_index is the enclosing panel's static field, so only the most recently clicked
			// row's ID is kept.
			m_index = m_id;
		}


		#region 数据处理
		protected override void OnSetData(object data )
		{
		}
		#endregion
		#region 内部
		public void SetStateImg(FRIEND_STATE m_friendState)
		{
		}
		#endregion
	}

	#endregion


	#region 界面变量
	private Text m_time;
	private DataGrid m_masterlist;
	public static long m_index;
	private float m_starttime;
	#endregion
	#region 系统接口

	public PanelRecoMaster()
	{
		SetPanelPrefabPath("UI/Master/PanelRecoMaster");

		AddPreLoadRes("UI/Master/PanelRecoMaster", EResType.UI);
		AddPreLoadRes("Atlas/Icon", EResType.Atlas);

		AddPreLoadRes("Atlas/Master", EResType.Atlas);
	}
	
	public override void Init()
	{
		// Start of the 300-second countdown shown by Update.
		m_starttime = Time.realtimeSinceStartup;
		m_time = m_tran.Find("Text").GetComponent<Text>();
		m_masterlist = m_tran.Find("List/content").gameObject.AddComponent<DataGrid>();
		m_masterlist.SetItemRender(m_tran.Find("List/content/ItemStudent").gameObject, typeof(ItemMasterApply));


	}
	
	public override void InitEvent()
	{
 		#region close
		UGUIClickHandler.Get(m_tran.Find ("close").gameObject).AddListener( (target, eventData)=>{ HidePanel(); } );
		#endregion
	}

	public override void OnBack()
	{ 
	}
	
	public override void OnDestroy()
	{}

	public override void OnHide()
	{}

	public override void OnShow()
	{}

	#region 协议处理
	void Toc_master_add_master(CDict data){
		changeView();
	}
	#endregion

	public override void Update()
	{
		// The countdown restarts every 300 seconds of real time. Example: 125.4 s elapsed gives
		// (int)174.6 = 174, so "2:54 to refresh". Seconds are not zero-padded, so 65 s left reads
		// "1:5".
		if(Time.realtimeSinceStartup - m_starttime > 300f){
			m_starttime = Time.realtimeSinceStartup;
		}
		int nowtime = (int)(300f - (Time.realtimeSinceStartup - m_starttime));
		int minute = nowtime/60;
		int second = nowtime%60;
		m_time.text = minute + ":" + second + " to refresh";
	}
	private void changeView(){
		// Every row whose m_id equals the last clicked ID switches to the applied view.
		for(int i=0;i<m_masterlist.Data.Length;i++){
			ItemMasterApply item = m_masterlist.ItemRenders[i] as ItemMasterApply;
			if(item.m_id ==m_index){
				item.changeView();
			}
		}
	}

	#endregion
}
