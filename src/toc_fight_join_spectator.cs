/*
 * Decodes a spectator joining the fight into one p_fight_spectator: an Int64 player id, a name
 * string, then icon, level, vip level and head frame as Int32, followed by sid.
 */
using System.IO;

class toc_fight_join_spectator : toc_base
{
    public p_fight_spectator spectator;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "join_spectator"; } }
    public override string Name { get { return "toc_fight_join_spectator"; } }
    public override int Id { get { return 0x40029; } }

    public override void Load(BinaryReader br)
    {
        p_fight_spectator _temp = new p_fight_spectator();
        _temp.player_id = br.ReadInt64();
        _temp.name = LoadString(br);
        _temp.icon = br.ReadInt32();
        _temp.level = br.ReadInt32();
        _temp.vip_level = br.ReadInt32();
        _temp.head_frame_id = br.ReadInt32();
        // The spectator field is set only after all of its values have been read.
        spectator = _temp;
        sid = br.ReadUInt32();
    }
}
