using System.IO;

/// <summary>
/// Server reply player.rename: the fields in wire order, then sid.
/// </summary>
public class toc_player_rename : toc_base
{
    public bool success;
    public string name;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "rename"; } }
    public override string Name { get { return "toc_player_rename"; } }
    public override int Id { get { return 131380; } }

    public override void Load(BinaryReader br)
    {
        success = br.ReadBoolean();
        name = LoadString(br);
        sid = br.ReadUInt32();
    }
}
