/// <summary>
/// Tuning of the aim assist: how soon it starts and how fast (degrees per second) it turns the view.
/// </summary>
public static class AutoAimConst
{
    /// <summary>Seconds the view must be off target before the assist starts turning it.</summary>
    public const float AIM_START_TIME = 0.1f;

    /// <summary>Turn rate while the client plays by itself.</summary>
    public const float AIM_ANGLE_INC_AUTO_BATTLE = 360f;

    /// <summary>Turn rate while the hero is moved by the auto-move.</summary>
    public const float AIM_ANGLE_INC_MOVE = 30f;

    /// <summary>Seconds of adjusting before the turn rate starts to rise.</summary>
    public const float AIM_ADVANCE_ADJUST_TIME_AIM = 0.5f;

    /// <summary>Starting turn rate.</summary>
    public const float AIM_INC = 20f;

    /// <summary>Rise of the turn rate per second once it ramps.</summary>
    public const float AIM_INC_RATE = 40f;

    /// <summary>Highest turn rate.</summary>
    public const float AIM_INC_MAX = 90f;

    /// <summary>Turn rate while the assist is switched off.</summary>
    public const float AIM_ANGLE_INC_PRE = 10f;
}
