using System;

/// <summary>
/// One on/off switch of a game system, by name.
/// </summary>
[Serializable]
public class ConfigSystemSwitchLine
{
    public string Name;
    public bool Open;
}
