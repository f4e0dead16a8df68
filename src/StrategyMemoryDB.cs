/// <summary>
/// Per-frame store of strategy memory, reached through Singleton&lt;StrategyMemoryDB&gt;.Instance.
/// Nothing in the client writes to it yet, so its frame update has nothing to age.
/// </summary>
public class StrategyMemoryDB
{
    public void Update()
    {
    }
}
