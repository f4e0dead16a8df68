/// <summary>
/// Bind-account reward state the server reports: unknown, not bound, bound with the reward to
/// take, reward taken.
/// </summary>
public enum BindAccountState
{
    None = 0,
    Bind = 1,
    Noget = 2,
    Got = 3,
}
