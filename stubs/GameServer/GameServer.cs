// Stands in for the game's HTTP server: users, saved data, mail, bug reports, purchase receipts,
// coupon and version, kept in memory. Settings (environment variables): GAME_SERVER_PORT, GAME_SERVER_ADMIN_ID,
// GAME_SERVER_ADMIN_PASS, GAME_SERVER_COUPON, GAME_SERVER_COUPON_REWARD, GAME_SERVER_VERSION,
// GAME_SERVER_TIME (see the README).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public class GameServer
{
    const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

    static Dictionary<string, ServerUser> ms_users = new Dictionary<string, ServerUser>();
    static List<Dictionary<string, object>> ms_posts = new List<Dictionary<string, object>>();
    static List<Dictionary<string, object>> ms_bugs = new List<Dictionary<string, object>>();
    static List<Dictionary<string, object>> ms_receipts = new List<Dictionary<string, object>>();
    static int ms_lastPostID = 0;
    static int ms_lastBugID = 0;
    // The clock answered: the GAME_SERVER_TIME setting (else now) at start, running on from there.
    static DateTime ms_startTime;
    static DateTime ms_startClock = DateTime.Now;

    static string Setting(string _name, string _default)
    {
        string value = Environment.GetEnvironmentVariable(_name);
        return string.IsNullOrEmpty(value) ? _default : value;
    }

    static string Now()
    {
        return (ms_startTime + (DateTime.Now - ms_startClock)).ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
    }

    static int Main(string[] _args)
    {
        string time = Setting("GAME_SERVER_TIME", string.Empty);
        ms_startTime = time.Length > 0 ? DateTime.Parse(time, CultureInfo.InvariantCulture) : DateTime.Now;

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", Setting("GAME_SERVER_PORT", "8080")));
        listener.Start();
        Console.WriteLine("GameServer: listening on " + string.Join(" ", listener.Prefixes));

        // One request at a time, so the stores need no locks.
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            string path = context.Request.Url.AbsolutePath.Trim('/');

            Dictionary<string, object> answer = Answer(path, form, context.Request.Headers["Authorization"]);
            Console.WriteLine(string.Format("GameServer: {0} -> {1}", path, answer["result"]));

            byte[] data = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }

    static Dictionary<string, object> Result(int _result)
    {
        return new Dictionary<string, object> { { "result", _result } };
    }

    static int Number(NameValueCollection _form, string _key)
    {
        int value;
        return int.TryParse(_form[_key], out value) ? value : -1;
    }

    static ServerUser FindUser(int _gameUserID)
    {
        foreach (ServerUser user in ms_users.Values)
            if (user.GameUserID == _gameUserID)
                return user;
        return null;
    }

    static Dictionary<string, object> FindByID(List<Dictionary<string, object>> _list, string _key, int _id)
    {
        foreach (Dictionary<string, object> item in _list)
            if ((int)item[_key] == _id)
                return item;
        return null;
    }

    static List<object> PostsOf(string _uuid)
    {
        List<object> list = new List<object>();
        foreach (Dictionary<string, object> post in ms_posts)
            if ((string)post["UUID"] == _uuid)
                list.Add(post);
        return list;
    }

    static Dictionary<string, object> Answer(string _path, NameValueCollection _form, string _token)
    {
        Dictionary<string, object> answer = Result(0);
        switch (_path)
        {
            case "user/login":
            {
                string uuid = _form["UUID"];
                if (string.IsNullOrEmpty(uuid))
                    return Result(100);
                ServerUser user;
                if (!ms_users.TryGetValue(uuid, out user))
                {
                    user = new ServerUser { UUID = uuid, GameUserID = ms_users.Count + 1, saveTime = Now() };
                    ms_users[uuid] = user;
                }
                user.token = Guid.NewGuid().ToString("N");
                answer["token"] = user.token;
                return answer;
            }
            case "user":
            {
                foreach (ServerUser user in ms_users.Values)
                {
                    if (user.token != _token)
                        continue;
                    answer["UserInfo"] = user.GameUserID;
                    answer["time"] = Now();
                    answer["saveTime"] = user.saveTime;
                    return answer;
                }
                return Result(100);
            }
            case "user/saveData":
            {
                ServerUser user = FindUser(Number(_form, "GameUserID"));
                if (null == user)
                    return Result(100);
                foreach (string key in new string[] { "gameData", "shopData", "collectData", "misstionData" })
                    if (null != _form[key])
                        user.sections[key] = _form[key];
                user.saveTime = Now();
                answer["saveTime"] = user.saveTime;
                return answer;
            }
            case "user/loadData":
            {
                ServerUser user = FindUser(Number(_form, "GameUserID"));
                if (null == user)
                    return Result(100);
                answer["UserInfo"] = user.sections;
                return answer;
            }
            case "user/version":
                answer["version"] = Setting("GAME_SERVER_VERSION", "1.0");
                return answer;
            case "user/coupon":
            {
                long reward;
                long.TryParse(Setting("GAME_SERVER_COUPON_REWARD", "0"), out reward);
                answer["number"] = Setting("GAME_SERVER_COUPON", string.Empty);
                answer["reward"] = reward;
                return answer;
            }
            case "post/list":
            {
                ServerUser user = FindUser(Number(_form, "GameUserID"));
                if (null == user)
                    return Result(100);
                answer["list"] = PostsOf(user.UUID);
                return answer;
            }
            case "post/receive":
            {
                Dictionary<string, object> post = FindByID(ms_posts, "PostID", Number(_form, "PostID"));
                if (null == post)
                    return Result(1);
                ms_posts.Remove(post);
                answer["data"] = post;
                return answer;
            }
            case "bug/add":
            {
                if (string.IsNullOrEmpty(_form["dest"]))
                    return Result(1);
                ms_bugs.Add(new Dictionary<string, object> {
                    { "BugID", ++ms_lastBugID }, { "BugType", Number(_form, "BugType") }, { "UUID", _form["UUID"] ?? string.Empty },
                    { "email", _form["email"] ?? string.Empty }, { "dest", _form["dest"] }, { "saveAt", Now() } });
                return answer;
            }
            case "inapp/add":
            {
                Dictionary<string, object> receipt = new Dictionary<string, object>();
                foreach (string key in _form.AllKeys)
                    receipt[key] = _form[key];
                ms_receipts.Add(receipt);
                return answer;
            }
        }

        // The admin tool's requests.
        if (_form["id"] != Setting("GAME_SERVER_ADMIN_ID", "admin") || _form["pass"] != Setting("GAME_SERVER_ADMIN_PASS", "admin"))
            return Result(102);

        switch (_path)
        {
            case "post/add":
                if (string.IsNullOrEmpty(_form["UUID"]) || string.IsNullOrEmpty(_form["postText"]))
                    return Result(101);
                ms_posts.Add(new Dictionary<string, object> {
                    { "PostID", ++ms_lastPostID }, { "UUID", _form["UUID"] }, { "postType", Number(_form, "postType") },
                    { "postValue", Number(_form, "postValue") }, { "postText", _form["postText"] }, { "createData", Now() } });
                return answer;
            case "post/listEdit":
                if (string.IsNullOrEmpty(_form["UUID"]))
                    return Result(101);
                answer["list"] = PostsOf(_form["UUID"]);
                return answer;
            case "post/delete":
            {
                Dictionary<string, object> post = FindByID(ms_posts, "PostID", Number(_form, "PostID"));
                if (null == post)
                    return Result(1);
                ms_posts.Remove(post);
                return answer;
            }
            case "post/clear":
                ms_posts.Clear();
                return answer;
            case "bug/listEdit":
                answer["list"] = ms_bugs;
                return answer;
            case "bug/delete":
            {
                Dictionary<string, object> bug = FindByID(ms_bugs, "BugID", Number(_form, "BugID"));
                if (null == bug)
                    return Result(1);
                ms_bugs.Remove(bug);
                return answer;
            }
            case "bug/clear":
                ms_bugs.Clear();
                return answer;
        }
        return Result(-1);
    }
}
