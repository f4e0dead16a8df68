/*
 * Holds one team's id, name and logo string.
 */
using UnityEngine;

public class QuizDataWebTeam {
    public int  team_id;
    public string team_name;
    public string team_logo;
}
