using System.IO;

/// <summary>
/// Server reply fight.throw_weapon: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_throw_weapon : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "throw_weapon"; } }
    public override string Name { get { return "toc_fight_throw_weapon"; } }
    public override int Id { get { return 262354; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
