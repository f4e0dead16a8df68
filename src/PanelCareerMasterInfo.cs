/*
 * Shows a player's master-and-apprentice career. It takes the player id from the opening
 * parameters (or uses the local player), hides the two request buttons when that id is the local
 * player's own, and asks the server for master info. The reply, routed through
 * Toc_player_view_master_info to setData, fills in the level, title, points, icon, apprentice
 * counts and master name. The stored reply enables the view button, which requests the master's
 * career data. Both request buttons open PanelMasterVerify with a flag and the viewed player's id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 師德生涯
/// </summary>
public class PanelCareerMasterInfo : BasePanel
{
	#region 界面元素

	/// <summary>
	/// 師德等級
	/// </summary>
	private Text txt_level;

	/// <summary>
	/// 師德頭銜
	/// </summary>
	private Text txt_title;

	/// <summary>
	/// 師德點數
	/// </summary>
	private Text txt_masterPoint;

	/// <summary>
	/// 師德等級圖標
	/// </summary>
	private Image icon_master;

	/// <summary>
	/// 我的師父
	/// </summary>
	private Text txt_my_master;

	/// <summary>
	/// 徒弟數量
	/// </summary>
	private Text txt_follower;

	/// <summary>
	/// 招收數量
	/// </summary>
	private Text txt_right;

	/// <summary>
	/// 查看資料按鈕
	/// </summary>
	private Transform btn_view;

	/// <summary>
	/// 拜師按鈕
	/// </summary>
	private Transform btn_bai_shi;

	/// <summary>
	/// 收徒按鈕
	/// </summary>
	private Transform btn_shou_tu;

	#endregion

	#region 自定義成員

	/// <summary>
	/// Id of the player being viewed, set on each OnShow and passed to PanelMasterVerify by both
	/// request buttons.
	/// </summary>
	private long playerId;
	/// <summary>
	/// Last reply received; it is cleared on hide so the view button does nothing until a new reply
	/// arrives.
	/// </summary>
	private toc_player_view_master_info m_data;

	#endregion

	#region 構造函數

	public PanelCareerMasterInfo()
	{
		//prefabpath是指定prefab路徑的
		SetPanelPrefabPath("MasterInfo");
	}

	#endregion

	#region 實現父類方法

	public override void Init()
	{
		//按鈕
		txt_level = m_tran.Find("level/txt").GetComponent<Text>();
		txt_title = m_tran.Find("title/txt").GetComponent<Text>();
		txt_masterPoint = m_tran.Find("masterPoint/txt").GetComponent<Text>();
		txt_my_master = m_tran.Find("myMaster/txt").GetComponent<Text>();
		// The icon and the view button start hidden and are only shown once setData has a reply.
		icon_master = m_tran.Find("icon_master_level").GetComponent<Image>();
		icon_master.gameObject.SetActive(false);
		txt_follower = m_tran.Find("txt_follower").GetComponent<Text>();
		txt_right = m_tran.Find("txt_right").GetComponent<Text>();

		btn_view = m_tran.Find("btn_view");
		btn_view.gameObject.SetActive(false);

		btn_bai_shi = m_tran.Find("btn_bai_shi");
		btn_shou_tu = m_tran.Find("btn_shou_tu");
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(btn_view.gameObject).AddEvent(lookInfoBtnClick);

		UGUIClickHandler.Get(btn_bai_shi.gameObject).AddEvent((target, eventData) => { btn_bai_shi_click(); });

		UGUIClickHandler.Get(btn_shou_tu.gameObject).AddEvent((target, eventData) => { btn_shou_tu_click(); });
	}

	/// <summary>
	/// 查看資料按鈕觸發
	/// </summary>
	/// <param name="target"></param>
	/// <param name="eventData"></param>
	private void lookInfoBtnClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Without a reply there is no master id to ask for, so the click is ignored.
		if (m_data == null)
		{
			return;
		}
		tos_player_view_career_data proto = new tos_player_view_career_data();
		proto.player_id = m_data.master_id;

		NetClient.Send(proto);
	}

	/// <summary>
	/// 拜師按鈕被觸發
	/// </summary>
	private void btn_bai_shi_click()
	{
		// The first element, true here and false for the other button, tells PanelMasterVerify
		// which kind of request to make; the second is the viewed player's id.
		UIManager.PopPanel<PanelMasterVerify>(new object[] { true, playerId }, true);
	}

	/// <summary>
	/// 收徒按鈕被觸發
	/// </summary>
	private void btn_shou_tu_click()
	{
		UIManager.PopPanel<PanelMasterVerify>(new object[] { false, playerId }, true);
	}

	public override void OnShow()
	{
		playerId = 0;
		if (HasParams())
		{
			toc_player_view_career_data proto = m_params[0] as toc_player_view_career_data;

			this.playerId = proto.player_id;
		}
		else
		{
			this.playerId = PlayerSystem.roleId;
		}
		// The two request buttons are shown only when viewing another player, because they act on
		// the viewed id.
		if (playerId == PlayerSystem.roleId)
		{
			btn_bai_shi.gameObject.SetActive(false);
			btn_shou_tu.gameObject.SetActive(false);
		}
		else
		{
			btn_bai_shi.gameObject.SetActive(true);
			btn_shou_tu.gameObject.SetActive(true);
		}
		ReqInfo(playerId);
	}


	/// <summary>
	/// 發送獲取師德生涯資料請求
	/// </summary>
	/// <param name="playerId"></param>
	private void ReqInfo(long playerId)
	{
		// The reply is handled by Toc_player_view_master_info, which passes it to setData.
		tos_player_view_master_info proto = new tos_player_view_master_info();
		proto.player_id = playerId;

		NetClient.Send(proto);
	}

	/// <summary>
	/// 收到獲取師德生涯資料回包
	/// </summary>
	/// <param name="pro"></param>
	private void Toc_player_view_master_info(toc_player_view_master_info pro)
	{
		// Stores the reply and redraws all fields at once.
		setData(pro);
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

	public override void OnHide()
	{
		m_data = null;
    }

	#endregion

	#region 自定義方法

	/// <summary>
	/// 改變界面
	/// </summary>
	/// <param name="pro"></param>
	private void setData(toc_player_view_master_info pro)
	{
		m_data = pro;
		int masterLv = pro.master_level;
		string masterName = pro.master_name;
		bool hasMaster = pro.has_master;
		// Level 0 has no config line, so text placeholders are shown with the level-1 icon. Other
		// levels read their title from the master config and their icon by name, so level 3 uses
		// "Mastericon3".
		if (masterLv == 0)
		{
			txt_title.text = "No yet";
			txt_level.text = "No yet";
			txt_masterPoint.text = "No yet";
			//如果是0，就是未入門，那麼取等級1的圖標
			icon_master.gameObject.SetActive(true);
			ExtendFuncHelper.SetSprite(icon_master, ResourceManager.LoadSprite("Icon", "Mastericon" + 1));

		}
		else
		{
			icon_master.gameObject.SetActive(true);

			ConfigMasterLine cfg = ConfigManager.GetConfig<ConfigMaster>().GetLine(masterLv);
			txt_title.text = cfg.Title;
			txt_level.text = masterLv.ToString();
			ExtendFuncHelper.SetSprite(icon_master, ResourceManager.LoadSprite("Icon", "Mastericon" + masterLv));

			txt_masterPoint.text = pro.score.ToString();

		}

		// A count of zero or less shows the placeholder text instead of a number. txt_follower
		// takes the under-graduate count and txt_right the graduate count.
		if (pro.under_graduate_apprentice_count > 0)
		{
			txt_follower.text = pro.under_graduate_apprentice_count.ToString();
		}
		else
		{
			txt_follower.text = "No yet";
		}

		if (pro.graduate_apprentice_count > 0)
		{
			txt_right.text = pro.graduate_apprentice_count.ToString();
		}
		else
		{
			txt_right.text = "No yet";
		}

		// The view button is shown only when the player has a master, since it requests data for
		// master_id.
		if (hasMaster)
		{
			txt_my_master.text = masterName;

			btn_view.gameObject.gameObject.SetActive(true);
		}
		else
		{
			txt_my_master.text = "No yet";

			btn_view.gameObject.gameObject.SetActive(false);
		}
    }


    #endregion
}
