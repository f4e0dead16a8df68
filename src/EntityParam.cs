/// <summary>
/// The player a chat message is from or to.
/// </summary>
public class EntityParam
{
    public long id;
    public string name;
    public int level;

    public EntityParam(long id, string name, int level)
    {
        this.id = id;
        this.name = name;
        this.level = level;
    }
}
