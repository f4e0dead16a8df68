/// <summary>
/// Share of rewards an anti-addiction player still gets: all, half, or none.
/// </summary>
public enum RewardState
{
    Full,
    Half,
    Zero,
}
