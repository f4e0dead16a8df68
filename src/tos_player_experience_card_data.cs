    /// <summary>
    /// Encodes the request for experience card data, writing only sid. It also declares
    /// p_experience_card_data, the 12-byte record of card_type, end_time and item_id that
    /// toc_player_experience_card_data fills in.
    /// </summary>
    class tos_player_experience_card_data : tos_base {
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
                return "tos_player_experience_card_data";
            }
        }
        public override int Id {
            get {
                return 131255;
            }
        }
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(sid);
        }
    }
    public class p_experience_card_data {
        public int card_type;
        public int end_time;
        public int item_id;
    }
