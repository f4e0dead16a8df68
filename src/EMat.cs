/// <summary>
/// Hit material of a scene item or body part, as numbered in the scene item config (Material);
/// 7 and 8 are the hero's own head and body, which bullets treat apart from scene materials.
/// </summary>
public enum EMat
{
    EMtat_Head = 7,
    EMtat_Self = 8,
}
