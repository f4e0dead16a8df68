/*
 * Joins a match with team logos, display names and icon indexes. getTimeStr formats the fixture as
 * hours, minutes, month and day, or returns fixed text when seasonData is null.
 */
using UnityEngine;

public class QuizDataWebMergeData {

    public QuizDataWebSeason    seasonData;
    public string               team_A_logo;
    public string               team_B_logo;

    // 方便界面显示的数据
    public string team_A_name = "A_name";
    public int team_A_Index = 1;
    public string team_B_name = "B_name";
    public int team_B_Index = 2;

    public string getTimeStr() {
        string timeStr = "12:00 on Jan. 1";

        if(seasonData != null) {
            timeStr = TimeUtil.GetTime(seasonData.fixture).ToString("HH:mm on M-d");
        }
        return timeStr;
    }
}
