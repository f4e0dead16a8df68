/*
 * Decodes a titles message into p_title_info entries, each a LoadString title, an int cnt and an
 * int type, then sid. tos_player_set_titles writes the same layout under the same Id and Key.
 */
using UnityEngine;
using System;
using System.IO;

class toc_player_set_titles : toc_base
{
    //p_title_info[]
    public p_title_info[] titles;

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
            return "set_titles";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_set_titles";
        }
    }

    public override int Id
    {
        get
        {
            return 131211;
        }
    }

    public override void Load(BinaryReader br)
    {
        // Entries are read in the order title, cnt, type, which must match the write order in
        // tos_player_set_titles.Save.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        p_title_info[] ary1 = new p_title_info[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            p_title_info val1 = new p_title_info();
            val1.title = LoadString(br);
            val1.cnt = br.ReadInt32();
            val1.type = br.ReadInt32();
            ary1[idx1] = val1;
        }
        this.titles = ary1;

        this.sid = br.ReadUInt32();
    }
}
