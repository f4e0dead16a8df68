/*
 * Decodes a time-limited gift message: a gift id, a list of reward entries (a LoadString id and an
 * int buy value), then an int second_left and sid.
 */
using UnityEngine;
using System.IO;
using System;

public class p_timelimit_item
{
    public string reward_id;

    public int buy;
}

class toc_player_timelimit_gift : toc_base
{
	public int gift_id;
    public p_timelimit_item[] item_list;
    public Int32 second_left;

	public override string Typ
    {
		get
        {
			return "player";
		}
	}

	public override string Key
    {
		get
        {
			return "timelimit_gift";
		}
	}

	public override string Name
    {
		get
        {
			return "toc_player_timelimit_gift";
		}
	}

	public override int Id
    {
		get
        {
			return 131215;
		}
	}

	public override void Load(BinaryReader br)
    {
        // gift_id comes before the item count and second_left follows the list, so reading the
        // fields in any other order would misalign every later value.
        this.gift_id = br.ReadInt32();

        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        p_timelimit_item[] ary1 = new p_timelimit_item[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            p_timelimit_item val1 = new p_timelimit_item();
            val1.reward_id = LoadString(br);
            val1.buy = br.ReadInt32();
            ary1[idx1] = val1;
        }
        this.item_list = ary1;
        this.second_left = br.ReadInt32();
        this.sid = br.ReadUInt32();
	}
}
