using System;

/// <summary>
/// Declares no fields, so an instance holds no data.
/// </summary>
[Serializable]
public class ConfigResourceTagLine
{
}
