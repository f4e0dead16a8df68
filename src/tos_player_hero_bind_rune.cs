    /// <summary>
    /// Encodes a request binding a rune page to a hero as hero then page, both 32-bit, then sid, 12
    /// bytes in all. toc_player_hero_bind_rune reads the same three values in the same order.
    /// </summary>
    class tos_player_hero_bind_rune : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "hero_bind_rune";
            }
        }
        public override string Name {
            get {
                return "tos_player_hero_bind_rune";
            }
        }
        public override int Id {
            get {
                return 131257;
            }
        }
        public int hero;
        public int page;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(hero);
            bw.Write(page);
            bw.Write(sid);
        }
    }
