using System;

[Serializable]
public class ConfigEventWelfareLine
{
    /// <summary>
    /// Serializable: the field names and types are the row's stored form.
    /// </summary>
    public int Id;
    public int[] Condition;
    public ItemInfo[] Item;
    public int Sign;
    public int Times;
}
