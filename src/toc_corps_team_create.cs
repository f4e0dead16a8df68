/*
 * Decodes a team-create message whose body is only the inherited sid; it shares Id 0x00070029 with
 * tos_corps_team_create.
 */
using System.IO;
class toc_corps_team_create : toc_base
{
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_create"; } }
	public override string Name { get { return "toc_corps_team_create"; } }
	public override int Id { get { return 0x00070029; } }
	public override void Load(BinaryReader br) {
		sid = br.ReadUInt32();
	}
}
