/*
 * Declares the newcomer fourteen-day sign-in row and its table. The static getShowRewards method
 * reads the loaded table through ConfigManager and keeps the rows meant for display.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigNewerFourteenDaysSignInLine
{
    public int ID;
    public int SortId;
    public string Reward;
    public string Name;
}

public class ConfigNewerFourteenDaysSignIn : ConfigBase<ConfigNewerFourteenDaysSignInLine> {
    private ConfigNewerFourteenDaysSignIn() : base("ID")
    {
    }

    /// <summary>
    /// Keeps rows with a positive SortId, in array order and without sorting by SortId. Rows whose
    /// SortId is 0 or negative are left out, so the list can be shorter than the table.
    /// </summary>
    public static List<ConfigNewerFourteenDaysSignInLine> getShowRewards()
    {
        List<ConfigNewerFourteenDaysSignInLine> list = new List<ConfigNewerFourteenDaysSignInLine>();
        ConfigNewerFourteenDaysSignInLine[] lineArray = ConfigManager.GetConfig<ConfigNewerFourteenDaysSignIn>().m_dataArr;
        for (int i = 0; i < lineArray.Length; i++)
        {
            ConfigNewerFourteenDaysSignInLine line = lineArray[i];
            if (line.SortId > 0)
            {
                list.Add(line);
            }
        }
        return list;
    }
}
