using UnityEngine;

public static partial class VectorHelper
{
    /// <summary>
    /// The walkable ground point at this offset from the hero, kept within distance of the hero
    /// where the ground blocks the way (see SceneManager.GetGround).
    /// </summary>
    public static Vector3 ConvertLocalPos2SceneWalkable(this Vector3 offset, HeroBase hero, float distance)
    {
        return global::졶.SceneManager.GetGround(offset, hero, distance);
    }
}
