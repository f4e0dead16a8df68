/// <summary>
/// One corps activity tile; a Status of -1 marks it unavailable, style 1 hides its title art.
/// </summary>
public class CDCorpsActive
{
    public ECorpsActiveUID Uid;
    public string Icon;
    public string Desc;
    public int style;
    public int Progress;
    public int Total;
    public int Status;
}
