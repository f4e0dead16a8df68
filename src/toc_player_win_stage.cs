using System.IO;

/// <summary>
/// Server reply player.win_stage: the fields in wire order, then sid.
/// </summary>
public class toc_player_win_stage : toc_base
{
    public int stageid;
    public bool firsttime;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "win_stage"; } }
    public override string Name { get { return "toc_player_win_stage"; } }
    public override int Id { get { return 131399; } }

    public override void Load(BinaryReader br)
    {
        stageid = br.ReadInt32();
        firsttime = br.ReadBoolean();
        sid = br.ReadUInt32();
    }
}
