    /// <summary>
    /// Encodes the request for extra fight rewards with only sid. It also declares the two record
    /// types that toc_player_fight_reward_extra fills: p_reward_extra, a reward_type string plus an
    /// array of p_reward_extra_detail, each holding ratio and left_numbers.
    /// </summary>
    class tos_player_fight_reward_extra : tos_base {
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
                return "tos_player_fight_reward_extra";
            }
        }
        public override int Id {
            get {
                return 131263;
            }
        }
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(sid);
        }
    }
    public class p_reward_extra_detail {
        public int ratio;
        public int left_numbers;
    }
    public class p_reward_extra {
        public string reward_type;
        public p_reward_extra_detail[] details;
    }
