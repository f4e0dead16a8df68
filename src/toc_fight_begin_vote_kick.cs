/*
 * Decodes the notice that a kick vote has begun: sponsor name and id, kicked player name and id,
 * and a reason string, then sid.
 */
using System.IO;

class toc_fight_begin_vote_kick : toc_base
{
    public string sponsor_name;
    public int sponsor_id;
    public string kicked_player_name;
    public int kicked_player_id;
    public string reason;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "begin_vote_kick"; } }
    public override string Name { get { return "toc_fight_begin_vote_kick"; } }
    public override int Id { get { return 0x4002c; } }

    public override void Load(BinaryReader br)
    {
        // Strings and Int32 values alternate here, so reading any of them out of order would
        // misalign every field after it.
        sponsor_name = LoadString(br);
        sponsor_id = br.ReadInt32();
        kicked_player_name = LoadString(br);
        kicked_player_id = br.ReadInt32();
        reason = LoadString(br);
        sid = br.ReadUInt32();
    }
}
