    /// <summary>
    /// Encodes a request to reconnect to a match; Save writes only the 4-byte sid. The reply
    /// toc_player_reconnect_match, which shares its Id, carries nothing beyond sid either.
    /// </summary>
    class tos_player_reconnect_match : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "reconnect_match";
            }
        }
        public override string Name {
            get {
                return "tos_player_reconnect_match";
            }
        }
        public override int Id {
            get {
                return 131270;
            }
        }
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(sid);
        }
    }
