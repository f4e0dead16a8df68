/*
 * Declares the serializable mall advertisement row and its table, which is built with the key name
 * "ID".
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigMallAdvLine
{
    public int ID;
    public string AdImg;
    public string AdName;
    public string GoToPanel;
}

public class ConfigMallAdv : ConfigBase<ConfigMallAdvLine> {
    private ConfigMallAdv() : base("ID")
    {
    }
}
