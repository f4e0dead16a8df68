/// <summary>
/// Layout a CDict was made with (CDict.Format).
/// </summary>
public enum CDictFormat
{
    Horizontal,
    Vertical
}
