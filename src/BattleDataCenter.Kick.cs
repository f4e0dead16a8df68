public partial class BattleDataCenter
{
    /// <summary>
    /// Seconds a player may stay on hero select before he is sent out of the battle; 0 or less
    /// (the default) for never.
    /// </summary>
    public static float kickCountDown;
}
