/*
 * Encodes a team-leave request with only sid, while toc_corps_team_leave, under the same Id, also
 * carries an is_kick flag.
 */
using System.IO;
class tos_corps_team_leave : tos_base
{
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_leave"; } }
	public override string Name { get { return "tos_corps_team_leave"; } }
	public override int Id { get { return 0x0007002f; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(sid);
	}
}
