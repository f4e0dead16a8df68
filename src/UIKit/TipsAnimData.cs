using System;
using UnityEngine;

namespace UIKit
{
    /// <summary>
    /// What one TipsItem plays: grow-in, drift and fade over Duration, then OnFinished.
    /// </summary>
    internal class TipsAnimData
    {
        public float StartTime;
        public RectTransform Target;
        public float Duration;
        public Vector4 Position;
        public Vector2 Scale;
        public Action<TipsItem> OnFinished;
    }
}
