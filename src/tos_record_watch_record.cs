using System.IO;

/// <summary>
/// Request record.watch_record: the fields in wire order, then sid.
/// </summary>
public class tos_record_watch_record : tos_base
{
    public long id;

    public override string Typ { get { return "record"; } }
    public override string Key { get { return "watch_record"; } }
    public override string Name { get { return "tos_record_watch_record"; } }
    public override int Id { get { return 589833; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(sid);
    }
}
