    /// <summary>
    /// Decodes a credit history list: a 2-byte unsigned count, then that many 16-byte p_credit_info
    /// entries, then sid.
    /// </summary>
    class toc_player_credit_history : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "credit_history";
            }
        }
        public override string Name {
            get {
                return "toc_player_credit_history";
            }
        }
        public override int Id {
            get {
                return 131259;
            }
        }
        public p_credit_info[] infos;
        public override void Load(System.IO.BinaryReader br) {
            // The count is unsigned 16-bit, so there are at most 65535 entries, and a count of
            // zero gives an empty array rather than null. Example: 2 entries read 2 + 2*16 + 4 =
            // 38 bytes, sid included.
            ushort len1 = br.ReadUInt16();
            p_credit_info[] ary1 = new p_credit_info[len1];
            for (int i1 = 0; i1 < len1; i1++) {
                p_credit_info n1 = new p_credit_info();
                n1.time=br.ReadInt32();
                n1.add_credit=br.ReadInt32();
                n1.credit=br.ReadInt32();
                n1.cfg_id=br.ReadInt32();
                ary1[i1] = n1;
            }
            this.infos = ary1;
            sid=br.ReadUInt32();
        }
    }
