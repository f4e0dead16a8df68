/*
 * Decodes a player message holding a list of phased purchase items, each made of five Int32
 * fields, then sid. p_phased_purchase_item, at the end of this file, is the record type, and
 * toc_player_phased_item_update reads it too.
 */
using UnityEngine;
using System;
using System.IO;

class toc_player_phased_purchase_data : toc_base
{
	public p_phased_purchase_item[] phased_purchase_list;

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
			return "phased_purchase_data";
		}
	}

	public override string Name
    {
		get
        {
			return "toc_player_phased_purchase_data";
		}
	}

	public override int Id
    {
		get
        {
			return 131223;
		}
	}

	public override void Load(BinaryReader br)
    {
        // Each item is a fixed 20 bytes, five 4-byte ints in the order below, so a count of 3 uses
        // 2 + 60 bytes before the sid.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        p_phased_purchase_item[] ary1 = new p_phased_purchase_item[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            p_phased_purchase_item val1 = new p_phased_purchase_item();
            val1.item_id = br.ReadInt32();
            val1.item_uid = br.ReadInt32();
            val1.phased_number = br.ReadInt32();
            val1.total_phased_number = br.ReadInt32();
            val1.mall_id = br.ReadInt32();
            ary1[idx1] = val1;
        }
        phased_purchase_list = ary1;

        this.sid = br.ReadUInt32();
	}
}

public class p_phased_purchase_item
{
    public int item_id;
    public int item_uid;
    public int phased_number;
    public int total_phased_number;
    public int mall_id;
}
