/// <summary>
/// State of an achievement as the server sends it (p_achievement.stat): not started, under way,
/// finished with the reward to take, reward taken.
/// </summary>
public enum Achieve_Stat
{
    AS_UN_START = 0,
    AS_ACCESSING = 1,
    AS_FINISHED = 2,
    AS_FINISH = AS_FINISHED,
    AS_UN_GET = AS_FINISHED,
    AS_REWARDED = 3,
    AS_GETTED = AS_REWARDED,
}
