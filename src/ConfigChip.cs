/*
 * Holds the chip sheets: attribute display, crystal costs, crystal yields, strengthening results
 * and suits. Attributes are keyed by Id. The cost, crystal, strengthen and suit tables pass an
 * empty key name and are searched by scanning m_dataArr for matching star, level and colour. Those
 * scans return 0 or null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[Serializable]
public class ConfigChipAttrLine
{
    public int Id;

    public bool IsPercent;

    public string PropId;

    public int Star;

    public float[] Strengthen;

    public string DispName;

    public float DispFactor;

    public string TitleName;
}

public class ConfigChipAttr : ConfigBase<ConfigChipAttrLine>
{
    /// <summary>
    /// Cache from PropId to the format specifier inside DispName. It is built on the first
    /// GetFormat call and never rebuilt afterwards.
    /// </summary>
    private Dictionary<string, string> m_chipAttrFormatDic;
    private ConfigChipAttr() : base("Id")
    {
    }

    /// <summary>
    /// Builds the cache lazily, then looks up propName with "" passed as the default.
    /// </summary>
    public string GetFormat(string propName)
    {

        if (m_chipAttrFormatDic == null)
        {
            // Captures the text between "{0:" and "}". For example, "Atk {0:0.0}" yields "0.0". If
            // nothing matches, "" is stored.
            var regex = new Regex("{0:(.*?)}");
            m_chipAttrFormatDic = new Dictionary<string, string>();
            for (var i = 0; i < m_dataArr.Length; ++i)
            {
                var data = m_dataArr[i];
                // When several rows share a PropId, the first one in sheet order sets the format
                // and the later ones are skipped.
                if (!m_chipAttrFormatDic.ContainsKey(data.PropId))
                {
                    var match = regex.Match(data.DispName);
                    if (match.Success)
                    {
                        m_chipAttrFormatDic.Add(data.PropId, match.Groups[1].Value);
                    }
                    else
                    {
                        m_chipAttrFormatDic.Add(data.PropId, "");
                    }
                }
            }
        }

        return m_chipAttrFormatDic.GetValue(propName, "");
    }
 
}

[Serializable]
public class ConfigChipCostLine
{
	public int Id;

	public int Star;

	public int Level;

	public int Crystal;
}

public class ConfigChipCost : ConfigBase<ConfigChipCostLine>
{

    private ConfigChipCost() : base("")
	{
	}

	/// <summary>
	/// Looks up the row with the exact star and level. It returns 0 when none matches, which
	/// callers cannot tell apart from a row whose cost is 0.
	/// </summary>
	public int GetCrystalCost(int star, int lv)
	{
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Star == star && m_dataArr[i].Level == lv)
            {
                return m_dataArr[i].Crystal;
            }
        }
        return 0;
    }
}

[Serializable]
public class ConfigChipCrystalLine
{
	public int Id;

	public int Star;

	public int Level;

	public int Color;

	public int Crystals;
}

public class ConfigChipCrystal : ConfigBase<ConfigChipCrystalLine>
{

    private ConfigChipCrystal() : base("")
	{
	}

	/// <summary>
	/// All three of star, level and colour must match. It returns 0 when no row does.
	/// </summary>
	public int GetCrystal(int star, int lv, int color)
	{
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Star == star && m_dataArr[i].Level == lv && m_dataArr[i].Color == color)
            {
                return m_dataArr[i].Crystals;
            }
        }
        return 0;
    }
}

[Serializable]
public class ConfigChipStrengthenAttrLine
{
	public int ID;

	public int Level;

	public int CurColor;

	public int StrengthenColor;

	public int NewAttr;

	public int StrengthenAttr;
}

public class ConfigChipStrengthenAttr : ConfigBase<ConfigChipStrengthenAttrLine>
{
	private ConfigChipStrengthenAttr() : base("")
	{
	}

	public ConfigChipStrengthenAttrLine Get(int lv, int color)
	{
        // Looks up the row for the next level. For example, lv 3 with colour c finds Level 4 and
        // CurColor c, or null.
        lv++;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Level == lv && m_dataArr[i].CurColor == color)
            {
                return m_dataArr[i];
            }
        }
        return null;
    }
}

[Serializable]
public class ConfigChipStrengthenCrystalLine
{
	public int ID;

	public int Star;

	public int Level;

	public int Crystal;
}

public class ConfigChipStrengthenCrystal : ConfigBase<ConfigChipStrengthenCrystalLine>
{
	private ConfigChipStrengthenCrystal() : base("")
	{
	}

	public int GetCrystalCost(int star, int lv)
	{
        // Uses the level after lv, as Get does. For example, star 2 and lv 5 read the Star 2,
        // Level 6 row, or return 0 when that row is missing.
        lv++;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Star == star && m_dataArr[i].Level == lv)
            {
                return m_dataArr[i].Crystal;
            }
        }
        return 0;
    }
}

[Serializable]
public class ConfigChipSuitLine
{
	public int ID;

	public int Typ;

	public int Suit;

	public AttrInfo[] Attr;

	public string DispName;
}

public class ConfigChipSuit : ConfigBase<ConfigChipSuitLine>
{
    private ConfigChipSuit() : base("")
	{
	}
}
