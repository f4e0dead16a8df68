    /// <summary>
    /// Encodes a sell request as the item's uid and the number to sell, each a 32-bit integer, then
    /// sid, 12 bytes in all. The reply toc_player_sell_item returns only a boolean result.
    /// </summary>
    class tos_player_sell_item : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "sell_item";
            }
        }
        public override string Name {
            get {
                return "tos_player_sell_item";
            }
        }
        public override int Id {
            get {
                return 131254;
            }
        }
        public int uid;
        public int number;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(uid);
            bw.Write(number);
            bw.Write(sid);
        }
    }
