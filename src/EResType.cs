/// <summary>
/// Kind of a resource loaded through ResourceManager.
/// </summary>
public enum EResType
{
    None,
    UI,
    Atlas,
    Shader,
    Battle,
    Material,
    UIEffect,
    Text,
    Font,
    Scene,
    RenderTexture,
    Model,
    Texture,
    Config,
    Audio,
    AnimatorController
}
