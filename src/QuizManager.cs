/*
 * Holds quiz data fetched from a web service and sends and logs the quiz network messages.
 * GetPlatformQuizInfo chains three requests: current seasons, then teams, then, through
 * GetPastQuizInfo, past seasons. Each step runs inside the previous step's callback, so the team
 * list is filled before either merge reads it. Each merge pairs every season record with the team
 * names and logos looked up by id, and stores the result in static lists that the UI reads. When
 * the past data is ready, the ui_panelquiz_updateView event is dispatched. A
 * toc_player_quiz_update message stores have_reward in the "Quiz" switch and restarts the whole
 * chain.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

//竞猜的信息
public class QuizManager
{
    
    /// <summary>
    /// Endpoints for the current season, past seasons, team info and results. GetUrlByType builds
    /// request URLs from the first three.
    /// </summary>
    public static string QUIZ_SITE_CURRENT = "http://quiz-api.example/api/quiz";          //请求当前赛季数据
    public static string QUIZ_SITE_PAST = "http://quiz-api.example/api/quiz/past"; //请求过往赛季数据
    public static string QUIZ_SITE_TEAM = "http://quiz-api.example/api/quiz/team_info";          //请求队伍数据
    public static string QUIZ_SITE_RESULT = "http://quiz-api.example/api/quiz/result";            //请求竞猜结果数据



    //从网页获取数据以及玩家竞猜记录
    public static List<QuizDataWebSeason> quizWebDataSeason = new List<QuizDataWebSeason>();
    /// <summary>
    /// Non-greedy match of one {...} span. Each response is split into these spans instead of being
    /// parsed as one JSON array, so each record must be a flat object on one line: a nested brace
    /// ends the match early, and "." does not cross line breaks.
    /// </summary>
    public const string pattern = "\\{.*?\\}";
    public static string quizTestJsonUrl = "quizTest1";        //网页地址
    /// <summary>
    /// Raw text of the last season response, kept as received even when it is empty.
    /// </summary>
    public static string quiz_web_season_json;

    /// <summary>
    /// Current-season records joined with their team display data. PanelMain2's quiz button depends
    /// on this list.
    /// </summary>
    public static List<QuizDataWebMergeData> quizWebDataMerge = new List<QuizDataWebMergeData>();
    public static List<QuizDataWebTeam> quizWebDataTeam = new List<QuizDataWebTeam>();
    public static string quiz_web_team_json;

    //从网页获取过往赛季的数据
    public static List<QuizDataWebSeason> past_quizWebDataSeason = new List<QuizDataWebSeason>();
    public static List<QuizDataWebMergeData> past_quizWebDataMerge = new List<QuizDataWebMergeData>();
    public static string past_quiz_web_season_json;

    //生成url
    public static string GetUrlByType(int type = 1) {
        //url组成："http://quiz-api.example/api/quiz?client_id=xxxx"
        string url = "";
        string clientId = "CLIENT_ID_PLACEHOLDER";           //打包时的client_id，常量。

        // 3 selects past seasons, 2 selects teams, and any other value, including the default 1,
        // selects the current season. The client id is added as a query parameter.
        if (type == 3) {
            url = string.Format("{0}?client_id={1}", QUIZ_SITE_PAST, clientId);
        } else if (type == 2) {
            url = string.Format("{0}?client_id={1}", QUIZ_SITE_TEAM, clientId);
        } else{
            url = string.Format("{0}?client_id={1}", QUIZ_SITE_CURRENT, clientId);
        }
        Debug.Log(string.Format("【赛季】请求url：{0}", url));
        return url;
    }


    public static void GetPlatformQuizInfo() {
        //4.拉取网页json数据
        ResourceManager.LoadWebData(GetUrlByType(1), delegate (string str) 
        {
            quiz_web_season_json = str;
            // The list is cleared before parsing, so an empty or unmatched response leaves it
            // empty instead of holding old records.
            quizWebDataSeason.Clear();
            if (!string.IsNullOrEmpty(quiz_web_season_json))
            {
                Debug.Log(string.Format("【赛季】web quiz {0}", quiz_web_season_json));
                if (Regex.IsMatch(quiz_web_season_json, pattern))
                {
                    MatchCollection mc = Regex.Matches(quiz_web_season_json, pattern);
                    foreach (Match item in mc)
                    {
                        quizWebDataSeason.Add(JsonUtility.FromJson<QuizDataWebSeason>(item.Value));
                    }
                }
            }
            Debug.Log(string.Format("【赛季】web season长度:{0}", quizWebDataSeason.Count));

            // The team request starts only after the season list is parsed, because the merge
            // below needs both lists.
            ResourceManager.LoadWebData(GetUrlByType(2), delegate (string teamStr)
            {
                quiz_web_team_json = teamStr;
                quizWebDataTeam.Clear();
                if (!string.IsNullOrEmpty(quiz_web_team_json))
                {
                    Debug.Log(string.Format("【赛季】web team:{0}", quiz_web_team_json));
                    if (Regex.IsMatch(quiz_web_team_json, pattern))
                    {
                        MatchCollection mc = Regex.Matches(quiz_web_team_json, pattern);
                        foreach (Match item in mc)
                        {
                            quizWebDataTeam.Add(JsonUtility.FromJson<QuizDataWebTeam>(item.Value));
                        }
                    }
                }
                Debug.Log(string.Format("【赛季】web team长度:{0}", quizWebDataTeam.Count));
                for (int i = 0; i < quizWebDataTeam.Count; i++)
                {
                    Debug.Log(string.Format("【赛季】：{0}, 名字：{1}", quizWebDataTeam[i].team_id, quizWebDataTeam[i].team_name));
                    Debug.Log(string.Format("【赛季】：logo:{0}", quizWebDataTeam[i].team_logo));
                }

                //请求队伍的信息，放到季数表中
                //--->循环竞猜数据表
                quizWebDataMerge.Clear();
                for (int i = 0; i < quizWebDataSeason.Count; i++)
                {
                    //---> 组成我要的竞猜数据
                    QuizDataWebMergeData data = new QuizDataWebMergeData();
                    data.seasonData = quizWebDataSeason[i];
                    //循环找队伍数据，找出确定的队伍信息
                    foreach (QuizDataWebTeam item in quizWebDataTeam)
                    {
                        // Team ids are matched against both sides of the record, so one team can
                        // fill both sides if the ids are equal. If a team id appears twice, the
                        // later entry wins. Unmatched sides keep their default values.
                        if (item.team_id == quizWebDataSeason[i].team_A)
                        {
                            Debug.Log(string.Format("【赛季】：找到team_A的ID:{0}, name: {1}, status: {2}", item.team_id, item.team_name, quizWebDataSeason[i].status));
                            data.team_A_name = item.team_name;
                            data.team_A_logo = item.team_logo;
                        }
                        if (item.team_id == quizWebDataSeason[i].team_B)
                        {
                            Debug.Log(string.Format("【赛季】：找到team_B的ID:{0}, name: {1}, status: {2}", item.team_id, item.team_name, quizWebDataSeason[i].status));
                            data.team_B_name = item.team_name;
                            data.team_B_logo = item.team_logo;
                        }
                    }
                    // The side indexes come from the record's position, so records 0 and 1 get A/B
                    // values of 1/2 and 2/3.
                    data.team_A_Index = i + 1;
                    data.team_B_Index = i + 2;
                    quizWebDataMerge.Add(data);
                }
                Debug.Log(string.Format("【赛季】quizWebDataMerge长度：{0}", quizWebDataMerge.Count));
                // The quiz button is only switched on here, and only when PanelMain2 is already
                // open. An empty result does not hide it.
                if (quizWebDataMerge.Count > 0)     //有数据，在主界面显示竞猜按钮
                {
                    Debug.Log(string.Format("【赛季】有数据，主界面显示竞猜图标"));
                    if (UIManager.IsOpen<PanelMain2>())
                    {
                        UIManager.GetPanel<PanelMain2>().isShowQuizBtn(true);
                    }
                }

                //请求过往赛季的数据
                GetPastQuizInfo();
            });
        });
    }

    //请求过往赛季的数据
    private static void GetPastQuizInfo()
    {
        // Only the past-season records are fetched again. The merge below reuses the team list
        // filled by the earlier request.
        ResourceManager.LoadWebData(GetUrlByType(3), delegate (string lastQuizStr)
        {
            past_quiz_web_season_json = lastQuizStr;
            past_quizWebDataSeason.Clear();
            if (!string.IsNullOrEmpty(past_quiz_web_season_json))
            {
                Debug.Log(string.Format("【赛季】past_quiz_web_season_json {0}", past_quiz_web_season_json));
                if (Regex.IsMatch(past_quiz_web_season_json, pattern))
                {
                    MatchCollection mc = Regex.Matches(past_quiz_web_season_json, pattern);
                    foreach (Match item in mc)
                    {
                        past_quizWebDataSeason.Add(JsonUtility.FromJson<QuizDataWebSeason>(item.Value));
                    }
                }
            }
            Debug.Log(string.Format("【赛季】past_quizWebDataSeason长度:{0}", past_quizWebDataSeason.Count));



            past_quizWebDataMerge.Clear();
            for (int i = 0; i < past_quizWebDataSeason.Count; i++)
            {
                //---> 组成我要的竞猜数据
                QuizDataWebMergeData data = new QuizDataWebMergeData();
                data.seasonData = past_quizWebDataSeason[i];
                //循环找队伍数据，找出确定的队伍信息
                foreach (QuizDataWebTeam item in quizWebDataTeam)
                {
                    // The same team matching as the current merge, but without side indexes.
                    if (item.team_id == past_quizWebDataSeason[i].team_A)
                    {
                        data.team_A_name = item.team_name;
                        data.team_A_logo = item.team_logo;
                    }
                    if (item.team_id == past_quizWebDataSeason[i].team_B)
                    {
                        data.team_B_name = item.team_name;
                        data.team_B_logo = item.team_logo;
                    }
                }
                past_quizWebDataMerge.Add(data);
            }
            // Listeners refresh after both the current and past lists have been rebuilt.
            Debug.Log(string.Format("【赛季】past_quizWebDataMerge长度：{0}", past_quizWebDataMerge.Count));



            //刷新页面 
            GameDispatcher.Dispatch("ui_panelquiz_updateView");       
    });
    }

    //显示赛季界面的标题
    public static string GetSeasonTitle()
    {
        string title = "Mode: Season Quiz";
        // The title comes from the first current-season record only. A current_session_id of 4
        // gives "1 of 2", 3 gives "2 of 4", 2 gives "4 of 8", and any other value gives "8 of 16".
        // With no records, the generic title is kept.
        if (quizWebDataSeason.Count > 0)
        {
            int innitiaSeasonId = quizWebDataSeason[0].current_session_id;
            if (innitiaSeasonId == 4) { title = string.Format("Mode: 1 of 2"); }
            else if (innitiaSeasonId == 3) { title = string.Format("Mode: 2 of 4"); }
            else if (innitiaSeasonId == 2) { title = string.Format("Mode: 4 of 8"); }
            else { title = string.Format("Mode: 8 of 16"); }
        }
        return title;
    }



    #region 发协议收协议   

    //发送竞猜协议
    public static void Send_tos_player_quiz_select(int seasonId, int stageId, int teamId, int amount) {
        // Each sender logs its arguments and then sends one request, without waiting for or
        // checking a reply.
        Debug.Log(string.Format("【赛季】发送协议, tos_player_quiz_select。season:{0}, stage:{1}, teamID, {2}, amount, {3}", seasonId, stageId, teamId, amount));
        NetClient.Send(new tos_player_quiz_select
        {
            season_id = seasonId,
            stage_id = stageId,
            team_id = teamId,
            amount = amount
        });
    }

    //拉取竞猜信息
    public static void Send_tos_player_quiz_his() {
        Debug.Log(string.Format("【赛季】发送协议, tos_player_quiz_his"));
        NetClient.Send(new tos_player_quiz_his
        {

        });
    }

    //领取奖励
    public static void Send_tos_player_quiz_reward(int id) {
        Debug.Log(string.Format("【赛季】发送协议, tos_player_quiz_reward, id = {0}", id));
        NetClient.Send(new tos_player_quiz_reward
        {
            id = id
        });
    }

    //拉数据
    public static void Send_tos_player_quiz_update() {
        Debug.Log(string.Format("【赛季】发送协议, tos_player_quiz_update"));
        NetClient.Send(new tos_player_quiz_update
        {

        });
    }


    //收到竞猜数据
    static void Toc_player_quiz_select(toc_player_quiz_select proto) {
        Debug.Log(string.Format("【赛季】收到协议, toc_player_quiz_select..."));
    }

    //收到竞猜数据
    static void Toc_player_quiz_his(toc_player_quiz_his proto) {
        Debug.Log(string.Format("【赛季】收到协议, toc_player_quiz_his..."));
    }

    //领取奖励成功，下发message提示
    static void Toc_player_quiz_reward(toc_player_quiz_reward proto) {
        Debug.Log(string.Format("【赛季】收到协议, toc_player_quiz_reward..."));
    }

    //更新数据（重拉网页数据）
    static void Toc_player_quiz_update(toc_player_quiz_update proto) {
        Debug.Log(string.Format("【赛季】收到协议, have_reward: {0}, toc_player_quiz_update...，需要更新，重现拉数据", proto.have_reward));
        // The "Quiz" switch is set from have_reward before the web data is fetched again, so the
        // switch is updated even if a request fails.
        ConfigManager.GetConfig<ConfigSystemSwitch>().Set("Quiz", proto.have_reward, true);
        GetPlatformQuizInfo();
    }
    #endregion
}
