/// <summary>
/// Which kind of scene camera a camera mode is.
/// </summary>
public enum SceneCameraModelType
{
    Other,
    MAIN,
    BATTLE,
    Revive,
    Foucs,
    NewbieGuide,
}
