    /// <summary>
    /// Encodes the request for rune lottery timing, which has no parameters, so only sid is
    /// written. The three timing values come back in toc_player_rune_lottery_info.
    /// </summary>
    class tos_player_rune_lottery_info : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "rune_lottery_info";
            }
        }
        public override string Name {
            get {
                return "tos_player_rune_lottery_info";
            }
        }
        public override int Id {
            get {
                return 131252;
            }
        }
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(sid);
        }
    }
