/*
 * Decodes a room list for one channel: an int channel, then a UInt16 count of p_room_info records,
 * each with seventeen fields mixing ints, a long, strings and booleans, then sid.
 */
using UnityEngine;
using System;
using System.IO;

class toc_player_subtype_room_list : toc_base
{
    //int32
    public int channel;
    //p_room_info[]
    public p_room_info[] list;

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
            return "subtype_room_list";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_subtype_room_list";
        }
    }

    public override int Id
    {
        get
        {
            return 131212;
        }
    }

    public override void Load(BinaryReader br)
    {
        this.channel = br.ReadInt32();

        UInt32 cnt1 = (UInt32)br.ReadUInt16();
        p_room_info[] ary1 = new p_room_info[cnt1];
        for (int idx1 = 0; idx1 < cnt1; ++idx1)
        {
            // Each record has a variable length because name, leader, leader_device and rule go
            // through LoadString, so a record cannot be skipped without reading every field.
            p_room_info val1 = new p_room_info();
            val1.id = br.ReadInt32();
            val1.name = LoadString(br);
            // leader_id is the only 8-byte integer; reading it as Int32 would shift every later
            // field by 4 bytes.
            val1.leader_id = br.ReadInt64();
            val1.leader = LoadString(br);
            val1.leader_hero = br.ReadInt32();
            val1.leader_device = LoadString(br);
            val1.map = br.ReadInt32();
            val1.rule = LoadString(br);
            val1.player_count = br.ReadInt32();
            val1.max_player = br.ReadInt32();
            val1.spectators_count = br.ReadInt32();
            // fight and password take one byte each through ReadBoolean, so password holds only a
            // flag here.
            val1.fight = br.ReadBoolean();
            val1.password = br.ReadBoolean();
            val1.cur_round = br.ReadInt32();
            val1.max_round = br.ReadInt32();
            val1.level = br.ReadInt32();
            val1.state = br.ReadInt32();
            ary1[idx1] = val1;
        }
        this.list = ary1;

        this.sid = br.ReadUInt32();
    }
}
