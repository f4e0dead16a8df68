/*
 * Decodes the fight phase into a p_fight_state. It reads six Int32 values (state, round, last win,
 * final win, attacking camp and max target id), then the max occupy rate and state time as Single,
 * then sid.
 */
using System.IO;

class toc_fight_state : toc_base
{
    public p_fight_state state;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "state"; } }
    public override string Name { get { return "toc_fight_state"; } }
    public override int Id { get { return 0x40027; } }

    public override void Load(BinaryReader br)
    {
        p_fight_state _temp = new p_fight_state();
        _temp.state = br.ReadInt32();
        _temp.round = br.ReadInt32();
        _temp.last_win = br.ReadInt32();
        _temp.final_win = br.ReadInt32();
        _temp.attack_camp = br.ReadInt32();
        _temp.max_target_id = br.ReadInt32();
        _temp.max_occupy_rate = br.ReadSingle();
        _temp.state_time = br.ReadSingle();
        state = _temp;
        sid = br.ReadUInt32();
    }
}
