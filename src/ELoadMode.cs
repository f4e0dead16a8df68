/// <summary>
/// Where ResourceManager loads from: Unity Resources, asset bundle files, or (Editor) the
/// project's own assets.
/// </summary>
public enum ELoadMode
{
    Resources,
    AssetBundle,
    Editor
}
