using UnityEngine;

/// <summary>
/// Picks the death animation of a hero that dies on the ground: a headshot plays "die_head",
/// otherwise the hero falls away from its killer ("die_front" when hit from the front, "die_back"
/// when hit from behind or when isBack is set).
/// </summary>
public static class DieFromGroundAni
{
    public static string GetDieAniName(Vector3 forward, Vector3 pos, Vector3 killerPos, bool isHead, bool isBack)
    {
        if (isHead)
        {
            return "die_head";
        }
        Vector3 toKiller = killerPos - pos;
        toKiller.y = 0;
        forward.y = 0;
        return isBack || Vector3.Dot(forward, toKiller) < 0 ? "die_back" : "die_front";
    }
}
