using System;

/// <summary>
/// Serializable, so serializers that need the attribute can fill its public fields.
/// </summary>
[Serializable]
public class TDGameDrop
{
    public int ID;
    public string GameType;
    public int DropId;
}
