/*
 * Decodes another player's profile: id, icon, sex, name and three counters, then two FightStatdata
 * blocks of ten ints each, PvP before PvE, then vip_level, head_frame_id and sid. Load builds each
 * block as a fresh object, so the two records never share state.
 */
using System.IO;
using 졶;

public class p_title_info
{
    public string title;
    public int cnt;
    public int type;
}

class toc_player_view_player : toc_base
{
    /// <summary>
    /// Load reads these ten ints in the declared order, and the PvP and PvE blocks use this same
    /// layout back to back.
    /// </summary>
    public class FightStatdata
    {
        [NORVINOSerialize(0)]
        public int gold_mvp;
        [NORVINOSerialize(0)]
        public int silver_mvp;
        [NORVINOSerialize(0)]
        public int gold_ace;
        [NORVINOSerialize(0)]
        public int silver_ace;
        [NORVINOSerialize(0)]
        public int battle_time;
        [NORVINOSerialize(0)]
        public int win_cnt;
        [NORVINOSerialize(0)]
        public int headshoot;
        [NORVINOSerialize(0)]
        public int max_multi_kill;
        [NORVINOSerialize(0)]
        public int max_double_hits;
        [NORVINOSerialize(0)]
        public int kill_cnt;
    }

    public long id;
    public int icon;
    public int sex;
    public string name;
    public int honor;
    public int max_kill;
    public int boss_kill_cnt;
    public toc_player_view_player.FightStatdata fight_stat_pvp;
    public toc_player_view_player.FightStatdata fight_stat_pve;
    [NORVINOSerialize(0)]
    public int vip_level;
    [NORVINOSerialize(0)]
    public int head_frame_id;

    public override string Typ{ get { return "player"; } }
    public override string Key { get { return "view_player"; } }
    public override string Name { get { return "toc_player_view_player"; } }
    public override int Id { get { return 131074; } }

    public override void Load(System.IO.BinaryReader br)
    {
        this.id = br.ReadInt64();
        this.icon = br.ReadInt32();
        this.sex = br.ReadInt32();
        this.name = toc_base.LoadString(br);
        this.honor = br.ReadInt32();
        this.max_kill = br.ReadInt32();
        this.boss_kill_cnt = br.ReadInt32();
        // The first block goes to fight_stat_pvp; because the two layouts match, swapping the
        // assignments would mislabel every stat without any read error.
        toc_player_view_player.FightStatdata fightStatdata = new toc_player_view_player.FightStatdata();
        fightStatdata.gold_mvp = br.ReadInt32();
        fightStatdata.silver_mvp = br.ReadInt32();
        fightStatdata.gold_ace = br.ReadInt32();
        fightStatdata.silver_ace = br.ReadInt32();
        fightStatdata.battle_time = br.ReadInt32();
        fightStatdata.win_cnt = br.ReadInt32();
        fightStatdata.headshoot = br.ReadInt32();
        fightStatdata.max_multi_kill = br.ReadInt32();
        fightStatdata.max_double_hits = br.ReadInt32();
        fightStatdata.kill_cnt = br.ReadInt32();
        this.fight_stat_pvp = fightStatdata;
        toc_player_view_player.FightStatdata fightStatdata2 = new toc_player_view_player.FightStatdata();
        fightStatdata2.gold_mvp = br.ReadInt32();
        fightStatdata2.silver_mvp = br.ReadInt32();
        fightStatdata2.gold_ace = br.ReadInt32();
        fightStatdata2.silver_ace = br.ReadInt32();
        fightStatdata2.battle_time = br.ReadInt32();
        fightStatdata2.win_cnt = br.ReadInt32();
        fightStatdata2.headshoot = br.ReadInt32();
        fightStatdata2.max_multi_kill = br.ReadInt32();
        fightStatdata2.max_double_hits = br.ReadInt32();
        fightStatdata2.kill_cnt = br.ReadInt32();
        this.fight_stat_pve = fightStatdata2;
        // vip_level and head_frame_id are read every time, even though they are tagged
        // NORVINOSerialize(0).
        this.vip_level = br.ReadInt32();
        this.head_frame_id = br.ReadInt32();
        // Worked size: 8 bytes for id, 4+4 for icon and sex, 12 for the counters, 80 for both
        // blocks, 8 for vip and frame, and 4 for sid give 120 bytes, plus the name's 2-byte prefix
        // and text.
        this.sid = br.ReadUInt32();
    }

}
