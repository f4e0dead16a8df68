    /// <summary>
    /// Decodes the acknowledgement for a card-info edit, which carries no fields of its own: Load
    /// reads only sid, so the payload is 4 bytes. The request side, tos_player_edit_card_info,
    /// sends the full p_view_card_info.
    /// </summary>
    class toc_player_edit_card_info : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "edit_card_info";
            }
        }
        public override string Name {
            get {
                return "toc_player_edit_card_info";
            }
        }
        public override int Id {
            get {
                return 131262;
            }
        }
        public override void Load(System.IO.BinaryReader br) {
            sid=br.ReadUInt32();
        }
    }
