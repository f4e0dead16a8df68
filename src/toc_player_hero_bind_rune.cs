    /// <summary>
    /// Decodes the reply to binding a rune page to a hero: hero then page as 32-bit integers, then
    /// sid. The order mirrors tos_player_hero_bind_rune.Save, so both sides must change together if
    /// a field is added.
    /// </summary>
    class toc_player_hero_bind_rune : toc_base {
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
                return "toc_player_hero_bind_rune";
            }
        }
        public override int Id {
            get {
                return 131257;
            }
        }
        public int hero;
        public int page;
        public override void Load(System.IO.BinaryReader br) {
            hero=br.ReadInt32();
            page=br.ReadInt32();
            sid=br.ReadUInt32();
        }
    }
