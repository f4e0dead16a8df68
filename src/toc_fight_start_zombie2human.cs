using System.IO;

/// <summary>
/// Server reply fight.start_zombie2human: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_start_zombie2human : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "start_zombie2human"; } }
    public override string Name { get { return "toc_fight_start_zombie2human"; } }
    public override int Id { get { return 262344; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
