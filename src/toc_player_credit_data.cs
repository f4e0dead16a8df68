    /// <summary>
    /// Decodes a player's current and total credit as two 32-bit integers followed by sid. It also
    /// declares p_credit_info, the per-entry record that the credit history messages fill in the
    /// field order time, add_credit, credit, cfg_id.
    /// </summary>
    class toc_player_credit_data : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "credit_data";
            }
        }
        public override string Name {
            get {
                return "toc_player_credit_data";
            }
        }
        public override int Id {
            get {
                return 131258;
            }
        }
        public int credit;
        public int total_credit;
        public override void Load(System.IO.BinaryReader br) {
            credit=br.ReadInt32();
            total_credit=br.ReadInt32();
            sid=br.ReadUInt32();
        }
    }
    /// <summary>
    /// A plain holder with no logic; each of its four int fields takes 4 bytes on the wire, so one
    /// entry is 16 bytes.
    /// </summary>
    public class p_credit_info {
        public int time;
        public int add_credit;
        public int credit;
        public int cfg_id;
    }
