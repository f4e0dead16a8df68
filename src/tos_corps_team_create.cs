/*
 * Encodes a team-create request whose body holds only sid. It shares Id 0x00070029 with
 * toc_corps_team_create.
 */
using System.IO;
class tos_corps_team_create : tos_base
{
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_create"; } }
	public override string Name { get { return "tos_corps_team_create"; } }
	public override int Id { get { return 0x00070029; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(sid);
	}
}
