using System.IO;

/// <summary>
/// Server reply player.del_friend: the fields in wire order, then sid.
/// </summary>
public class toc_player_del_friend : toc_base
{
    public long friend_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "del_friend"; } }
    public override string Name { get { return "toc_player_del_friend"; } }
    public override int Id { get { return 131352; } }

    public override void Load(BinaryReader br)
    {
        friend_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
