using System.IO;

/// <summary>
/// Server reply player.set_hero_sex: the fields in wire order, then sid.
/// </summary>
public class toc_player_set_hero_sex : toc_base
{
    public int sex;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_hero_sex"; } }
    public override string Name { get { return "toc_player_set_hero_sex"; } }
    public override int Id { get { return 131385; } }

    public override void Load(BinaryReader br)
    {
        sex = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
