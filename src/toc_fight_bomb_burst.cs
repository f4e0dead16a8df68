using System.IO;

/// <summary>
/// Server reply fight.bomb_burst: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_bomb_burst : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "bomb_burst"; } }
    public override string Name { get { return "toc_fight_bomb_burst"; } }
    public override int Id { get { return 262316; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
