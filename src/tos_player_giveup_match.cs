    /// <summary>
    /// Encodes a request to give up the current match. It has no fields, so Save writes only sid, 4
    /// bytes, and the reply toc_player_giveup_match shares its Id.
    /// </summary>
    class tos_player_giveup_match : tos_base {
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
                return "tos_player_giveup_match";
            }
        }
        public override int Id {
            get {
                return 131271;
            }
        }
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(sid);
        }
    }
