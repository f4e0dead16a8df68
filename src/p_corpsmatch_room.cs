/*
 * Plain data record holding a room id and two teams' names and icons.
 */
using UnityEngine;
using System.Collections.Concurrent;

public class p_corpsmatch_room {
    public int room_id ; 
    public string team1 ; 
    public int icon1 ; 
    public string team2 ; 
    public int icon2 ; 
}
