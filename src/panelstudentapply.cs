/*
 * Shows the list of apprentice applications and the current apprentice count out of four. The
 * count is read from PanelSubMasterReward's m_stuNum each time the panel is shown and whenever the
 * "StudentNumChange" event fires. ItemStudentApply rows cache their head, state, level and info
 * widgets and hook up refuse and apply buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelStudentApply: BasePanel
{
	#region 内部类
	
	public class ItemStudentApply : ItemRender
	{

		private Image m_headicon;
		private Image m_imgState;
		private Image m_armyImg;
		private Text m_lvl;
		private Text m_name;
		private Text m_mvp;
		private Text m_ace;
		private long  m_id;



		#region 系统接口
		public override void Awake()
		{
			// Child paths must exist in the row template; a missing child makes Find return null
			// and GetComponent throw.
			var t		= this.transform;
			m_headicon	= t.Find ("Head/icon").GetComponent< Image >();
			m_armyImg	= t.Find ("level/imgArmy").GetComponent<Image>();
			m_imgState	= t.Find ("Head/State").GetComponent< Image >();
			m_lvl		= t.Find ("level/Text").GetComponent< Text >();
			m_mvp		= t.Find ("info/mvp/Text").GetComponent< Text >();
			m_name		= t.Find ("info/name").GetComponent< Text >();
			m_ace		= t.Find ("info/ace/Text").GetComponent< Text >();
			// The refuse and apply buttons of each row are wired here, once per row instance.
			UGUIClickHandler.Get(t.Find("refuse").gameObject).AddListener(refuse);
			UGUIClickHandler.Get(t.Find("apply").gameObject).AddListener(apply);
		}
		#endregion

		private void refuse(GameObject target,PointerEventData data)
		{
		}
		private void apply(GameObject target,PointerEventData data)
		{
		}


		#region 数据处理
		protected override void OnSetData(object data )
		{}
		#endregion
		#region 内部
		public void SetStateImg(FRIEND_STATE m_friendState)
		{
		}

		#endregion
	}

	#endregion


	#region 界面变量
	private Text m_stuNum;
	private DataGrid m_applylist;
	#endregion
	#region 系统接口


	public PanelStudentApply()
	{
		SetPanelPrefabPath("UI/Master/PanelStudentApply");
		
		AddPreLoadRes("UI/Master/PanelStudentApply", EResType.UI);
		AddPreLoadRes("Atlas/Icon", EResType.Atlas);

		AddPreLoadRes("Atlas/Master", EResType.Atlas);
	}
	
	public override void Init()
	{
		m_stuNum = m_tran.Find("Text").GetComponent<Text>();
		m_applylist = m_tran.Find("List/content").gameObject.AddComponent<DataGrid>();
		m_applylist.SetItemRender(m_tran.Find("List/content/ItemStudent").gameObject, typeof(ItemStudentApply));
	}

	public void ChangeNum()
	{
		// The count comes from the PanelSubMasterReward panel through UIManager.GetPanel, with a
		// fixed maximum of 4: a count of 2 shows "Current Apprentice: 2/4".
		m_stuNum.text = "Current Apprentice: " + UIManager.GetPanel<PanelSubMasterReward>().m_stuNum.ToString() + "/4";
	}
	
	public override void InitEvent()
	{
 		#region close
		UGUIClickHandler.Get(m_tran.Find("close").gameObject).AddListener((target, eventData)=>{HidePanel();});
		#endregion

		// ChangeNum reruns whenever the apprentice count event is raised.
		AddEventListener("StudentNumChange", ChangeNum);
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
		// Refreshing on show keeps the count current even when no event has fired since the last
		// update.
		ChangeNum();
	}

	#region 协议处理
	#endregion

	public override void Update()
	{
	}

	#endregion
}
