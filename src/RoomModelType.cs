/// <summary>
/// What an entry of the room's drop list picks: the game rule, the mode under it, or the map.
/// </summary>
public enum RoomModelType
{
    Rule,
    Model,
    Map,
}
