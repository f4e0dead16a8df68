    /// <summary>
    /// Decodes the list of hero-to-rune-page pairs sent in reply to tos_player_hero_rune_page,
    /// whose request carries only sid. After a 2-byte count, each p_hero_rune_page is read as hero
    /// then page, 8 bytes per pair.
    /// </summary>
    class toc_player_hero_rune_page : toc_base {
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
                return "toc_player_hero_rune_page";
            }
        }
        public override int Id {
            get {
                return 131256;
            }
        }
        public p_hero_rune_page[] list;
        public override void Load(System.IO.BinaryReader br) {
            // Example: 4 pairs take 2 + 4*8 = 34 bytes, then the 4-byte sid makes 38 in all.
            ushort len1 = br.ReadUInt16();
            p_hero_rune_page[] ary1 = new p_hero_rune_page[len1];
            for (int i1 = 0; i1 < len1; i1++) {
                p_hero_rune_page n1 = new p_hero_rune_page();
                n1.hero=br.ReadInt32();
                n1.page=br.ReadInt32();
                ary1[i1] = n1;
            }
            this.list = ary1;
            sid=br.ReadUInt32();
        }
    }
