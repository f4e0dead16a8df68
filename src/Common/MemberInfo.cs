namespace Common {
    /// <summary>
    /// A corps member as the member menu shows them.
    /// </summary>
    public class MemberInfo {
        public long m_iPlayerId;
        public string m_strName;
        public int m_iSex;
        public int m_iLevel;
        public int m_iHead;
        public bool m_isFriend;
        public bool m_bOnline;
    }
}
