/*
 * Decodes one server reply from a binary stream into two public integer fields plus the sid, using
 * the reader's little-endian 32-bit reads.
 */
using System.IO;

/// <summary>
/// Server reply player.game_time_today: the fields in wire order, then sid.
/// </summary>
public class toc_player_game_time_today : toc_base
{
    public int anti_addiction;
    public int game_time;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "game_time_today"; } }
    public override string Name { get { return "toc_player_game_time_today"; } }
    public override int Id { get { return 131363; } }

    /// <summary>
    /// The reads consume the stream in sequence, so swapping any two assigns the wrong values; a
    /// stream that ends early makes a read throw.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        anti_addiction = br.ReadInt32();
        game_time = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
