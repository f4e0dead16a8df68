/// <summary>
/// Whether a camera mode looks from the hero's eyes (FV) or from behind it (TV).
/// </summary>
public enum CameraTypes
{
    FV,
    TV,
}
