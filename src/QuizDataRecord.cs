/*
 * Pairs one history bet with its matched match. getGuessTeamName gives team_A's name when the
 * bet's team is team_A and team_B's name otherwise. isWrongResult counts missing data as wrong.
 */
using UnityEngine;

public class QuizDataRecord {
    
    public p_quiz_info      p_info;
    public QuizDataWebMergeData    webMergeData;

    public string getGuessTeamName() {

        string guessName = "null";

        if(p_info != null && webMergeData != null) {
            guessName = webMergeData.seasonData.team_A == p_info.team_id ? webMergeData.team_A_name : webMergeData.team_B_name;
        }

        return guessName;
    }

    public bool isWrongResult() {

        bool wrong = true;

        if(p_info != null && webMergeData != null) {
            wrong = webMergeData.seasonData.result == p_info.team_id ? false : true;
        }

        return wrong;
    }
}
