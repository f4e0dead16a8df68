using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps where on screen each mapped touch key was last pressed and whether it is held.
/// </summary>
public static class TouchKeyTracker
{
    static readonly Dictionary<KeyCode, Vector2> s_lastPos = new Dictionary<KeyCode, Vector2>();
    static readonly Dictionary<KeyCode, bool> s_down = new Dictionary<KeyCode, bool>();

    public static void Track(Vector2 screenPos, KeyCode key, bool down)
    {
        s_lastPos[key] = screenPos;
        s_down[key] = down;
    }
}
