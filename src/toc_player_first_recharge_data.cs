using System.IO;

/// <summary>
/// Server reply player.first_recharge_data: the fields in wire order, then sid.
/// </summary>
public class toc_player_first_recharge_data : toc_base
{
    public int tag;
    public int id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "first_recharge_data"; } }
    public override string Name { get { return "toc_player_first_recharge_data"; } }
    public override int Id { get { return 131360; } }

    public override void Load(BinaryReader br)
    {
        tag = br.ReadInt32();
        id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
