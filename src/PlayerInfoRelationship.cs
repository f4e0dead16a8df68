using System.Collections.Generic;

/// <summary>
/// Relationship data of the other player being viewed (otherIns, null while none is); recordId
/// keeps the ids the local player has reported.
/// </summary>
public class PlayerInfoRelationship
{
    public static PlayerInfoRelationship otherIns;
    public List<string> recordId = new List<string>();
}
