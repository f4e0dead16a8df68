/*
 * Decodes an update for one phased purchase item, using the same five-Int32 layout as the list
 * entries of toc_player_phased_purchase_data, followed by sid.
 */
using UnityEngine;
using System.IO;

class toc_player_phased_item_update : toc_base
{
	public p_phased_purchase_item item;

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
			return "phased_item_update";
		}
	}

	public override string Name
    {
		get
        {
			return "toc_player_phased_item_update";
		}
	}

	public override int Id
    {
		get
        {
			return 131224;
		}
	}

	public override void Load(BinaryReader br)
    {
        // There is no count prefix here: exactly 20 item bytes, then 4 sid bytes.
        p_phased_purchase_item val1 = new p_phased_purchase_item();
        val1.item_id = br.ReadInt32();
        val1.item_uid = br.ReadInt32();
        val1.phased_number = br.ReadInt32();
        val1.total_phased_number = br.ReadInt32();
        val1.mall_id = br.ReadInt32();
        this.item = val1;
        this.sid = br.ReadUInt32();
	}
}
