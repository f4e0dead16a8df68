using System;

[Serializable]
public class ConfigExchangeLine
{
    /// <summary>
    /// Serializable: renaming a field changes the name it is stored under.
    /// </summary>
    public int Id;
    public int Type;
    public int Condition;
    public ItemInfo[] Item;
    public int Times;
    public string ExchangeIcon;
}
