using System.IO;

/// <summary>
/// Server reply player.agree_fan: the fields in wire order, then sid.
/// </summary>
public class toc_player_agree_fan : toc_base
{
    public long fan_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "agree_fan"; } }
    public override string Name { get { return "toc_player_agree_fan"; } }
    public override int Id { get { return 131340; } }

    public override void Load(BinaryReader br)
    {
        fan_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
