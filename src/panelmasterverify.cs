/*
 * Collects a message and sends an application to become a player's apprentice or to recruit that
 * player as an apprentice. OnShow reads the mode and target player ID from its parameters, sets
 * the title and placeholder, and clears the input. OK sends the typed text, or the placeholder
 * text if the box is empty, then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class PanelMasterVerify : BasePanel
{
	#region 界面组件变量
	private RectTransform m_rectTransInput = null;

	private InputField m_inputTxt = null;
	private Text m_inputDefaultText = null;
	private Text m_titleText = null;
	#endregion

	#region 系统接口
	/// <summary>
	/// Target player ID, taken from m_params[1] in OnShow.
	/// </summary>
	private long m_player_id;
	private bool m_isMaster = true; //判断是否向导师申请
	public PanelMasterVerify()
	{
		SetPanelPrefabPath("UI/Master/PanelMasterVerify");
		
		AddPreLoadRes("UI/Master/PanelMasterVerify", EResType.UI);
		AddPreLoadRes("Atlas/Common2", EResType.Atlas);
	}
	
	public override void Init()
	{
		m_titleText = m_tran.Find("titleText").GetComponent<Text>();
		m_inputDefaultText	= m_tran.Find("InputField/Placeholder").GetComponent< Text >();
		m_inputTxt					= m_tran.Find("InputField").GetComponent< InputField >();
		m_inputTxt.gameObject.AddComponent< InputFieldFix >();
	}
	
	public override void InitEvent()
	{
		 
		UGUIClickHandler.Get(m_tran.Find("btnClose"), "WeakChoose").AddListener( (target, eventData)=>{ HidePanel(); } );
		UGUIClickHandler.Get(m_tran.Find("btnOK")).AddListener( OnClickOK );
		UGUIClickHandler.Get(m_tran.Find("InputField")).AddListener( OnClickInput );
	}
	
	public override void OnShow()
	{
		if(HasParams(1))
		{
			// Parameters must come as a bool then a long; other types make the casts throw
			// InvalidCastException.
			m_isMaster		= (bool)m_params[0];
			m_player_id		= (long)m_params[1];
		}
		m_titleText.text = m_isMaster ? "Verification" : "Apprentice recruitment verification";
		m_inputDefaultText.text = m_isMaster ? "Help me. I will be a good apprentice." : "Hello. Be my apprentice and I can help you much more.";
		// Cleared on every show so an earlier message is not sent again.
		m_inputTxt.text			= "";
	}
	public override void OnDestroy()
	{
		UGUIClickHandler.Get(m_tran.Find("InputField")).RemoveListener(OnClickInput);
	}
	
	public override void OnBack()
	{}

	public override void OnHide()
	{}

	public override void Update()
	{}
	#endregion

	#region 界面事件
	// 发送验证信息
	private void OnClickOK(GameObject target, PointerEventData eventData)
	{
		string str = m_inputTxt.text;
		// An empty box sends the placeholder, which is the default message for the current mode.
		if(string.IsNullOrEmpty(str))
		{
			str = m_inputDefaultText.text;
		}

		if(m_isMaster)
		{
			MasterManager.Send_tos_master_apply_master(m_player_id, str);
			// Only the application to a tutor shows a confirmation tip; the recruit request does
			// not.
			TipsManager.Instance.ShowTips("Successfully apply for tutor", default(Vector4), default(Vector2), 3, 1f);
		}
		else
		{
			MasterManager.Send_tos_master_apply_apprentice(m_player_id, str);
		}
		HidePanel();
	}

	// 改变输入框的位置
	private void OnClickInput(GameObject target, PointerEventData eventData)
	{
		// Same once-only caret re-anchoring as the other input panels: once cached, the block is
		// skipped; a failed lookup retries on the next click.
		if (m_rectTransInput == null)
		{
			if (m_tran == null)
			{
				return;
			}
			m_rectTransInput = m_tran.Find ("InputField/InputField Input Caret") as RectTransform;
			Vector2 anchor = new Vector2(0.5f, 0.5f);
			if (m_rectTransInput == null)
			{
				return;
			}

			m_rectTransInput.anchorMin = anchor;
			m_rectTransInput.anchorMax = anchor;
			Vector2 pos = m_rectTransInput.anchoredPosition;
			m_rectTransInput.anchoredPosition = pos;
		}
	}

	#endregion
}
