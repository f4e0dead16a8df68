/*
 * Decodes an item transform message as two ItemInfo values, from and then to, each read as int ID,
 * int cnt and float day, followed by sid.
 */
using UnityEngine;
using System.IO;

class toc_player_item_transform : toc_base
{
    //ItemInfo
    public ItemInfo from;
    //ItemInfo
    public ItemInfo to;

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
            return "item_transform";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_item_transform";
        }
    }

    public override int Id
    {
        get
        {
            return 131207;
        }
    }

    public override void Load(BinaryReader br)
    {
        // The from block must be read first. Both blocks share one 12-byte layout, so swapping the
        // order would silently swap the two items rather than fail.
        ItemInfo val1 = new ItemInfo();
        val1.ID = br.ReadInt32();
        val1.cnt = br.ReadInt32();
        val1.day = br.ReadSingle();
        this.from = val1;

        ItemInfo val2 = new ItemInfo();
        val2.ID = br.ReadInt32();
        val2.cnt = br.ReadInt32();
        val2.day = br.ReadSingle();
        this.to = val2;

        this.sid = br.ReadUInt32();
    }
}
