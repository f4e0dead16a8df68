/// <summary>
/// Plain data holder; roles and both names stay null until assigned.
/// </summary>
public class p_team_info
{
    public string name;
    public string corps_name;
    public int icon;
    public int logo_pannel;
    public int logo_icon;
    public int logo_color;
    public int camp;
    public int win;
    public int kill;
    public p_team_role[] roles;
}
