/*
 * Encodes a misc log message: Save writes three ints and two strings in a fixed order, then sid.
 */
using UnityEngine;
using System;
using System.IO;

class tos_player_log_misc : tos_base
{
    //int32
    public int log_typ;
    //int32
    public int log_n1;
    //int32
    public int log_n2;
    //string
    public string log_s1;
    //string
    public string log_s2;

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
            return "log_misc";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_log_misc";
        }
    }

    public override int Id
    {
        get
        {
            return 131206;
        }
    }

    public override void Save(BinaryWriter bw)
    {
        // BinaryWriter writes each int as 4 little-endian bytes. This order is the wire layout, so
        // reordering these writes changes the encoded message.
        bw.Write(this.log_typ);
        bw.Write(this.log_n1);
        bw.Write(this.log_n2);
        SaveString(bw, this.log_s1);
        SaveString(bw, this.log_s2);
        bw.Write(this.sid);
    }
}
