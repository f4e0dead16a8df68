using System.IO;

/// <summary>
/// Server reply fight.game_shop: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_game_shop : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "game_shop"; } }
    public override string Name { get { return "toc_fight_game_shop"; } }
    public override int Id { get { return 262326; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
