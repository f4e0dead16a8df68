using System.IO;

/// <summary>
/// Request corps.quit: the fields in wire order, then sid.
/// </summary>
public class tos_corps_quit : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "quit"; } }
    public override string Name { get { return "tos_corps_quit"; } }
    public override int Id { get { return 458827; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
