    /// <summary>
    /// Encodes the credit history request, which has no parameters: Save writes only sid. The list
    /// itself arrives in toc_player_credit_history under the same Id.
    /// </summary>
    class tos_player_credit_history : tos_base {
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
                return "tos_player_credit_history";
            }
        }
        public override int Id {
            get {
                return 131259;
            }
        }
        public override void Save(System.IO.BinaryWriter bw) {
            bw.Write(sid);
        }
    }
