/*
 * Encodes a ready toggle as one boolean byte and then sid, the layout toc_corps_team_ready reads
 * under Id 0x00070030.
 */
using System.IO;
class tos_corps_team_ready : tos_base
{
		public bool ready;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_ready"; } }
	public override string Name { get { return "tos_corps_team_ready"; } }
	public override int Id { get { return 0x00070030; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(ready);
		bw.Write(sid);
	}
}
