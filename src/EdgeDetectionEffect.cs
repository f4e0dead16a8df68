using UnityEngine;

/// <summary>
/// Outline post effect on the camera; the quality settings and GM panel switch it through
/// enabled. Rendering is the engine's part.
/// </summary>
public class EdgeDetectionEffect : MonoBehaviour
{
}
