/// <summary>
/// A GM command either fills the input for the user to send, or runs at once when picked.
/// </summary>
public enum GMItemType
{
    NORMAL,
    EXCUTE_IMMEDIATELY,
}
