/// <summary>
/// Random role names made of a first, second and third part, each taken from a random row of
/// ConfigRoleName (as PanelRoleSelect composes them).
/// </summary>
public static class PinyinGen
{
    public static string GetName()
    {
        ConfigRoleName config = ConfigManager.GetConfig<ConfigRoleName>();
        if (config == null || config.m_dataArr == null || config.m_dataArr.Length == 0)
            return "Player" + UnityEngine.Random.Range(1000, 10000);
        ConfigRoleNameLine[] rows = config.m_dataArr;
        return rows[UnityEngine.Random.Range(0, rows.Length)].firstName
            + rows[UnityEngine.Random.Range(0, rows.Length)].secondName
            + rows[UnityEngine.Random.Range(0, rows.Length)].thirdName;
    }
}
