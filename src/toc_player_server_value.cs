using System.IO;

/// <summary>
/// Server reply player.server_value: the fields in wire order, then sid.
/// </summary>
public class toc_player_server_value : toc_base
{
    public CDict dict;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "server_value"; } }
    public override string Name { get { return "toc_player_server_value"; } }
    public override int Id { get { return 131382; } }

    public override void Load(BinaryReader br)
    {
        dict = CJsonHelper.Load(LoadString(br)) as CDict;
        sid = br.ReadUInt32();
    }
}
