/// <summary>
/// How a hero model is banded (outlined): through walls, with the friendly life tint, as a
/// one-sided alpha shell, or as a shadow while planted.
/// </summary>
public enum eBandSty
{
    Xray = 1,
    HPEdge = 2,
    AlphaEdge = 3,
    PlantShadow = 4,
}
