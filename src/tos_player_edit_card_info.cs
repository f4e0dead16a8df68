    class tos_player_edit_card_info : tos_base {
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
                return "tos_player_edit_card_info";
            }
        }
        public override int Id {
            get {
                return 131262;
            }
        }
        public p_view_card_info card_info;
        /// <summary>
        /// Writes the same p_view_card_info layout that toc_player_view_card_info reads. The order
        /// is is_show, province, city, then the six arrays in declaration order, then sid.
        /// </summary>
        public override void Save(System.IO.BinaryWriter bw) {
            p_view_card_info obj2 = card_info;
            // card_info and each array are checked for null before use. province, city and the
            // array elements go to SaveString without a check.
            tos_base.Assert(obj2 != null, "null value: this.card_info", null);
            bw.Write(obj2.is_show);
            SaveString(bw, obj2.province);
            SaveString(bw, obj2.city);
            string[] obj3 = obj2.tag;
            tos_base.Assert(obj3 != null, "null value: ary1.tag", null);
            // The cast to ushort keeps only the low 16 bits, so 70000 would become 4464. This is
            // why the length is checked against 32767 first.
            tos_base.Assert(obj3.Length <= 32767, "ary1.tag length out of range:", obj3.Length);
            // The count prefix precedes the elements, matching the UInt16 count that
            // toc_player_view_card_info reads for the same array.
            bw.Write((ushort)obj3.Length);
            for (int t4 = 0, len4 = obj3.Length; t4 < len4; ++t4) {
                var obj4 = obj3[t4];
                SaveString(bw, obj4);
            }
            string[] obj5 = obj2.need_mate;
            tos_base.Assert(obj5 != null, "null value: ary1.need_mate", null);
            tos_base.Assert(obj5.Length <= 32767, "ary1.need_mate length out of range:", obj5.Length);
            bw.Write((ushort)obj5.Length);
            for (int t6 = 0, len6 = obj5.Length; t6 < len6; ++t6) {
                var obj6 = obj5[t6];
                SaveString(bw, obj6);
            }
            string[] obj7 = obj2.hero_of_expertise;
            tos_base.Assert(obj7 != null, "null value: ary1.hero_of_expertise", null);
            tos_base.Assert(obj7.Length <= 32767, "ary1.hero_of_expertise length out of range:", obj7.Length);
            bw.Write((ushort)obj7.Length);
            for (int t8 = 0, len8 = obj7.Length; t8 < len8; ++t8) {
                var obj8 = obj7[t8];
                SaveString(bw, obj8);
            }
            string[] obj9 = obj2.online_day;
            tos_base.Assert(obj9 != null, "null value: ary1.online_day", null);
            tos_base.Assert(obj9.Length <= 32767, "ary1.online_day length out of range:", obj9.Length);
            bw.Write((ushort)obj9.Length);
            for (int t10 = 0, len10 = obj9.Length; t10 < len10; ++t10) {
                var obj10 = obj9[t10];
                SaveString(bw, obj10);
            }
            string[] obj11 = obj2.online_time;
            tos_base.Assert(obj11 != null, "null value: ary1.online_time", null);
            tos_base.Assert(obj11.Length <= 32767, "ary1.online_time length out of range:", obj11.Length);
            bw.Write((ushort)obj11.Length);
            for (int t12 = 0, len12 = obj11.Length; t12 < len12; ++t12) {
                var obj12 = obj11[t12];
                SaveString(bw, obj12);
            }
            string[] obj13 = obj2.signature;
            tos_base.Assert(obj13 != null, "null value: ary1.signature", null);
            tos_base.Assert(obj13.Length <= 32767, "ary1.signature length out of range:", obj13.Length);
            bw.Write((ushort)obj13.Length);
            for (int t14 = 0, len14 = obj13.Length; t14 < len14; ++t14) {
                var obj14 = obj13[t14];
                SaveString(bw, obj14);
            }
            bw.Write(sid);
        }
    }
