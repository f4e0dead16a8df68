using System.IO;

/// <summary>
/// Server reply player.chat: the fields in wire order, then sid.
/// </summary>
public class toc_player_chat : toc_base
{
    public int err_code;
    public long pid;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "chat"; } }
    public override string Name { get { return "toc_player_chat"; } }
    public override int Id { get { return 131083; } }

    public override void Load(BinaryReader br)
    {
        err_code = br.ReadInt32();
        pid = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
