/// <summary>
/// A hero whose own movement (climbing) is driven by its controller's collider hits.
/// </summary>
public interface IHeroMove : 졶.졧
{
}
