using UnityEngine;

/// <summary>
/// Sits on an atlas prefab and holds its sprites (read by ResourceManager.LoadSprite in
/// Resources mode).
/// </summary>
public class SpritesHolder : MonoBehaviour
{
    public Sprite[] Sprites;
}
