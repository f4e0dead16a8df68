/*
 * Decodes a game-limit notice: a game mode string, a team flag and a 64-bit player id, then sid.
 */
using System.IO;
internal class toc_team_game_limit : toc_base {
    public string game_mode;
    public bool is_team;
    public long player_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "game_limit"; } }
    public override string Name { get { return "toc_team_game_limit"; } }
    public override int    Id { get { return 0x0a000d; } }
    public override void Load(BinaryReader br) {
        game_mode = LoadString(br);
        is_team = br.ReadBoolean();
        player_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
