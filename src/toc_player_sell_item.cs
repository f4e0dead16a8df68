    /// <summary>
    /// Decodes the result of selling an item as one boolean, then sid. The request
    /// tos_player_sell_item sends the item's uid and the number to sell, and this reply returns
    /// only success or failure.
    /// </summary>
    class toc_player_sell_item : toc_base {
        public override string Typ {
            get {
                return "player";
            }
        }
        public override string Key {
            get {
                return "sell_item";
            }
        }
        public override string Name {
            get {
                return "toc_player_sell_item";
            }
        }
        public override int Id {
            get {
                return 131254;
            }
        }
        public bool result;
        public override void Load(System.IO.BinaryReader br) {
            result=br.ReadBoolean();
            sid=br.ReadUInt32();
        }
    }
