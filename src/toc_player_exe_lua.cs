using System.IO;

/// <summary>
/// Server reply player.exe_lua: the fields in wire order, then sid.
/// </summary>
public class toc_player_exe_lua : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "exe_lua"; } }
    public override string Name { get { return "toc_player_exe_lua"; } }
    public override int Id { get { return 131359; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
