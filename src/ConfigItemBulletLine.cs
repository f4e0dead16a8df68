using System;

/// <summary>
/// Adds no fields: its rows hold only what ConfigItemLine declares.
/// </summary>
[Serializable]
public class ConfigItemBulletLine : ConfigItemLine
{
}
