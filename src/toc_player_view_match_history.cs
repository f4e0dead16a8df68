    /// <summary>
    /// Decodes another player's match history: player_id, then a count-prefixed list of
    /// p_match_record. Each record reads time, is_leave, is_win, three string arrays, kill_sum,
    /// dead_sum, hero_id and game_mode. The records vary in length, so they must be read strictly
    /// in sequence.
    /// </summary>
    class toc_player_view_match_history : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "view_match_history";
            }
        }
        public override string Name {
            get {
                return "toc_player_view_match_history";
            }
        }
        public override int Id {
            get {
                return 131264;
            }
        }
        public long player_id;
        public p_match_record[] records;
        public override void Load(System.IO.BinaryReader br) {
            player_id=br.ReadInt64();
            ushort len2 = br.ReadUInt16();
            p_match_record[] ary2 = new p_match_record[len2];
            for (int i2 = 0; i2 < len2; i2++) {
                p_match_record n2 = new p_match_record();
                n2.time=br.ReadInt32();
                n2.is_leave=br.ReadBoolean();
                n2.is_win=br.ReadBoolean();
                // The three key arrays each carry their own 2-byte count and are read in gold,
                // silver, copper order; an empty array still takes its 2 count bytes.
                ushort len7 = br.ReadUInt16();
                string[] ary7 = new string[len7];
                for (int i7 = 0; i7 < len7; i7++) {
                    string n7 = LoadString(br);
                    ary7[i7] = n7;
                }
                n2.gold_keys=ary7;
                ushort len8 = br.ReadUInt16();
                string[] ary8 = new string[len8];
                for (int i8 = 0; i8 < len8; i8++) {
                    string n8 = LoadString(br);
                    ary8[i8] = n8;
                }
                n2.silver_keys=ary8;
                ushort len9 = br.ReadUInt16();
                string[] ary9 = new string[len9];
                for (int i9 = 0; i9 < len9; i9++) {
                    string n9 = LoadString(br);
                    ary9[i9] = n9;
                }
                n2.copper_keys=ary9;
                // These integers come after the variable-length arrays, so any mismatch in reading
                // the arrays shifts every later field and every later record.
                n2.kill_sum=br.ReadInt32();
                n2.dead_sum=br.ReadInt32();
                n2.hero_id=br.ReadInt32();
                n2.game_mode=LoadString(br);
                ary2[i2] = n2;
            }
            this.records = ary2;
            sid=br.ReadUInt32();
        }
    }
