public class p_friend
{
    public long m_iPlayerId;
    public string m_strName;
    public int m_iSex;
    public int m_iLevel;
    public bool m_bOnline;
    public bool m_isFriend;
    public int m_iHead;
}
