using System.IO;

/// <summary>
/// Server reply player.refuse_fan: the fields in wire order, then sid.
/// </summary>
public class toc_player_refuse_fan : toc_base
{
    public long fan_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "refuse_fan"; } }
    public override string Name { get { return "toc_player_refuse_fan"; } }
    public override int Id { get { return 131379; } }

    public override void Load(BinaryReader br)
    {
        fan_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
