using System.IO;

/// <summary>
/// Server reply fight.game_start_time: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_game_start_time : toc_fight_base
{
    public int time;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "game_start_time"; } }
    public override string Name { get { return "toc_fight_game_start_time"; } }
    public override int Id { get { return 262327; } }

    public override void Load(BinaryReader br)
    {
        time = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
