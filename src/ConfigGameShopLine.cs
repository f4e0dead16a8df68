using System;

/// <summary>
/// Serializable: renaming a field changes the name it is stored under.
/// </summary>
[Serializable]
public class ConfigGameShopLine
{
    public int ShopId;
    public string GameType;
    public int Type;
    public int Param;
    public int Sort;
}
