using System.IO;

/// <summary>
/// Server reply fight.attack_failed: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_attack_failed : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "attack_failed"; } }
    public override string Name { get { return "toc_fight_attack_failed"; } }
    public override int Id { get { return 262315; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
