/// <summary>
/// The seven-day sign-in row of a day (1 the first).
/// </summary>
public partial class SevenDayRewardCache
{
    static ConfigSevenDaySigninLine GetConfigByID(int day)
    {
        return ConfigManager.GetConfig<ConfigSevenDaySignin>().GetLine(day);
    }
}
