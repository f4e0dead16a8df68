/// <summary>
/// Masks of the layers in ENUM_LAYER, for casting rays at them.
/// </summary>
public static class ENUM_LAYERMASK
{
    public static int DefaultLayerMask { get { return SGameSetting.LAYER_MASK_DEFAULT; } }

    public static int BuildLayerMask { get { return SGameSetting.LAYER_MASK_BUILDING; } }

    public static int EnemyLayerMask { get { return SGameSetting.LAYER_MASK_OTHER_PLAYER_ENEMY; } }

    public static int EnemyShieldLayerMask { get { return SGameSetting.LAYER_MASK_OTHER_PLAYER_ENEMY_SHIELD; } }

    public static int FriendLayerMask { get { return SGameSetting.LAYER_MASK_OTHER_PLAYER_FRIEND; } }

    /// <summary>The other players' common layer.</summary>
    public static int OtherFightLayerMask { get { return SGameSetting.LAYER_MASK_OTHER_PLAYER; } }

    public static int Grid { get { return 1 << ENUM_LAYER.Grid; } }
}
