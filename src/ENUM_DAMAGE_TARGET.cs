/// <summary>
/// Whom a bullet hurts (ConfigBulletLine.DamageTarget): its own side, the enemy, or both.
/// </summary>
public enum ENUM_DAMAGE_TARGET
{
    TARGET_Friend = 0,
    TARGET_Emeny = 1,
    TARGET_All = 2,
}
