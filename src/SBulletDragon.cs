/// <summary>
/// Line bullet adding nothing to SBulletLine.
/// </summary>
public class SBulletDragon : SBulletLine
{
}
