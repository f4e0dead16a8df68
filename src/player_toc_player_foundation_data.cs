/*
 * Decodes a player message listing foundation records, each an int id and a one-byte rewarded
 * flag; Load reads a UInt16 count, then the records, then sid.
 */
using UnityEngine;
using System;
using System.IO;

public class p_foundation_info
{
    public int foundation_id;
    public bool rewarded;
 }

class toc_player_foundation_data : toc_base
{
	public p_foundation_info[] data;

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
			return "foundation_data";
		}
	}

	public override string Name
    {
		get
        {
			return "toc_player_foundation_data";
		}
	}

	public override int Id
    {
		get
        {
			return 131218;
		}
	}

	public override void Load(BinaryReader br)
    {
        // A UInt16 count caps the list at 65535 entries, and a count of zero gives an empty array.
        // Two records use 2 + 2×5 bytes before the 4-byte sid.
        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        p_foundation_info[] ary1 = new p_foundation_info[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            p_foundation_info val1 = new p_foundation_info();
            val1.foundation_id = br.ReadInt32();
            val1.rewarded = br.ReadBoolean();
            ary1[idx1] = val1;
        }
        data = ary1;
        
        this.sid = br.ReadUInt32();
	}
}
