    /// <summary>
    /// Decodes updated rune pages. Each p_rune_page has a page_id, a name string and a
    /// count-prefixed list of p_rune entries (idx, uid). The outer list also has its own count
    /// prefix, and sid comes last.
    /// </summary>
    class toc_player_rune_update : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "rune_update";
            }
        }
        public override string Name {
            get {
                return "toc_player_rune_update";
            }
        }
        public override int Id {
            get {
                return 131269;
            }
        }
        public p_rune_page[] rune_pages;
        public override void Load(System.IO.BinaryReader br) {
            ushort len1 = br.ReadUInt16();
            p_rune_page[] ary1 = new p_rune_page[len1];
            for (int i1 = 0; i1 < len1; i1++) {
                p_rune_page n1 = new p_rune_page();
                n1.page_id=br.ReadInt32();
                n1.name=LoadString(br);
                // This count is read per page, after the name, so each page can hold a different
                // number of runes; every rune takes 8 bytes.
                ushort len3 = br.ReadUInt16();
                p_rune[] ary3 = new p_rune[len3];
                for (int i3 = 0; i3 < len3; i3++) {
                    p_rune n3 = new p_rune();
                    n3.idx=br.ReadInt32();
                    n3.uid=br.ReadInt32();
                    ary3[i3] = n3;
                }
                n1.rune_list=ary3;
                ary1[i1] = n1;
            }
            // Assigned only after all pages are read, so an exception from a truncated stream
            // leaves rune_pages unchanged.
            this.rune_pages = ary1;
            sid=br.ReadUInt32();
        }
    }
