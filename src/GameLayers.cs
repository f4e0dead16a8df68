using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Layers the game puts its own objects on.
    /// </summary>
    public static class GameLayers
    {
        /// <summary>
        /// UI effects draw with the UI, whose camera shows only the UI layer.
        /// </summary>
        public static readonly int UIEffect = LayerMask.NameToLayer(UIMaskLayer.UI);
    }
}
