/// <summary>
/// Names of SDK functions, as SdkManager.IsSupportFunction takes them.
/// </summary>
public static class EFunctionName
{
    public const string showSpeaker = "showSpeaker";
    public const string showSpeaker2 = "showSpeaker2";
}
