    /// <summary>
    /// Encodes a request to view a player's card as the 8-byte player_id then sid. It also declares
    /// p_view_card_info, the card body that tos_player_edit_card_info writes and
    /// toc_player_view_card_info reads.
    /// </summary>
    class tos_player_view_card_info : tos_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "view_card_info";
            }
        }
        public override string Name {
            get {
                return "tos_player_view_card_info";
            }
        }
        public override int Id {
            get {
                return 131261;
            }
        }
        public long player_id;
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(player_id);
            bw.Write(sid);
        }
    }
    /// <summary>
    /// The declaration order of these fields does not set the wire layout. Save and Load write and
    /// read each field by name, in the order is_show, province, city, then the six arrays.
    /// </summary>
    public class p_view_card_info {
        public bool is_show;
        [global::졶.NORVINOSerialize("", false)]
        public string province;
        [global::졶.NORVINOSerialize("", false)]
        public string city;
        [global::졶.NORVINOSerialize("{}", true)]
        public string[] tag;
        [global::졶.NORVINOSerialize("{}", true)]
        public string[] need_mate;
        [global::졶.NORVINOSerialize("{}", true)]
        public string[] hero_of_expertise;
        [global::졶.NORVINOSerialize("{}", true)]
        public string[] online_day;
        [global::졶.NORVINOSerialize("{}", true)]
        public string[] online_time;
        [global::졶.NORVINOSerialize("{}", true)]
        public string[] signature;
    }
