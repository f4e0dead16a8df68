/*
 * Holds one chat entry: the sender's id, area, head, VIP level, head frame, name, text or audio
 * payload, channel, sex and member type.
 */
using UnityEngine;

public class ChatRecord
{
	public long m_iPlayerId;

	public string m_area = "";

	public int m_iHead;

	public int vip_level;

	public int head_frame_id;	//	Головная рамка

	public string m_strName;

	public string m_strChatInfo;

	public p_audio_chat m_audio;

	public bool m_isMyself;

	public CHAT_CHANNEL m_eChannel;

	public 졶.젘 m_playerRcd;

	public int m_iSex;

	public MemberManager.MEMBER_TYPE m_eMrbType;

	public int m_heroType;
}
