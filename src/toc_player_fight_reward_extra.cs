    /// <summary>
    /// Decodes extra fight rewards as a two-level list. Each p_reward_extra holds a reward_type
    /// string from LoadString and its own count-prefixed array of p_reward_extra_detail pairs
    /// (ratio, left_numbers), and sid follows the outer list.
    /// </summary>
    class toc_player_fight_reward_extra : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "fight_reward_extra";
            }
        }
        public override string Name {
            get {
                return "toc_player_fight_reward_extra";
            }
        }
        public override int Id {
            get {
                return 131263;
            }
        }
        public p_reward_extra[] rewards;
        public override void Load(System.IO.BinaryReader br) {
            ushort len1 = br.ReadUInt16();
            p_reward_extra[] ary1 = new p_reward_extra[len1];
            for (int i1 = 0; i1 < len1; i1++) {
                p_reward_extra n1 = new p_reward_extra();
                n1.reward_type=LoadString(br);
                // The inner count is read after the string, once per outer entry, so different
                // rewards can hold different numbers of details; each detail takes 8 bytes.
                ushort len2 = br.ReadUInt16();
                p_reward_extra_detail[] ary2 = new p_reward_extra_detail[len2];
                for (int i2 = 0; i2 < len2; i2++) {
                    p_reward_extra_detail n2 = new p_reward_extra_detail();
                    n2.ratio=br.ReadInt32();
                    n2.left_numbers=br.ReadInt32();
                    ary2[i2] = n2;
                }
                n1.details=ary2;
                ary1[i1] = n1;
            }
            // rewards is replaced only after every entry has been read; if the stream ends early,
            // BinaryReader throws and the field keeps its earlier value.
            this.rewards = ary1;
            sid=br.ReadUInt32();
        }
    }
