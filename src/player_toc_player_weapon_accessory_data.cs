/*
 * Decodes per-weapon accessory lists on three nested levels: weapons, each weapon's accessories,
 * and each accessory's int values, with every level prefixed by its own UInt16 count.
 * toc_player_weapon_accessories reads the same accessory layout for a single weapon.
 */
using UnityEngine;
using System;
using System.IO;

public class p_weapon_accessory_info
{
    public int weapon;
    public accessory[] accessories;
 }

class toc_player_weapon_accessory_data : toc_base
{
	public p_weapon_accessory_info[] list;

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
			return "weapon_accessory_data";
		}
	}

	public override string Name
    {
		get
        {
			return "toc_player_weapon_accessory_data";
		}
	}

	public override int Id
    {
		get
        {
			return 131221;
		}
	}

	public override void Load(BinaryReader br)
    {
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        p_weapon_accessory_info[] ary1 = new p_weapon_accessory_info[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            p_weapon_accessory_info val1 = new p_weapon_accessory_info();
            val1.weapon = br.ReadInt32();

            // Each accessory count is read right after its weapon int, so the counts are
            // interleaved with the data rather than gathered at the start.
            UInt32 cnt2 = (UInt32)br.ReadUInt16();
            accessory[] ary2 = new accessory[cnt2];
            for (int idx2 = 0; idx2 < cnt2; ++idx2)
            {
                accessory val2 = new accessory();
                val2.pos = br.ReadInt32();
                val2.item_id = br.ReadInt32();

                // A weapon with one accessory holding two values takes 4 + 2 + (4 + 4 + 2 + 2×4) =
                // 24 bytes.
                UInt32 cnt3 = (UInt32)br.ReadUInt16();
                int[] ary3 = new int[cnt3];
                for (int idx3 = 0; idx3 < cnt3; ++idx3)
                {
                    ary3[idx3] = br.ReadInt32();
                }
                val2.accessory_values = ary3;
                ary2[idx2] = val2;
            }
            val1.accessories = ary2;
            ary1[idx1] = val1;
        }
        list = ary1;

		this.sid = br.ReadUInt32();
	}
}
