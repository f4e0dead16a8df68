using System;

/// <summary>
/// Serializable. PanelMember buys the pack whose Associator matches its membership, and only if
/// Sell is true.
/// </summary>
[Serializable]
public class TDRecharge
{
    public int ID;
    public string Name;
    public string Icon;
    public float PlatformCost;
    public string GooglePlayId;
    public string AppStoreId;
    public int Vounch;
    public int AdditionalVounch;
    public int FirstbuyAdd;
    public int Guarantee;
    public int Associator;
    public int Recommend;
    public bool Sell;
    public bool Display;
    public bool DisplayInIOS;
}
