    /// <summary>
    /// Decodes another player's card: identity and rank fields, then a nested p_view_card_info,
    /// then sid. The scalars come first in a fixed order: player_id as 8 bytes, name, icon, level,
    /// corps_name, range, range_max, vip_level and head_frame_id. The nested part starts with
    /// is_show, province and city, followed by six count-prefixed string arrays. This nested layout
    /// matches what tos_player_edit_card_info.Save writes, so the two must change in step.
    /// </summary>
    class toc_player_view_card_info : toc_base {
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
                return "toc_player_view_card_info";
            }
        }
        public override int Id {
            get {
                return 131261;
            }
        }
        public long player_id;
        public string name;
        public int icon;
        public int level;
        public string corps_name;
        public int range;
        public int range_max;
        [global::졶.NORVINOSerialize(0,false)]
        public int vip_level;
        [global::졶.NORVINOSerialize(0,false)]
        public int head_frame_id;
        public p_view_card_info card_info;
        public override void Load(System.IO.BinaryReader br) {
            player_id=br.ReadInt64();
            name=LoadString(br);
            icon=br.ReadInt32();
            level=br.ReadInt32();
            corps_name=LoadString(br);
            range=br.ReadInt32();
            range_max=br.ReadInt32();
            // vip_level and head_frame_id are read unconditionally, like the other ints; Load does
            // not consult the attributes on their fields.
            vip_level=br.ReadInt32();
            head_frame_id=br.ReadInt32();
            // After a successful Load, card_info is a new object and not null. It is stored only
            // after all six arrays have been read.
            p_view_card_info n2 = new p_view_card_info();
            n2.is_show=br.ReadBoolean();
            n2.province=LoadString(br);
            n2.city=LoadString(br);
            // All six arrays use the same pattern: a 2-byte unsigned count, then that many
            // LoadString values. Example: a tag array with 2 entries and five empty arrays read 2
            // bytes plus the two strings, then 5*2 bytes of counts.
            ushort len27 = br.ReadUInt16();
            string[] ary27 = new string[len27];
            for (int i27 = 0; i27 < len27; i27++) {
                string n27 = LoadString(br);
                ary27[i27] = n27;
            }
            n2.tag=ary27;
            ushort len28 = br.ReadUInt16();
            string[] ary28 = new string[len28];
            for (int i28 = 0; i28 < len28; i28++) {
                string n28 = LoadString(br);
                ary28[i28] = n28;
            }
            n2.need_mate=ary28;
            ushort len29 = br.ReadUInt16();
            string[] ary29 = new string[len29];
            for (int i29 = 0; i29 < len29; i29++) {
                string n29 = LoadString(br);
                ary29[i29] = n29;
            }
            n2.hero_of_expertise=ary29;
            ushort len30 = br.ReadUInt16();
            string[] ary30 = new string[len30];
            for (int i30 = 0; i30 < len30; i30++) {
                string n30 = LoadString(br);
                ary30[i30] = n30;
            }
            n2.online_day=ary30;
            ushort len31 = br.ReadUInt16();
            string[] ary31 = new string[len31];
            for (int i31 = 0; i31 < len31; i31++) {
                string n31 = LoadString(br);
                ary31[i31] = n31;
            }
            n2.online_time=ary31;
            ushort len32 = br.ReadUInt16();
            string[] ary32 = new string[len32];
            for (int i32 = 0; i32 < len32; i32++) {
                string n32 = LoadString(br);
                ary32[i32] = n32;
            }
            n2.signature=ary32;
            this.card_info = n2;
            sid=br.ReadUInt32();
        }
    }
