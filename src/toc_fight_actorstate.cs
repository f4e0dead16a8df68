/*
 * Decodes a batch of actor states. Each entry is read field by field into a p_actor_state_toc,
 * with two nested length-prefixed arrays: a float position and a buff list in which each buff
 * carries its own Int32 from_ids array. The stream has no markers between fields, so the read
 * order must match the sender's byte layout exactly. The message ends with sid.
 */
using System.IO;

class toc_fight_actorstate : toc_base
{
    public p_actor_state_toc[] list;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actorstate"; } }
    public override string Name { get { return "toc_fight_actorstate"; } }
    public override int Id { get { return 0x40021; } }

    public override void Load(BinaryReader br)
    {
        // Every array in this message has a UInt16 length prefix, so a count of 0 gives an empty
        // array, never null.
        int sz = br.ReadUInt16();
        p_actor_state_toc[] temp = new p_actor_state_toc[sz];
        for (int i = 0; i < sz; i++)
        {
            p_actor_state_toc _temp = new p_actor_state_toc();
            _temp.id = br.ReadInt32();
            _temp.life = br.ReadInt32();
            {
                int sz2 = br.ReadUInt16();
                float[] temp2 = new float[sz2];
                for (int j = 0; j < sz2; j++)
                {
                    temp2[j] = br.ReadSingle();
                }
                _temp.pos = temp2;
            }
            _temp.state = br.ReadInt32();
            _temp.camp = br.ReadInt32();
            _temp.god_end = br.ReadInt32();
            _temp.immune = br.ReadInt32();
            _temp.hero_type = br.ReadInt32();
            _temp.fight_level = br.ReadInt32();
            {
                // The buff list comes after the actor's scalar fields; each buff is read as its
                // id, its from_ids, then its start and end time.
                int sz2 = br.ReadUInt16();
                p_actor_buff_toc[] temp2 = new p_actor_buff_toc[sz2];
                for (int j = 0; j < sz2; j++)
                {
                    p_actor_buff_toc _temp2 = new p_actor_buff_toc();
                    _temp2.buff_id = br.ReadInt32();
                    {
                        int sz3 = br.ReadUInt16();
                        int[] temp3 = new int[sz3];
                        for (int m = 0; m < sz3; m++)
                        {
                            temp3[m] = br.ReadInt32();
                        }
                        _temp2.from_ids = temp3;
                    }
                    _temp2.start_time = br.ReadInt32();
                    _temp2.end_time = br.ReadInt32();
                    temp2[j] = _temp2;
                }
                _temp.buff_list = temp2;
            }
            temp[i] = _temp;
        }
        list = temp;
        sid = br.ReadUInt32();
    }
}
