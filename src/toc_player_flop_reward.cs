/*
 * Decodes a flop reward message: an ItemInfo list (int ID, int cnt, float day), then two int lists
 * of positions and colors, then sid.
 */
using UnityEngine;
using System;
using System.IO;

class toc_player_flop_reward : toc_base
{
    //ItemInfo[]
    public ItemInfo[] item_list;
    //int32[]
    public int[] pos_list;
    //int32[]
    public int[] color_list;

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
            return "flop_reward";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_flop_reward";
        }
    }

    public override int Id
    {
        get
        {
            return 131208;
        }
    }

    public override void Load(BinaryReader br)
    {
        // Each ItemInfo takes 12 bytes: two Int32 values and a 4-byte float read by ReadSingle.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        ItemInfo[] ary1 = new ItemInfo[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            ItemInfo val1 = new ItemInfo();
            val1.ID = br.ReadInt32();
            val1.cnt = br.ReadInt32();
            val1.day = br.ReadSingle();
            ary1[idx1] = val1;
        }
        this.item_list = ary1;

        // pos_list and color_list each carry their own UInt16 count, and Load does not check that
        // the three lists have equal lengths.
        UInt32 cnt2 = (UInt32)br.ReadUInt16();
        int[] ary2 = new int[cnt2];
        for (int idx2 = 0; idx2 < cnt2; ++idx2)
        {
            ary2[idx2] = br.ReadInt32();
        }
        this.pos_list = ary2;

        // A count of zero gives an empty array rather than null for any of the three lists.
        UInt32 cnt3 = (UInt32)br.ReadUInt16();
        int[] ary3 = new int[cnt3];
        for (int idx3 = 0; idx3 < cnt3; ++idx3)
        {
            ary3[idx3] = br.ReadInt32();
        }
        this.color_list = ary3;

        this.sid = br.ReadUInt32();
    }
}
