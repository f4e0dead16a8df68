using System.IO;

/// <summary>
/// Server reply player.send_mail_gift: the fields in wire order, then sid.
/// </summary>
public class toc_player_send_mail_gift : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "send_mail_gift"; } }
    public override string Name { get { return "toc_player_send_mail_gift"; } }
    public override int Id { get { return 131381; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
