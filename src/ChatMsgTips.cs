/// <summary>
/// Holds the channel, sender, message, audio flag and area for one chat tip.
/// </summary>
public class ChatMsgTips
{
	public CHAT_CHANNEL m_eChannel;

	public string m_strName;

	public string m_strChatMsg;

	public 졶.젘 m_rcd;

	public bool m_is_audio;

	public string m_area;

	public int m_heroType;
}
