/*
 * Decodes a corps-match room list from a BinaryReader: a 16-bit room count, then for each room its
 * id and two team name/icon pairs, and finally sid.
 */
using System.IO;
internal class toc_corpsmatch_match_list : toc_base {
    public p_corpsmatch_room[] list;
    public override string Typ { get { return  "corpsmatch"; } }
    public override string Key { get { return "match_list"; } }
    public override string Name { get { return "toc_corpsmatch_match_list"; } }
    public override int    Id { get { return 0x080010; } }
    public override void Load(BinaryReader br) {
        var list_Count = br.ReadUInt16();
        var list_tmp = new p_corpsmatch_room[list_Count];
        for(var list_i = 0; list_i < list_Count; list_i += 1) {
            var list_tmp_tmp = new p_corpsmatch_room();
            list_tmp_tmp.room_id = br.ReadInt32();
            list_tmp_tmp.team1 = LoadString(br);
            list_tmp_tmp.icon1 = br.ReadInt32();
            list_tmp_tmp.team2 = LoadString(br);
            list_tmp_tmp.icon2 = br.ReadInt32();
            list_tmp[list_i] = list_tmp_tmp;
        }
        // The array is assigned to list only after every room is read, so a stream that ends
        // mid-loop and throws leaves the previous list in place.
        list = list_tmp;
        sid = br.ReadUInt32();
    }
}
