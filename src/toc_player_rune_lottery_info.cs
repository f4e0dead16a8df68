    /// <summary>
    /// Decodes rune lottery timing state as three 32-bit integers, coin_time, diamond_time and
    /// diamond_free_time in that order, then sid, 16 bytes in all. It answers
    /// tos_player_rune_lottery_info, whose request carries only sid.
    /// </summary>
    class toc_player_rune_lottery_info : toc_base {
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
                return "toc_player_rune_lottery_info";
            }
        }
        public override int Id {
            get {
                return 131252;
            }
        }
        public int coin_time;
        public int diamond_time;
        public int diamond_free_time;
        public override void Load(System.IO.BinaryReader br) {
            // These reads must stay in this order; because all three fields are the same size,
            // swapping two lines would silently mix up the values.
            coin_time=br.ReadInt32();
            diamond_time=br.ReadInt32();
            diamond_free_time=br.ReadInt32();
            sid=br.ReadUInt32();
        }
    }
