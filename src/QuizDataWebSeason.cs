/*
 * Holds one match's season, stage, two team ids, fixture time, status and result.
 */
using UnityEngine;

public class QuizDataWebSeason {
    
    public int  season_id;
    public int  current_session_id;
    public int  team_A;
    public int  team_B;
    public int  fixture;
    public int  status;
    public int  result;

    public string title;
}
