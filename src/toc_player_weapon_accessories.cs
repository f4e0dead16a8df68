/*
 * Decodes one weapon's accessories: an int weapon, a UInt16 accessory count, and for each
 * accessory an int pos, an int item_id and a UInt16-counted int list, then sid.
 */
using UnityEngine;
using System;
using System.IO;

class toc_player_weapon_accessories : toc_base
{
	public int weapon;
    public accessory[] accessories;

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
			return "weapon_accessories";
		}
	}

	public override string Name
    {
		get
        {
			return "toc_player_weapon_accessories";
		}
	}

	public override int Id
    {
		get
        {
			return 131222;
		}
	}

	public override void Load(BinaryReader br)
    {
        this.weapon = br.ReadInt32();

        // This is the same accessory layout used inside each entry of
        // toc_player_weapon_accessory_data, but for a single weapon with no outer count.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        accessory[] ary1 = new accessory[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            accessory val1 = new accessory();
            val1.pos = br.ReadInt32();
            val1.item_id = br.ReadInt32();

            // A value count of zero gives an empty accessory_values array.
            UInt32 cnt2 = (UInt32)br.ReadUInt16();
            int[] ary2 = new int[cnt2];
            for (int idx2 = 0; idx2 < cnt2; ++idx2)
            {
                ary2[idx2] = br.ReadInt32();
            }
            val1.accessory_values = ary2;
            ary1[idx1] = val1;
        }
        this.accessories = ary1;

        this.sid = br.ReadUInt32();
	}
}
