namespace 졶
{
	/// <summary>
	/// A player as the chat lists show them (sender, friend, recent contact).
	/// </summary>
	public class 젘
	{
		public long m_iPlayerId;
		public string m_strName;
		public int m_iSex;
		public int m_iLevel;
		public int m_iHead;
		public bool m_bOnline;
		public bool m_isFriend;
		public string m_area = "";
		public bool m_bHasMsg;
		public bool m_bHasOfflineMsg;

		/// <summary>
		/// Area and message flags are not touched here and keep whatever they held before.
		/// </summary>
		public void Init(p_friend_data data)
		{
			m_iPlayerId = data.player_id;
			m_strName = data.name;
			m_iSex = data.sex;
			m_iLevel = data.level;
			m_iHead = data.icon;
			// Only a zero handle counts as offline.
			m_bOnline = data.handle != 0;
			m_isFriend = true;
		}

		public void Clone(젘 other)
		{
			m_iPlayerId = other.m_iPlayerId;
			m_strName = other.m_strName;
			m_iSex = other.m_iSex;
			m_iLevel = other.m_iLevel;
			m_iHead = other.m_iHead;
			m_bOnline = other.m_bOnline;
			m_isFriend = other.m_isFriend;
			m_area = other.m_area;
			m_bHasMsg = other.m_bHasMsg;
			m_bHasOfflineMsg = other.m_bHasOfflineMsg;
		}
	}
}
