    /// <summary>
    /// Decodes another player's credit summary: player_id (8 bytes), credit and total_credit (4
    /// bytes each), then a count-prefixed list of 16-byte p_credit_info entries, then sid. The list
    /// uses the same layout as in toc_player_credit_history.
    /// </summary>
    class toc_player_view_credit_data : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "view_credit_data";
            }
        }
        public override string Name {
            get {
                return "toc_player_view_credit_data";
            }
        }
        public override int Id {
            get {
                return 131274;
            }
        }
        public long player_id;
        public int credit;
        public int total_credit;
        public p_credit_info[] infos;
        public override void Load(System.IO.BinaryReader br) {
            player_id=br.ReadInt64();
            credit=br.ReadInt32();
            total_credit=br.ReadInt32();
            // Entries are read field by field in the same order as in toc_player_credit_history.
            // With 0 entries the whole message is 8 + 4 + 4 + 2 + 4 = 22 bytes.
            ushort len5 = br.ReadUInt16();
            p_credit_info[] ary5 = new p_credit_info[len5];
            for (int i5 = 0; i5 < len5; i5++) {
                p_credit_info n5 = new p_credit_info();
                n5.time=br.ReadInt32();
                n5.add_credit=br.ReadInt32();
                n5.credit=br.ReadInt32();
                n5.cfg_id=br.ReadInt32();
                ary5[i5] = n5;
            }
            this.infos = ary5;
            sid=br.ReadUInt32();
        }
    }
