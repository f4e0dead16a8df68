using System.IO;

/// <summary>
/// Request record.stop_watch: the fields in wire order, then sid.
/// </summary>
public class tos_record_stop_watch : tos_base
{
    public override string Typ { get { return "record"; } }
    public override string Key { get { return "stop_watch"; } }
    public override string Name { get { return "tos_record_stop_watch"; } }
    public override int Id { get { return 589832; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
