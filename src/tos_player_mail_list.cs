using System.IO;

/// <summary>
/// Request player.mail_list (one page of mail, answered by toc_player_mail_list): the fields in
/// wire order, then sid.
/// </summary>
public class tos_player_mail_list : tos_base
{
    public int page;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "mail_list"; } }
    public override string Name { get { return "tos_player_mail_list"; } }
    public override int Id { get { return 131095; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(page);
        bw.Write(sid);
    }
}
