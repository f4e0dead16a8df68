/// <summary>
/// A hero that reacts when its character controller touches something (HeroGravity forwards the hit).
/// </summary>
public interface IControllerColliderHit : 졶.졧
{
}
