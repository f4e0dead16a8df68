    /// <summary>
    /// Decodes the reply to a rune position purchase as one 32-bit idx followed by sid, 8 bytes in
    /// total. The read order must match what the sender writes, and tos_player_buy_rune_pos sends
    /// the same two values.
    /// </summary>
    class toc_player_buy_rune_pos : toc_base {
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
                return "toc_player_buy_rune_pos";
            }
        }
        public override int Id {
            get {
                return 131253;
            }
        }
        public int idx;
        public override void Load(System.IO.BinaryReader br) {
            idx=br.ReadInt32();
            sid=br.ReadUInt32();
        }
    }
