namespace CameraSystem
{
    /// <summary>
    /// Base of the camera target filters: a subclass says which heroes count as targets.
    /// </summary>
    internal abstract class TargetFilter
    {
        protected abstract bool IsValidTarget(HeroBase hero);
    }
}
