    /// <summary>
    /// Decodes the player's experience card list: a 2-byte unsigned count, then that many
    /// p_experience_card_data records of three 32-bit integers each, then sid. The request
    /// tos_player_experience_card_data sends only sid, so all the data arrives in this reply.
    /// </summary>
    class toc_player_experience_card_data : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "experience_card_data";
            }
        }
        public override string Name {
            get {
                return "toc_player_experience_card_data";
            }
        }
        public override int Id {
            get {
                return 131255;
            }
        }
        public p_experience_card_data[] experience_data;
        public override void Load(System.IO.BinaryReader br) {
            // Each record is 12 bytes, read as card_type, end_time, item_id. For 3 cards this
            // reads 2 + 36 + 4 = 42 bytes.
            ushort len1 = br.ReadUInt16();
            p_experience_card_data[] ary1 = new p_experience_card_data[len1];
            for (int i1 = 0; i1 < len1; i1++) {
                p_experience_card_data n1 = new p_experience_card_data();
                n1.card_type=br.ReadInt32();
                n1.end_time=br.ReadInt32();
                n1.item_id=br.ReadInt32();
                ary1[i1] = n1;
            }
            this.experience_data = ary1;
            sid=br.ReadUInt32();
        }
    }
