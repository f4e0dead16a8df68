using UnityEngine;

namespace 졶
{
    /// <summary>
    /// Layers as some battle code names them: the masks that block sight and aim, the water mask,
    /// and the layers effects and UI masks are put on.
    /// </summary>
    public static class 젎
    {
        /// <summary>Buildings: they block sight lines and shots.</summary>
        public static int 젭젾 { get { return SGameSetting.LAYER_MASK_BUILDING; } }

        /// <summary>The ground (default layer), which aim rays also stop at.</summary>
        public static int 젭젱 { get { return SGameSetting.LAYER_MASK_DEFAULT; } }

        /// <summary>Water, which melee hits also strike.</summary>
        public static int 젭젷 { get { return SGameSetting.LAYER_MASK_WATER; } }

        /// <summary>The UI layer, for guide masks.</summary>
        public static int 젭졔 { get { return SGameSetting.LAYER_VALUE_UI; } }

        /// <summary>The layer of effects shown on a hero.</summary>
        public static int 젭졗 { get { return SGameSetting.LAYER_VALUE_DEFAULT; } }

        /// <summary>The layer of muzzle effects (refracting effects).</summary>
        public static int 젭젝 { get { return SGameSetting.LAYER_VALUE_REFRACT; } }

        /// <summary>The main player, whose controller climbs ladders.</summary>
        public static int 젭좀 { get { return SGameSetting.LAYER_MASK_MAIN_PLAYER; } }

        /// <summary>The gravity a hero falls with when its config gives none.</summary>
        public static float 젣() { return 20f; }
    }
}
