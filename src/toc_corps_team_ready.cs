/*
 * Decodes a ready-state message as one boolean byte and then sid, the layout tos_corps_team_ready
 * writes under Id 0x00070030.
 */
using System.IO;
class toc_corps_team_ready : toc_base
{
		public bool ready;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_ready"; } }
	public override string Name { get { return "toc_corps_team_ready"; } }
	public override int Id { get { return 0x00070030; } }
	public override void Load(BinaryReader br) {
		ready = br.ReadBoolean();
		sid = br.ReadUInt32();
	}
}
