using UnityEngine;

namespace Battle
{
    /// <summary>
    /// Look of the damage tips that pop over hit heroes: font, timing, random offset and scale.
    /// </summary>
    static class PopTipsData
    {
        /// <summary>How the tips show (a DamageShowTypes value); type 1 keeps three tips.</summary>
        public const int damage_show_type = DamageShowTypes.TYPE_1;

        public const int message_font = 24;

        /// <summary>Seconds the tip takes to shrink from its largest size to its own.</summary>
        public const float animation_time = 0.2f;

        /// <summary>Seconds from the tip's start until it is hidden.</summary>
        public const float cancel_time = 1f;

        /// <summary>Range (min, max) of the random sideways offset.</summary>
        public static readonly Vector2 offset_x = new Vector2(-30f, 30f);

        /// <summary>Range (min, max) of the random upward offset.</summary>
        public static readonly Vector2 offset_y = new Vector2(0f, 30f);

        /// <summary>x: the tip's own scale; y: the scale it starts from.</summary>
        public static readonly Vector2 target_size = new Vector2(1f, 1.5f);
    }
}
