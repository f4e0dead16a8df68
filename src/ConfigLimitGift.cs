/*
 * Limited gift table with string Id, a gift name and a GiftList string.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigLimitGiftLine
{
    public string Id;
    public string GiftName;
    public string GiftList;
}

public class ConfigLimitGift:ConfigBase<ConfigLimitGiftLine>
{
    public ConfigLimitGift() : base("Id") { }
    
}
