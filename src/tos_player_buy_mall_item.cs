    /// <summary>
    /// Encodes a mall purchase request as three 32-bit integers, mall_id, money_type_index and cnt,
    /// followed by sid, 16 bytes in all. The reply toc_player_buy_mall_item reads back mall_id and
    /// cnt but not money_type_index.
    /// </summary>
    class tos_player_buy_mall_item : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "buy_mall_item";
            }
        }
        public override string Name {
            get {
                return "tos_player_buy_mall_item";
            }
        }
        public override int Id {
            get {
                return 131260;
            }
        }
        public int mall_id;
        public int money_type_index;
        public int cnt;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(mall_id);
            bw.Write(money_type_index);
            bw.Write(cnt);
            bw.Write(sid);
        }
    }
