/// <summary>
/// Int constants telling player rows from spectator rows; -1 means unknown.
/// </summary>
public class BattleRecordType
{
    /// <summary>
    /// 未知类型
    /// </summary>
    public const int Empty = -1;
    /// <summary>
    /// 玩家
    /// </summary>
    public const int Player = 0;
    /// <summary>
    /// 观察者
    /// </summary>
    public const int Spectator = 1;
}
