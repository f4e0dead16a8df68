/*
 * Decodes vote results as two jagged integer tables. Load reads votes_num and then corps_num, each
 * as a 16-bit row count followed, per row, by a 16-bit length and that many 4-byte ints, and
 * finally sid. Id 524297.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corpsmatch_vote_result : toc_base
{
    /// <summary>
    /// Rows may differ in length, and any row may be empty.
    /// </summary>
    public int[][] votes_num ; 
    public int[][] corps_num ; 

    public override string Typ{
        get{
            return "corpsmatch";
        }
    }
    public override string Key{
        get{
            return "vote_result";
        }
    }
    public override string Name {
        get{
            return "toc_corpsmatch_vote_result";
        }
    }
    public override int Id{
        get{
            return 524297;
        }
    }
    public override void Load(BinaryReader br){
        var votes_num_n = br.ReadUInt16();
        int[][] votes_num;
        votes_num = new int[votes_num_n][];
        for(int i_votes_num=0; i_votes_num<votes_num_n; i_votes_num++ ) {
            // For example, rows of lengths 2 and 0 read as count 2, length 2, two ints, length 0:
            // 2 + 2 + 8 + 2 = 14 bytes.
            var item_n = br.ReadUInt16();
            int[] item;
            item = new int[item_n];
            for(int i_item=0; i_item<item_n; i_item++ ) {
                item[i_item] = br.ReadInt32();
            }
            votes_num[i_votes_num] = item;
        }
        this.votes_num = votes_num;
        // corps_num starts right after votes_num's last row, so the two tables must be read in
        // this order.
        var corps_num_n = br.ReadUInt16();
        int[][] corps_num;
        corps_num = new int[corps_num_n][];
        for(int i_corps_num=0; i_corps_num<corps_num_n; i_corps_num++ ) {
            var item_n = br.ReadUInt16();
            int[] item;
            item = new int[item_n];
            for(int i_item=0; i_item<item_n; i_item++ ) {
                item[i_item] = br.ReadInt32();
            }
            corps_num[i_corps_num] = item;
        }
        this.corps_num = corps_num;
        this.sid = br.ReadUInt32();
    }
}
