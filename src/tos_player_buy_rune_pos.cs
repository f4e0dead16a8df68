    /// <summary>
    /// Encodes a rune position purchase as the 32-bit idx followed by sid, 8 bytes in total. It
    /// shares its Id with toc_player_buy_rune_pos, so the request and its reply pair up.
    /// </summary>
    class tos_player_buy_rune_pos : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "buy_rune_pos";
            }
        }
        public override string Name {
            get {
                return "tos_player_buy_rune_pos";
            }
        }
        public override int Id {
            get {
                return 131253;
            }
        }
        public int idx;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(idx);
            bw.Write(sid);
        }
    }
