// Stand-in for the quiz web API that QuizManager names by host (QUIZ_SITE_CURRENT, _TEAM, _PAST): a plain HTTP
// server on 127.0.0.1:17780, where assets/hosts.txt points the API's host. It answers the three GETs with flat JSON
// objects (one per match or team, as the client's regex and JsonUtility read them) from the quiz data it holds:
// this season's open matches, the teams, and last season's decided matches. Bets and results go through the game
// server's quiz messages (ProfileHandlers.cs).
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class QuizWeb
    {
        public const int Port = 17780;

        static readonly object[][] Teams = { new object[] { 1, "Red Foxes", "team_1" }, new object[] { 2, "Blue Owls", "team_2" }, new object[] { 3, "Green Bears", "team_3" }, new object[] { 4, "Grey Wolves", "team_4" } };

        static HttpListener s_listener;

        /// <summary>
        /// Starts serving unless another server on this machine already serves the same data.
        /// </summary>
        public static void Start()
        {
            try
            {
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                listener.Start();
                s_listener = listener;
                new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            }
            catch (HttpListenerException e)
            {
                Console.WriteLine("[quiz web] port {0} not taken: {1}", Port, e.Message);
            }
        }

        public static void Stop()
        {
            if (s_listener != null)
                s_listener.Close();
            s_listener = null;
        }

        static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }
                string body = Answer(c.Request.Url.AbsolutePath);
                Console.WriteLine("[quiz web] {0}", c.Request.Url.PathAndQuery);
                c.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                c.Response.ContentType = "application/json";
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        }

        /// <summary>
        /// Season 2's first round is open for bets (status 2) until a day from now; season 1's matches are decided (status 3).
        /// </summary>
        static string Answer(string path)
        {
            int day = World.Now() / 86400 * 86400;
            switch (path.TrimEnd('/'))
            {
                case "/api/quiz":
                    return "[" + Match(2, 1, 1, 2, day + 86400, 2, 0, "Round of 16: match 1") + "," + Match(2, 1, 3, 4, day + 86400 + 7200, 2, 0, "Round of 16: match 2") + "]";
                case "/api/quiz/team_info":
                    string[] teams = Array.ConvertAll(Teams, t => string.Format("{{\"team_id\":{0},\"team_name\":\"{1}\",\"team_logo\":\"{2}\"}}", t[0], t[1], t[2]));
                    return "[" + string.Join(",", teams) + "]";
                case "/api/quiz/past":
                    return "[" + Match(1, 4, 1, 3, day - 30 * 86400, 3, 1, "Final") + "]";
                default:
                    return null;
            }
        }

        static string Match(int season, int session, int teamA, int teamB, int fixture, int status, int result, string title)
        {
            return string.Format("{{\"season_id\":{0},\"current_session_id\":{1},\"team_A\":{2},\"team_B\":{3},\"fixture\":{4},\"status\":{5},\"result\":{6},\"title\":\"{7}\"}}",
                season, session, teamA, teamB, fixture, status, result, title);
        }
    }
}
