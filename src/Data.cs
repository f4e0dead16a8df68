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
