    /// <summary>
    /// Decodes a phone error message: a single string read with the shared LoadString helper, then
    /// sid. sid is read only after the string, so LoadString must consume exactly the string's
    /// bytes for sid to line up.
    /// </summary>
    class toc_player_phone_error : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "phone_error";
            }
        }
        public override string Name {
            get {
                return "toc_player_phone_error";
            }
        }
        public override int Id {
            get {
                return 131273;
            }
        }
        public string error_info;
        public override void Load(System.IO.BinaryReader br) {
            error_info=LoadString(br);
            sid=br.ReadUInt32();
        }
    }
