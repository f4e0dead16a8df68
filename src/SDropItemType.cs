/// <summary>
/// Kind of a drop item (SDropBase.DropItemType).
/// </summary>
public enum SDropItemType
{
    Empty,
    BloodBag,
}
