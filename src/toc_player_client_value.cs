using System.IO;

/// <summary>
/// Server reply player.client_value: the fields in wire order, then sid.
/// </summary>
public class toc_player_client_value : toc_base
{
    public CDict dict;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "client_value"; } }
    public override string Name { get { return "toc_player_client_value"; } }
    public override int Id { get { return 131347; } }

    public override void Load(BinaryReader br)
    {
        dict = CJsonHelper.Load(LoadString(br)) as CDict;
        sid = br.ReadUInt32();
    }
}
