using System.IO;

/// <summary>
/// Server reply player.achieve_update: the fields in wire order, then sid.
/// </summary>
public class toc_player_achieve_update : toc_base
{
    public p_achievement achieve;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "achieve_update"; } }
    public override string Name { get { return "toc_player_achieve_update"; } }
    public override int Id { get { return 131337; } }

    public override void Load(BinaryReader br)
    {
        // achieve is a fresh object after every Load. Its three Int32 plus sid make 16 bytes, read
        // in this order.
        p_achievement item1 = new p_achievement();
        item1.id = br.ReadInt32();
        item1.val = br.ReadInt32();
        item1.stat = br.ReadInt32();
        achieve = item1;
        sid = br.ReadUInt32();
    }
}
