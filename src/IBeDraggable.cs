/// <summary>
/// Marks a hero that can drag another hero along (see HeroBase.draggingObject).
/// </summary>
public interface IBeDraggable
{
}
