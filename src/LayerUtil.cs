
/// <summary>
/// Maps weapon damage-target codes to Unity layer masks and tests single layer indices against the
/// two sides of a battle. The enemy side covers the enemy unit layer plus the enemy shield layer,
/// while the friend side covers only the friend unit layer, so friend shields never count as a
/// target. Mask getters give bit masks for casts; the Is... methods check one layer.
/// </summary>
public class LayerUtil
{
    /// <summary>
    /// How far a hit effect is moved off the surface along its normal, so it does not sink into it.
    /// </summary>
    public const float e_playFXDistance = 0.05f;

    /// <summary>
    /// isEmeny flips the viewpoint: an enemy weapon aimed at TARGET_Emeny gets the friend mask.
    /// Unknown codes give 0, a mask matching no layer.
    /// </summary>
    public static int GetWeaponUnitTargetLayerMask(int damageTarget, bool isEmeny = false)
    {
            if (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_Emeny)
            {
                if (isEmeny) { return GetFriendLayerMask(); }
                else { return GetEnemyLayerMask(); }
            }
            else if (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_Friend)
            {
                if (isEmeny) { return GetEnemyLayerMask(); }
                else { return GetFriendLayerMask(); }
            }
            else if (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_All)
            {
                return GetEnemyLayerMask() | GetFriendLayerMask();
            }

        return 0;
    }

    /// <summary>
    /// Always from the friendly viewpoint, with no isEmeny flag; unknown codes give false.
    /// </summary>
    public static bool IsWeaponUnitTargetLayer(int layer, int damageTarget)
    {
            if (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_Emeny)
            {
                return IsEnemyLayer(layer);
            }
            else if (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_Friend)
            {
                return IsFriendLayer(layer);
            }
            else if (damageTarget == (int)ENUM_DAMAGE_TARGET.TARGET_All)
            {
                return IsEnemyLayer(layer) || IsFriendLayer(layer);
            }

        return false;
    }

    public static bool IsBuildLayer(int layer)
    {
        return layer == ENUM_LAYER.Build;
    }

    public static bool IsEnemyLayer(int layer)
    {
            if (layer == ENUM_LAYER.EmenyUnit || IsEnemyShieldLayer(layer))
            {
                return true;
            }

        return false;
    }

    public static bool IsFriendLayer(int layer)
    {
            if (layer == ENUM_LAYER.FriendUnit)
            {
                return true;
            }
        return false;
    }

    public static bool IsEnemyShieldLayer(int layer)
    {
        return layer == ENUM_LAYER.EnemyShield;
    }

    public static bool IsFriendShieldLayer(int layer)
    {
        return layer == ENUM_LAYER.FriendShield;
    }

    public static int GetEnemyLayerMask()
    {
        return ENUM_LAYERMASK.EnemyLayerMask | ENUM_LAYERMASK.EnemyShieldLayerMask;
    }

    public static int GetFriendLayerMask()
    {
        return ENUM_LAYERMASK.FriendLayerMask;
    }

    public static int GetBuildingLayerMask()
    {
        return ENUM_LAYERMASK.BuildLayerMask;
    }

    /// <summary>
    /// Same as IsWeaponUnitTargetLayer, except the Grid layer is rejected first.
    /// </summary>
    public static bool IsWeaponUnitFightTargetLayer(int layer, int damageTarget)
    {
            if (layer == ENUM_LAYER.Grid)
            {
                return false;
            }
            return IsWeaponUnitTargetLayer(layer, damageTarget);
    }

    /// <summary>
    /// Neither shield mask is among the ORed terms, so shields fall outside this mask.
    /// </summary>
    public static int GetBattleInteractiveLayerMask()
    {
        return ENUM_LAYERMASK.DefaultLayerMask | ENUM_LAYERMASK.FriendLayerMask | ENUM_LAYERMASK.EnemyLayerMask | ENUM_LAYERMASK.BuildLayerMask | ENUM_LAYERMASK.OtherFightLayerMask | ENUM_LAYERMASK.Grid;
    }
}
