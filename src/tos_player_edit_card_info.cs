    /// <summary>
    /// Encodes an edit of the player's own card: is_show, province and city, then six string arrays
    /// each written as a 2-byte count followed by its strings, then sid. This byte layout is the
    /// one toc_player_viewcard_info.Load reads for its nested card_info, so the field order here
    /// must stay in step with that reader. Before each array is written, tos_base.Assert checks it
    /// for null and for length.
    /// </summary>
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
        public override void Save(System.IO.BinaryWriter bw) {
            p_view_card_info cardInfo = card_info;
            // This check comes first because every later line dereferences cardInfo.
            tos_base.Assert(cardInfo != null, "null value: this.card_info", null);
            bw.Write(cardInfo.is_show);
            SaveString(bw, cardInfo.province);
            SaveString(bw, cardInfo.city);
            string[] tags = cardInfo.tag;
            tos_base.Assert(tags != null, "null value: ary1.tag", null);
            // The length check sits before the (ushort) cast. The cast keeps only the low 16 bits,
            // so 70000, for example, would be written as 4464, and the reader would then take the
            // wrong number of strings.
            tos_base.Assert(tags.Length <= 32767, "ary1.tag length out of range:", tags.Length);
            bw.Write((ushort)tags.Length);
            // Each tag goes through SaveString, the counterpart of the LoadString the reader uses;
            // the count local holds Length for the whole loop.
            for (int i = 0, count = tags.Length; i < count; ++i) {
                SaveString(bw, tags[i]);
            }
            // The remaining five arrays repeat the same pattern of null check, length check, count
            // and loop, in the order need_mate, hero_of_expertise, online_day, online_time,
            // signature.
            string[] needMates = cardInfo.need_mate;
            tos_base.Assert(needMates != null, "null value: ary1.need_mate", null);
            tos_base.Assert(needMates.Length <= 32767, "ary1.need_mate length out of range:", needMates.Length);
            bw.Write((ushort)needMates.Length);
            for (int i = 0, count = needMates.Length; i < count; ++i) {
                SaveString(bw, needMates[i]);
            }
            string[] heroesOfExpertise = cardInfo.hero_of_expertise;
            tos_base.Assert(heroesOfExpertise != null, "null value: ary1.hero_of_expertise", null);
            tos_base.Assert(heroesOfExpertise.Length <= 32767, "ary1.hero_of_expertise length out of range:", heroesOfExpertise.Length);
            bw.Write((ushort)heroesOfExpertise.Length);
            for (int i = 0, count = heroesOfExpertise.Length; i < count; ++i) {
                SaveString(bw, heroesOfExpertise[i]);
            }
            string[] onlineDays = cardInfo.online_day;
            tos_base.Assert(onlineDays != null, "null value: ary1.online_day", null);
            tos_base.Assert(onlineDays.Length <= 32767, "ary1.online_day length out of range:", onlineDays.Length);
            bw.Write((ushort)onlineDays.Length);
            for (int i = 0, count = onlineDays.Length; i < count; ++i) {
                SaveString(bw, onlineDays[i]);
            }
            string[] onlineTimes = cardInfo.online_time;
            tos_base.Assert(onlineTimes != null, "null value: ary1.online_time", null);
            tos_base.Assert(onlineTimes.Length <= 32767, "ary1.online_time length out of range:", onlineTimes.Length);
            bw.Write((ushort)onlineTimes.Length);
            for (int i = 0, count = onlineTimes.Length; i < count; ++i) {
                SaveString(bw, onlineTimes[i]);
            }
            string[] signatures = cardInfo.signature;
            tos_base.Assert(signatures != null, "null value: ary1.signature", null);
            tos_base.Assert(signatures.Length <= 32767, "ary1.signature length out of range:", signatures.Length);
            bw.Write((ushort)signatures.Length);
            for (int i = 0, count = signatures.Length; i < count; ++i) {
                SaveString(bw, signatures[i]);
            }
            // sid goes last, matching the Load methods of these messages, which all read it last.
            bw.Write(sid);
        }
    }
