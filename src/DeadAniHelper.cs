using UnityEngine;

/// <summary>
/// Picks a death animation from where the killer stood relative to the dead hero's facing
/// ("deadBack1", "deadLeft1", ...; see Cross.PlayerStateConst.GetPlayerTag). Head shots and
/// crouching use the same clips.
/// </summary>
public static class DeadAniHelper
{
    public static string DeadAnimationType(Vector3 face, Vector3 pos, Vector3 killerPos, bool headShot, bool standOrCrouch)
    {
        return Cross.PlayerStateConst.GetPlayerTag(face, pos, killerPos, false, false);
    }
}
