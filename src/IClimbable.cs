/// <summary>
/// A hero that can climb walls it runs into; HeroGravity forwards its controller's collider hits.
/// </summary>
public interface IClimbable : 졶.졧
{
}
