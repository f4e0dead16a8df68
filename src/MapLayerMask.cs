/// <summary>
/// Layer masks the scene cameras test against: the ground and buildings, the invisible walls and
/// the hero models. Read from SGameSetting once it has set up the layers.
/// </summary>
public static class MapLayerMask
{
    public static int groundMask
    {
        get { return SGameSetting.LAYER_MASK_DEFAULT | SGameSetting.LAYER_MASK_BUILDING; }
    }

    public static int invisibleWallMask
    {
        get { return SGameSetting.LAYER_MASK_AIR_WALL; }
    }

    public static int heroModelMask
    {
        get { return SGameSetting.LAYER_MASK_MAIN_PLAYER | SGameSetting.LAYER_MASK_OTHER_PLAYER | SGameSetting.LAYER_MASK_OTHER_PLAYER_FRIEND | SGameSetting.LAYER_MASK_OTHER_PLAYER_ENEMY; }
    }
}
