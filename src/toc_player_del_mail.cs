using System.IO;

/// <summary>
/// Server reply player.del_mail: the fields in wire order, then sid.
/// </summary>
public class toc_player_del_mail : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "del_mail"; } }
    public override string Name { get { return "toc_player_del_mail"; } }
    public override int Id { get { return 131353; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
