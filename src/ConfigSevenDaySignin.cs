/// <summary>
/// Seven-day sign-in rows with a normal and a VIP reward each, keyed by ID.
/// </summary>
public class ConfigSevenDaySigninLine
{
    public int ID;
    public string Reward;
    public string VipReward;
}

public class ConfigSevenDaySignin : ConfigBase<ConfigSevenDaySigninLine>
{
    private ConfigSevenDaySignin() : base("ID") { }
}
