using System.IO;

/// <summary>
/// Server reply fight.enter: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_enter : toc_fight_base
{
    public string type;
    public uint rid;
    public int map;
    public string rule;
    public int myid;
    public uint rhd;
    public float round_time;
    public float delay_watch;
    public string server_addr;
    public int server_port;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "enter"; } }
    public override string Name { get { return "toc_fight_enter"; } }
    public override int Id { get { return 262324; } }

    /// <summary>
    /// Strings go through LoadString, so the size varies. rid and rhd are unsigned, and round_time
    /// and delay_watch are Single. from, msgId and sid follow the fields.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        type = LoadString(br);
        rid = br.ReadUInt32();
        map = br.ReadInt32();
        rule = LoadString(br);
        myid = br.ReadInt32();
        rhd = br.ReadUInt32();
        round_time = br.ReadSingle();
        delay_watch = br.ReadSingle();
        server_addr = LoadString(br);
        server_port = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
