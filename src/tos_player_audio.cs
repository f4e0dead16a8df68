using System.IO;

/// <summary>
/// Request player.audio: the fields in wire order, then sid.
/// </summary>
public class tos_player_audio : tos_base
{
    public int audio_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "audio"; } }
    public override string Name { get { return "tos_player_audio"; } }
    public override int Id { get { return 131085; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(audio_id);
        bw.Write(sid);
    }
}
