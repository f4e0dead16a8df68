    /// <summary>
    /// Decodes the reconnect-match reply, which has no payload of its own. Load reads only sid, 4
    /// bytes, and the request tos_player_reconnect_match likewise sends only sid.
    /// </summary>
    class toc_player_reconnect_match : toc_base {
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
                return "toc_player_reconnect_match";
            }
        }
        public override int Id {
            get {
                return 131270;
            }
        }
        public override void Load(System.IO.BinaryReader br) {
            sid=br.ReadUInt32();
        }
    }
