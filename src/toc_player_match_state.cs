    /// <summary>
    /// Decodes the player's match status as two booleans, is_gaming and is_kick, one byte each,
    /// followed by sid, 6 bytes in total.
    /// </summary>
    class toc_player_match_state : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "match_state";
            }
        }
        public override string Name {
            get {
                return "toc_player_match_state";
            }
        }
        public override int Id {
            get {
                return 131272;
            }
        }
        public bool is_gaming;
        public bool is_kick;
        public override void Load(System.IO.BinaryReader br) {
            // ReadBoolean treats any nonzero byte as true.
            is_gaming=br.ReadBoolean();
            is_kick=br.ReadBoolean();
            sid=br.ReadUInt32();
        }
    }
