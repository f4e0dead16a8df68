using UnityEngine;

namespace UIKit
{
    /// <summary>
    /// A tip's own drift (x,y start and z,w end) and scale (x start, y target); zero keeps the
    /// TipsManager defaults.
    /// </summary>
    internal class TipsOption
    {
        public Vector4 Position;
        public Vector2 Scale;
    }
}
