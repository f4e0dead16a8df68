/*
 * Decodes a batch of recorded messages: a 16-bit count, then per message a float time, a 64-bit
 * player id, a 32-bit hero type and the text, then sid.
 */
using System.IO;
internal class p_record_message {
    public float pass_time;
    public long player_id;
    public int hero_type;
    public string msg;
}
internal class toc_record_message : toc_base {
    public p_record_message[] messages;
    public override string Typ { get { return  "record"; } }
    public override string Key { get { return "message"; } }
    public override string Name { get { return "toc_record_message"; } }
    public override int    Id { get { return 0x090007; } }
    public override void Load(BinaryReader br) {
        var messages_Count = br.ReadUInt16();
        var messages_tmp = new p_record_message[messages_Count];
        for(var messages_i = 0; messages_i < messages_Count; messages_i += 1) {
            var messages_tmp_tmp = new p_record_message();
            // pass_time is a 4-byte float read with ReadSingle, unlike the integer fields around
            // it.
            messages_tmp_tmp.pass_time = br.ReadSingle();
            messages_tmp_tmp.player_id = br.ReadInt64();
            messages_tmp_tmp.hero_type = br.ReadInt32();
            messages_tmp_tmp.msg = LoadString(br);
            messages_tmp[messages_i] = messages_tmp_tmp;
        }
        // messages is replaced as a whole on each Load; entries from an earlier Load are not kept.
        messages = messages_tmp;
        sid = br.ReadUInt32();
    }
}
