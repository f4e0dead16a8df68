/*
 * Fills one row of a battle record list from a Battle_Record: head icon, display name, kills and
 * deaths, score, and a status icon shown when the player is not alive. Awake caches the child
 * components by path, so it must run before OnSetData. ShowVoteBtn toggles the vote button that
 * Awake hides.
 */
using UnityEngine;
using UnityEngine.UI;


public class ItemBattleRecord : ItemRender
{
	private Battle_Record m_data;
	private int m_iId;
	private Image m_imgHead;
	private Text m_txtName;
	private Text m_txtDesc;
	private Text m_txtScore;
	private Image m_imgStatus;
	private GameObject m_pVoteBtn;
	private Image m_vip;
	private GameObject m_pVip;
	private GameObject m_pName;
	/// <summary>
	/// The default argument hides the button, and the null check covers calls made before Awake has
	/// found it.
	/// </summary>
	public void ShowVoteBtn(bool isShow = false)
	{
		if (m_pVoteBtn != null)
			m_pVoteBtn.TrySetActive(isShow);
	}
	public override void Awake()
	{
		m_imgHead = transform.Find("head_icon").GetComponent<Image>();
		m_txtName = transform.Find("name/name_txt").GetComponent<Text>();
		m_txtDesc = transform.Find("desc_txt").GetComponent<Text>();
		m_txtScore = transform.Find("score_txt").GetComponent<Text>();
		m_imgStatus = transform.Find("status_ico").GetComponent<Image>();

		m_pVoteBtn = transform.Find("vote_btn").gameObject;
		m_pVoteBtn.TrySetActive(false);
		//VIP
		m_vip = transform.Find("name/vip").GetComponent<Image>();
		m_pVip = transform.Find("name/vip").gameObject;
		m_pName = transform.Find("name/name_txt").gameObject;
	}

	protected override void OnSetData(object data)
	{
		m_data = data as Battle_Record;
		// Data that is not a Battle_Record leaves the row's previous contents in place.
		if (m_data == null)
			return;
		// The own player's row is green; otherwise the colour is chosen by m_iId, with 1, 2 and
		// any other value each getting a different colour.
		if (m_data.m_bMainRole)
		{
			m_txtName.color = new Color(0f, 1f, 0f);
			m_txtDesc.color = new Color(0f, 1f, 0f);
			m_txtScore.color = new Color(0f, 1f, 0f);
		}
		else if (m_iId == 1)
		{
			m_txtName.color = new Color(1f, 0.86f, 0.73f);
			m_txtDesc.color = new Color(1f, 0.86f, 0.73f);
			m_txtScore.color = new Color(1f, 0.86f, 0.73f);
		}
		else if (m_iId == 2)
		{
			m_txtName.color = new Color(0.82f, 0.91f, 1f);
			m_txtDesc.color = new Color(0.82f, 0.91f, 1f);
			m_txtScore.color = new Color(0.82f, 0.91f, 1f);
		}
		else
		{
			m_txtName.color = new Color(0.87f, 0.87f, 0.87f);
			m_txtDesc.color = new Color(0.87f, 0.87f, 0.87f);
			m_txtScore.color = new Color(0.87f, 0.87f, 0.87f);
		}

		m_imgHead.SetSprite(ResourceManager.LoadRoleIcon(m_data.m_icon, m_data.m_iCamp));
		m_imgStatus.gameObject.TrySetActive(!m_data.m_bAlive);
		m_txtName.text = (Game.PlayerProxy.GetDisplayName(m_data.m_strName, m_data.m_iPlayerId));
		// Example: 5 kills and 2 deaths show "5/2".
		m_txtDesc.text = m_data.m_iKillNum + "/" + m_data.m_iDeathNum;
		m_txtScore.text = m_data.m_score.ToString();
		m_pVip.TrySetActive(false); //屏蔽VIP
	}

}
