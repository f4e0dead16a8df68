namespace ProtoDefs
{
    /// <summary>
    /// One row of toc_fight_end_settle.info, fields in their wire order.
    /// </summary>
    public class SettleInfo
    {
        /// <summary>
        /// Fields are read in declaration order, so moving, adding or retyping one shifts every
        /// field after it. The valueN and extraN names give only the position.
        /// </summary>
        public int actor;
        public int player_id;
        public float life_time;
        public int hero_id;
        public int rank;
        public int score;
        public float used_seconds;
        public int score_rank;
        public float value9;
        public int newbie;
        public float value11;
        public int newbie_rank;
        public float value13;
        public int head_kills;
        public float value15;
        public float value16;
        public int tower;
        public int tower_rank;
        public float value19;
        public int headed;
        public int headed_rank;
        public int used_seconds_rank;
        public int add_degree;
        public int current_degree;
        public int value25;
        public int value26;
        public int value27;
        public int value28;
        public int value29;
        public int value30;
        public int value31;
        public int value32;
        public int value33;
        public float value34;
        public int value35;
        public int value36;
        public int value37;
        public int value38;
        public int extra1;
        public int extra2;
        public int extra3;
        public int extra4;
        public int extra5;
        public int extra6;
        public int extra7;
        public string teamName;
    }
}
