/*
 * Decodes a lottery display message: an int type, then two string lists, lucky_list and
 * recent_list, each with its own UInt16 count and LoadString entries, then sid.
 */
using UnityEngine;
using System;
using System.IO;

class toc_player_new_lottery_show : toc_base
{
    //int32
    public int type;
    //string[]
    public string[] lucky_list;
    //string[]
    public string[] recent_list;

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
            return "new_lottery_show";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_new_lottery_show";
        }
    }

    public override int Id
    {
        get
        {
            return 131209;
        }
    }

    public override void Load(BinaryReader br)
    {
        this.type = br.ReadInt32();

        // The strings follow one another directly, so each list's count decides where the next
        // list begins.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        string[] ary1 = new string[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            ary1[idx1] = LoadString(br);
        }
        this.lucky_list = ary1;

        // An empty lucky_list is a count of zero followed directly by the count for recent_list.
        UInt32 cnt2 = (UInt32)br.ReadUInt16();
        string[] ary2 = new string[cnt2];
        for (int idx2 = 0; idx2 < cnt2; ++idx2)
        {
            ary2[idx2] = LoadString(br);
        }
        this.recent_list = ary2;

        this.sid = br.ReadUInt32();
    }
}
