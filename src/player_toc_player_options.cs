/*
 * Decodes a player message that carries option entries, each a type string read through LoadString
 * and an int value, followed by sid.
 */
using UnityEngine;
using System;
using System.IO;

public class option
{
    //string
    public string option_type;
    //int32
    public int option_val;
}

class toc_player_options : toc_base
{
    //option[]
    public option[] options;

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
            return "options";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_options";
        }
    }

    public override int Id
    {
        get
        {
            return 131199;
        }
    }

    public override void Load(BinaryReader br)
    {
        // Entries are stored in stream order with no lookup by key, so a repeated option_type
        // stays as two entries. The count is a UInt16, and zero gives an empty array.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        option[] ary1 = new option[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            option val1 = new option();
            val1.option_type = LoadString(br);
            val1.option_val = br.ReadInt32();
            ary1[idx1] = val1;
        }
        this.options = ary1;

        this.sid = br.ReadUInt32();
    }
}
