using System;
using UnityEngine;

[Serializable]
public class ConfigDoubleHitsLine
{
	public int Level;

	public int DoubleHits;

	public int Exp;

	/// <summary>
	/// 由于Dota新增双倍击杀buff
	/// </summary>
	public int Buff;

	public int Cd;

	public string DispMsg;

	public string DispMsgPVE;

	public string Effect;

}

public class ConfigDoubleHits : ConfigBase<ConfigDoubleHitsLine>
{

    private ConfigDoubleHits() : base("")
    {
    }

    /// <summary>
    /// Reads the shared instance's rows rather than this instance's own. Returns the first row
    /// whose threshold is greater than hits; past every threshold it falls back to the last row.
    /// An empty sheet yields null.
    /// </summary>
    public ConfigDoubleHitsLine Get(int hits)
    {
        ConfigDoubleHitsLine[] array = ConfigManager.GetConfig<ConfigDoubleHits>().m_dataArr;
        for (int j = 0; j < array.Length; j++)
        {
            if (hits < array[j].DoubleHits)
            {
                return array[j];
            }
        }
        if (array.Length <= 0)
        {
            return null;
        }
        return array[array.Length - 1];
    }
}
