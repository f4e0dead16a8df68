/*
 * Names the keys used in server messages as public static strings, plus two targetType codes. None
 * is const, so all can be reassigned. The field arrHitData maps to the key "list".
 */
using UnityEngine;

public class ServerMsgKey 
{

    public static string from = "from";

    public static string id = "id";

    public static string firePose = "firePose";

    public static string fireDir = "fireDir";

    public static string zooming = "zooming";

    public static string arrHitData = "list";

    public static string hitPos = "hitPos";

    public static string rayHitPos = "rayHitPos";

    public static string matType = "matType";

    public static string fromPos = "fromPos";

    public static string distance = "distance";

    public static string targetType = "targetType";
    /// <summary>
    /// Integer codes carried under the targetType key: 1 for a player, 2 for a building.
    /// </summary>
    public static int TargetType_Player = 1;
    public static int TargetType_Building = 2;

    public static string notPlayAni = "notPlayAni";
    public static string bodyPart = "bodyPart";
    public static string reloadTime = "reloadTime";
    public static string bombHolder = "bomb_holder";

}
