using System.IO;

/// <summary>
/// Server reply fight.chat: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_chat : toc_fight_base
{
    public int type;
    public string msg;
    public int command_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "chat"; } }
    public override string Name { get { return "toc_fight_chat"; } }
    public override int Id { get { return 262184; } }

    public override void Load(BinaryReader br)
    {
        type = br.ReadInt32();
        msg = LoadString(br);
        command_id = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
