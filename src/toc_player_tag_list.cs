/*
 * Decodes a tag list of p_tag pairs, each an int tag_id and an int value, then sid. p_tag is
 * nested in this class, so other code names it as toc_player_tag_list.p_tag.
 */
using UnityEngine;
using System;
using System.IO;

class toc_player_tag_list : toc_base
{
    //p_tag[]
    public p_tag[] tag_list;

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
            return "tag_list";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_tag_list";
        }
    }

    public override int Id
    {
        get
        {
            return 131204;
        }
    }

    public override void Load(BinaryReader br)
    {
        // Each pair is 8 bytes, so a count of 4 reads 2 + 32 bytes before sid. Duplicate tag_id
        // values are kept as separate entries.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        p_tag[] ary1 = new p_tag[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            p_tag val1 = new p_tag();
            val1.tag_id = br.ReadInt32();
            val1.value = br.ReadInt32();
            ary1[idx1] = val1;
        }
        this.tag_list = ary1;

        this.sid = br.ReadUInt32();
    }

    //p_tag
    public class p_tag
    {
        //int32
        public int tag_id;
        //int32
        public int value;
    }
}
