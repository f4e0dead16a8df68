using System;

/// <summary>
/// Battle data read from the misc table: the heroes whose players count as benevolent
/// (ConfigMisc key "BenevolentHeroID", ids separated by commas).
/// </summary>
public class Data
{
    private static Data m_instance;

    public static Data Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Data();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The logged-in player's vouchers and level (Game.PlayerProxy's role data).
    /// </summary>
    public int vounch
    {
        get { return Game.PlayerProxy.roleData.vounch; }
    }

    public int level
    {
        get { return Game.PlayerProxy.roleData.level; }
    }

    private int[] m_benevolentHeroID;

    public int[] BenevolentHeroID
    {
        get
        {
            if (m_benevolentHeroID == null)
            {
                string value = ConfigMisc.GetValue("BenevolentHeroID");
                m_benevolentHeroID = string.IsNullOrEmpty(value) ? new int[0] : Array.ConvertAll(value.Split(','), int.Parse);
            }
            return m_benevolentHeroID;
        }
    }
}
