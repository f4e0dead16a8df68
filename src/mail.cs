/// <summary>
/// One mail of toc_player_mail_list and toc_player_new_mail, fields in their wire order.
/// </summary>
public class mail
{
    public int mail_id;
    public long from_id;
    public string from_name;
    public string title;
    public string content;
    public attachment[] attachment;
    public int create_time;
    public int reason;
}
