    /// <summary>
    /// Decodes the server's reply to a mall purchase: two 32-bit integers, mall_id then cnt, and
    /// then sid, 12 bytes in all. Its Id matches tos_player_buy_mall_item, which sends three
    /// integers instead of two.
    /// </summary>
    class toc_player_buy_mall_item : toc_base {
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
                return "toc_player_buy_mall_item";
            }
        }
        public override int Id {
            get {
                return 131260;
            }
        }
        public int mall_id;
        public int cnt;
        public override void Load(System.IO.BinaryReader br) {
            mall_id=br.ReadInt32();
            cnt=br.ReadInt32();
            sid=br.ReadUInt32();
        }
    }
