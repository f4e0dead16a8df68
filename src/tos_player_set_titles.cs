/*
 * Encodes a titles message: Save writes a UInt16 count, then each p_title_info as title string,
 * cnt and type, then sid, matching what toc_player_set_titles.Load reads under the same Id.
 */
using UnityEngine;
using System;
using System.IO;

class tos_player_set_titles : tos_base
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
            return "tos_player_set_titles";
        }
    }

    public override int Id
    {
        get
        {
            return 131211;
        }
    }

    public override void Save(BinaryWriter bw)
    {
        p_title_info[] ary1 = this.titles;
        Assert(ary1 != null, "null value: this.titles", null);
        // The length is limited to 0x7fff (32767) before the cast to UInt16, so when the check
        // holds the written count fits without truncation.
        Assert(ary1.Length <= 0x7fff, "this.titles length out of range:", ary1.Length);
        bw.Write((UInt16)ary1.Length);
        for (int idx1 = 0; idx1 < ary1.Length; ++idx1)
        {
            p_title_info val1 = ary1[idx1];
            Assert(val1 != null, "null value: ary1[idx2]", null);
            SaveString(bw, val1.title);
            bw.Write(val1.cnt);
            bw.Write(val1.type);
        }
        bw.Write(this.sid);
    }
}
