/// <summary>
/// When FSoundDef randomizes the pitch: on every play (the default) or once when it starts.
/// </summary>
public enum FSoundDefRandomizationBehavior
{
    RandomizeEveryPlay,
    RandomizeWhenStarts,
}
