using UnityEngine;

/// <summary>
/// Layers the battle scene sets up (which layers collide, what rays hit), by the layer names of
/// the scene; GroundMask is what the ground rays hit, CastHeight how far above a point they start.
/// </summary>
public static class Constant
{
    /// <summary>
    /// These are read once, when the class is first used. NameToLayer gives -1 for a name the
    /// project has no layer for. Ignore Raycast is Unity's built-in layer 2.
    /// </summary>
    public static readonly int IgnoreRaycast = LayerMask.NameToLayer("Ignore Raycast");
    /// <summary>
    /// The names come from SGameSetting constants. Changing those strings changes which layer is
    /// found here.
    /// </summary>
    public static readonly int UILayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_UI);
    public static readonly int HideLayer = LayerMask.NameToLayer("Hide");
    public static readonly int MapLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_BUILDING);
    public static readonly int AirWall = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_AIR_WALL);
    public static readonly int SkyboxLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_SKYBOX);
    public static readonly int BulletLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_BULLET);
    public static readonly int MainPlayerLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER);
    public static readonly int PlayerLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_OTHER_PLAYER);
    public static readonly int HeroLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_OTHER_PLAYER_FRIEND);
    public static readonly int EnemyLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_OTHER_PLAYER_ENEMY);
    public static readonly int LocalEnemyLayer = LayerMask.NameToLayer(SGameSetting.LAYER_NAME_MAIN_PLAYER_ENEMY);
    public static readonly int WallLayer = LayerMask.NameToLayer("Wall");
    public static readonly int RecalBoxLayer = LayerMask.NameToLayer("RecalBox");
    public static readonly int MiniMap = LayerMask.NameToLayer("MiniMap");
    public static readonly int HitLayer = LayerMask.NameToLayer("Hit");
    public static readonly int AudioLayer = LayerMask.NameToLayer("Audio");
    public static readonly int FireLayer = LayerMask.NameToLayer("Fire");
    public static readonly int SightLayer = LayerMask.NameToLayer("Sight");
    public static readonly int LadderLayer = LayerMask.NameToLayer("Ladder");
    public static readonly int HideMapLayer = LayerMask.NameToLayer("HideMap");
    public static readonly int HeroCenter = LayerMask.NameToLayer("HeroCenter");
    public static readonly int FaceMainPlayerLayer = LayerMask.NameToLayer("FaceMainPlayer");
    public static readonly int BlockFxRayLayer = LayerMask.NameToLayer("BlockFxRay");
    public static readonly int AnimUnitLayer = LayerMask.NameToLayer("AnimUnit");
    public static readonly int AnimUnitShadowLayer = LayerMask.NameToLayer("AnimUnit_Shadow");
    public static readonly int AnimUnitShadowRoleLayer = LayerMask.NameToLayer("AnimUnit_Shadow_Role");
    public static readonly int WaistLayer = LayerMask.NameToLayer("Waist");
    public static readonly int HeadLayer = LayerMask.NameToLayer("Head");
    public static readonly int ChestLayer = LayerMask.NameToLayer("Chest");
    /// <summary>
    /// These two are bit masks for raycasts, not layer indices like the fields above. For example,
    /// layer 8 gives 1 &lt;&lt; 8 = 256. Default is layer 0, so it adds 1 to GroundMask.
    /// </summary>
    public static readonly int CarMask = LayerMask.GetMask("Car");
    public static readonly int GroundMask = LayerMask.GetMask("Default", "Building");
    /// <summary>
    /// A const is compiled into the code that uses it, so callers in other assemblies keep the old
    /// value until rebuilt.
    /// </summary>
    public const float CastHeight = 2f;
}
