using System.IO;

/// <summary>
/// Server reply fight.play_animation: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_play_animation : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "play_animation"; } }
    public override string Name { get { return "toc_fight_play_animation"; } }
    public override int Id { get { return 262334; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
