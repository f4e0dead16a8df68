/// <summary>
/// Load state of a ResourceItem.
/// </summary>
public enum EResItemLoadState
{
    None,
    Loading,
    Completed,
    Error
}
