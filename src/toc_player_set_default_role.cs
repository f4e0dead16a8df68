using System.IO;

/// <summary>
/// Server reply player.set_default_role: the fields in wire order, then sid.
/// </summary>
public class toc_player_set_default_role : toc_base
{
    public int role_uid;
    public int camp;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_default_role"; } }
    public override string Name { get { return "toc_player_set_default_role"; } }
    public override int Id { get { return 131384; } }

    public override void Load(BinaryReader br)
    {
        role_uid = br.ReadInt32();
        camp = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
