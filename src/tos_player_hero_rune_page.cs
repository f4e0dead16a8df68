    /// <summary>
    /// Encodes the request for hero rune page bindings with only sid. It also declares
    /// p_hero_rune_page, the hero and page pair that toc_player_hero_rune_page reads 8 bytes at a
    /// time.
    /// </summary>
    class tos_player_hero_rune_page : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "hero_rune_page";
            }
        }
        public override string Name {
            get {
                return "tos_player_hero_rune_page";
            }
        }
        public override int Id {
            get {
                return 131256;
            }
        }
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(sid);
        }
    }
    public class p_hero_rune_page {
        public int hero;
        public int page;
    }
