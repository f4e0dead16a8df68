using UnityEngine;

/// <summary>
/// The layers battle code sorts hit objects by; most are SGameSetting's, the rest are looked up by
/// name (with a spare layer when the name is not set up).
/// </summary>
public static class ENUM_LAYER
{
    public static int Build { get { return SGameSetting.LAYER_VALUE_BUILDING; } }

    public static int EmenyUnit { get { return SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY; } }

    public static int FriendUnit { get { return SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND; } }

    public static int EnemyShield { get { return SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY_SHIELD; } }

    public static int FriendShield { get { return ByName("OtherPlayer_Friend_Shield", 28); } }

    public static int Grid { get { return ByName("Grid", 30); } }

    private static int ByName(string name, int spare)
    {
        int layer = LayerMask.NameToLayer(name);
        return layer < 0 ? spare : layer;
    }
}
