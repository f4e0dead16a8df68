    /// <summary>
    /// Encodes a request to view a player's honor badges as the 8-byte player_id followed by sid,
    /// 12 bytes in all. This is the same layout as the other view requests here that take a
    /// player_id.
    /// </summary>
    class tos_player_view_honor_badge : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "view_honor_badge";
            }
        }
        public override string Name {
            get {
                return "tos_player_view_honor_badge";
            }
        }
        public override int Id {
            get {
                return 131275;
            }
        }
        public long player_id;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(player_id);
            bw.Write(sid);
        }
    }
