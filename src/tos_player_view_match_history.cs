    /// <summary>
    /// Encodes a request for a player's match history as the 8-byte player_id then sid. It also
    /// declares p_match_record, the per-match entry that toc_player_view_match_history reads.
    /// </summary>
    class tos_player_view_match_history : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "view_match_history";
            }
        }
        public override string Name {
            get {
                return "tos_player_view_match_history";
            }
        }
        public override int Id {
            get {
                return 131264;
            }
        }
        public long player_id;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(player_id);
            bw.Write(sid);
        }
    }
    /// <summary>
    /// Each record varies in length on the wire because of its three key arrays and the game_mode
    /// string. The reader fills the fields in declaration order, with kill_sum, dead_sum and
    /// hero_id coming after the arrays.
    /// </summary>
    public class p_match_record {
        public int time;
        public bool is_leave;
        public bool is_win;
        public string[] gold_keys;
        public string[] silver_keys;
        public string[] copper_keys;
        public int kill_sum;
        public int dead_sum;
        public int hero_id;
        public string game_mode;
    }
