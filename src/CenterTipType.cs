/// <summary>
/// What a center tip shows: a text or a sprite.
/// </summary>
public enum CenterTipType
{
    Text,
    Image,
}
