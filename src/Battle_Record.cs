/// <summary>
/// One player's row in a battle record: id, name, kills, deaths, score, level, camp, icon, type and
/// honor.
/// </summary>
public class Battle_Record
{
    public long m_iPlayerId;

    public string m_strName;

    public int m_iKillNum;

    public int m_iDeathNum;

    public int m_score;

    public int m_level;

    public bool m_bAlive;

    public int m_iCamp;

    public bool m_bMainRole;

    public int m_icon;

    public MemberManager.MEMBER_TYPE m_eType;

    public int m_honor;
}
