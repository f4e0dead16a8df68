namespace GameCore
{
	/// <summary>
	/// Base of the target selectors: a subclass says which heroes count as targets.
	/// </summary>
	internal abstract class EnemySelectorBase
	{
		protected abstract bool IsValidTarget(HeroBase hero);
	}
}
