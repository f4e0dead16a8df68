    /// <summary>
    /// Decodes the give-up-match reply, which holds no data beyond sid: Load reads a single 32-bit
    /// unsigned value. The matching request, tos_player_giveup_match, also writes only sid.
    /// </summary>
    class toc_player_giveup_match : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "giveup_match";
            }
        }
        public override string Name {
            get {
                return "toc_player_giveup_match";
            }
        }
        public override int Id {
            get {
                return 131271;
            }
        }
        public override void Load(System.IO.BinaryReader br) {
            sid=br.ReadUInt32();
        }
    }
