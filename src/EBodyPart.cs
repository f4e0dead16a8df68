/// <summary>
/// Indexes of a hero's life parts in HeroData.lifeInfo (health, armour, added armour, shield,
/// other), under the body part names the code uses for them.
/// </summary>
public enum EBodyPart
{
    Head = 0,
    LeftHand = 1,
    RightHand = 2,
    LeftFoot = 3,
    RightFoot = 4,
}
