namespace GameConst
{
	// The battle screen's fixed values.
	public class BattleUIDefine
	{
		// Share of the maximum life at or below which the low-health screen effect shows.
		public const float LowHpRate = 0.3f;
		// Seconds a hit-direction mark stays before it fades out.
		public const float BeHitEffectDelay = 1f;
	}
}
