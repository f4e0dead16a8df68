    /// <summary>
    /// Encodes a request for another player's credit data as the 8-byte player_id followed by sid.
    /// toc_player_view_credit_data echoes player_id before the credit values and history.
    /// </summary>
    class tos_player_view_credit_data : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "view_credit_data";
            }
        }
        public override string Name {
            get {
                return "tos_player_view_credit_data";
            }
        }
        public override int Id {
            get {
                return 131274;
            }
        }
        public long player_id;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(player_id);
            bw.Write(sid);
        }
    }
