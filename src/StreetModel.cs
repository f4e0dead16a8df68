/*
 * Copies the street mode group lines from ConfigStreetModeGroup into a static list, replacing the
 * previous list each time InitStreetModel runs.
 */
using System.Collections.Generic;

public class StreetModel
{
    public static List<ConfigStreetModeGroupLine> m_groupModes = new List<ConfigStreetModeGroupLine>();
    

    public static void InitStreetModel()
    {
        ConfigStreetModeGroup configStreetModeGroup = ConfigManager.GetConfig<ConfigStreetModeGroup>();
        m_groupModes = new List<ConfigStreetModeGroupLine>(configStreetModeGroup.m_dataArr);
    }
}
