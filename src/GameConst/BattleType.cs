namespace GameConst
{
	// battle types
	public class BattleType
	{
		/// <summary>
		/// Shares the value 0 with the gank mode, so a check on 0 cannot tell these two apart.
		/// </summary>
		public const int BATTLE_MODE_IRREGULAR = 0;
		// irregular battle mode 不规则战斗模式
		public const int BATTLE_MODE_GANK = 0;
		// Gank mode 公路战模式
		public const int BATTLE_MODE_BOSS = 1;
		// Boss mode BOSS模式
	}
}
