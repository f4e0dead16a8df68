using System.IO;

/// <summary>
/// Server reply fight.msg: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_msg : toc_fight_base
{
    public string message;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "msg"; } }
    public override string Name { get { return "toc_fight_msg"; } }
    public override int Id { get { return 262333; } }

    public override void Load(BinaryReader br)
    {
        message = LoadString(br);
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
