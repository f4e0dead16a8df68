/// <summary>
/// Type of a scene item, as numbered in the scene item config (Type).
/// </summary>
public enum ESceneItemType
{
}
