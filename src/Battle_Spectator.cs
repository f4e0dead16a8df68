/// <summary>
/// One spectator's entry: id, name, main-role flag, icon, level and camp name.
/// </summary>
public class Battle_Spectator
{
    public int m_iPlayerId;

    public string m_strName;

    public bool m_bMainRole;

    public int m_icon;

    public int m_level;

    public string m_strCampName;
}
