/*
 * Encodes a team-info request that carries only sid. toc_corps_team_info, under the same Id,
 * decodes the member list.
 */
using System.IO;
class tos_corps_team_info : tos_base
{
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_info"; } }
	public override string Name { get { return "tos_corps_team_info"; } }
	public override int Id { get { return 0x0007002a; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(sid);
	}
}
