/// <summary>
/// Names of the layers UI objects are drawn on.
/// </summary>
public static class UIMaskLayer
{
    public const string UI = "UI";
}
