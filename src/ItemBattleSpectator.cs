/*
 * Fills one row of a spectator list from a Battle_Spectator: head icon, army-level icon and "LV."
 * text, display name and camp name. Awake caches the child components by path. OnSetData resets
 * the row to state 0 through SetIdState before choosing text colours, and SetIdState swaps
 * background sprites only when the state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBattleSpectator : ItemRender
{
	private Battle_Spectator m_data;
	private int m_iId;

	private Image m_imgBG;
	private Image m_imgHeadBG;
	private Image m_imgHead;
	private Image m_imgJunXian;
	private Text m_txtJunXian;
	private Text m_txtName;
	private Text m_txtDesc;
	private Image m_vip;
	private GameObject m_pVip;
	private GameObject m_pName;

	public override void Awake()
	{
		m_imgBG = transform.Find("item_bg").GetComponent<Image>();
		m_imgHeadBG = transform.Find("head_bg").GetComponent<Image>();
		m_imgHead = transform.Find("head_icon").GetComponent<Image>();
		m_imgJunXian = transform.Find("junxian/Icon").GetComponent<Image>();
		m_txtJunXian = transform.Find("junxian/Text").GetComponent<Text>();
		m_txtName = transform.Find("name/name_txt").GetComponent<Text>();
		m_txtDesc = transform.Find("desc_txt").GetComponent<Text>();
		m_vip = transform.Find("name/vip").GetComponent<Image>();
		m_pVip = transform.Find("name/vip").gameObject;
		m_pName = transform.Find("name/name_txt").gameObject;
	}

	protected override void OnSetData(object data)
	{
		m_data = data as Battle_Spectator;
		if (m_data == null)
			return;
		// Resets the state to 0 before the colours below are chosen from it.
		SetIdState(0);
		if (m_data.m_bMainRole)
		{
			m_txtName.color = new Color(0f, 1f, 0f);
			m_txtDesc.color = new Color(0f, 1f, 0f);
		}
		else if (m_iId == 1)
		{
			m_txtName.color = new Color(1f, 0.86f, 0.73f);
			m_txtDesc.color = new Color(1f, 0.86f, 0.73f);
		}
		else if (m_iId == 2)
		{
			m_txtName.color = new Color(0.82f, 0.91f, 1f);
			m_txtDesc.color = new Color(0.82f, 0.91f, 1f);
		}
		else
		{
			m_txtName.color = new Color(0.87f, 0.87f, 0.87f);
			m_txtDesc.color = new Color(0.87f, 0.87f, 0.87f);
		}
		// The icon is loaded with camp 0 rather than a camp taken from the data.
		m_imgHead.SetSprite(ResourceManager.LoadRoleIcon(m_data.m_icon, 0));
		m_imgJunXian.SetSprite(ResourceManager.LoadArmyIcon(m_data.m_level));
		// Example: level 12 shows "LV.12".
		m_txtJunXian.text = ("LV." + m_data.m_level);
		m_txtName.text = Game.PlayerProxy.GetDisplayName(m_data.m_strName, (long)m_data.m_iPlayerId);
		m_txtDesc.text = (m_data.m_strCampName);
		//VIP
		m_pVip.TrySetActive(false); //屏蔽VIP
	}

	/// <param name="type">无自己0 己方1 敌方2</param>
	private void SetIdState(int type = -1)
	{
		// Returns early when the state is unchanged, so rows already in that state skip the sprite
		// loads.
		if (m_iId == type)
			return;
		m_iId = type;

		if (m_iId == 1)
		{
			m_imgBG.SetSprite(ResourceManager.LoadSprite("Setting", "record_item_bg_1"));
			m_imgHeadBG.SetSprite(ResourceManager.LoadSprite("Setting", "record_avatar_bg_1"));
		}
		else if (m_iId == 2)
		{
			m_imgBG.SetSprite(ResourceManager.LoadSprite("Setting", "record_item_bg_2"));
			m_imgHeadBG.SetSprite(ResourceManager.LoadSprite("Setting", "record_avatar_bg_1"));
		}
		else
		{
			// State 0 and any other value only change the row background; the head background
			// keeps whatever sprite it last had.
			m_imgBG.SetSprite(ResourceManager.LoadSprite("Setting", "record_item_bg_0"));
		}
	}
}
