/// <summary>
/// Kind of an attack/defend target point; the names match the map's point markers (Type/&lt;name&gt;).
/// </summary>
public enum ADPointType
{
    none,
    point,
    area,
    car,
}
