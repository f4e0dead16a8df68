/*
 * Encodes a fight chat message as type, an Int64 pid, the msg string through SaveString,
 * command_id, then sid. This write order is the wire layout the receiver must read.
 */
using System;
using System.IO;

class tos_fight_chat : tos_base
{
	public System.Int32 type;
	[global::졶.NORVINOSerialize(0, false)]
	public System.Int64 pid;
	public System.String msg;
	public System.Int32 command_id;

	public override string Typ { get { return "fight"; } }
	public override string Key { get { return "chat"; } }
	public override string Name { get { return "tos_fight_chat"; } }
	public override int Id { get { return 0x40028; } }

	public override void Save(BinaryWriter bw)
	{
		bw.Write(type);
		bw.Write(pid);
		SaveString(bw, msg);
		bw.Write(command_id);
		bw.Write(sid);
	}
}
