// Stand-in for the game's server: the /api/v1 routes the game calls, on this machine, state in memory, users from users.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class Server
{
    class User { public string customerUUID { get; set; } public string username { get; set; } public string password { get; set; } public string emailAddress { get; set; } public string firstName { get; set; } public string lastName { get; set; } }

    static List<User> users;
    static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
    static readonly List<(string customer, int score, int level)> scores = new List<(string, int, int)>();
    public static readonly List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();

    static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine("game server on http://127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(int port)
    {
        users = JsonSerializer.Deserialize<List<User>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")));
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                int status = 200;
                object answer;
                lock (sessions) answer = Answer(context.Request, ref status);
                var body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }

    static object Fail(string error) => new { success = false, error };

    static object Answer(HttpListenerRequest request, ref int status)
    {
        var fields = new Dictionary<string, string>();
        foreach (string key in request.QueryString) if (key != null) fields[key] = request.QueryString[key];
        if (request.HasEntityBody)
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            foreach (string key in form) if (key != null) fields[key] = form[key];
        }
        string Field(string key) => fields.TryGetValue(key, out var v) ? v ?? "" : "";
        var path = request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (path.Length < 3 || path[0] != "api" || path[1] != "v1") { status = 404; return Fail("not found"); }

        switch (path[2])
        {
            case "login":
                if (Field("username") == "" || Field("password") == "") return Fail("Username and password are required");
                var user = users.FirstOrDefault(u => u.username == Field("username") && u.password == Field("password"));
                if (user == null) return Fail("Invalid username or password");
                sessions[user.customerUUID] = Guid.NewGuid().ToString();
                return new { success = true, user.customerUUID, sessionUUID = sessions[user.customerUUID], user.emailAddress, user.username, user.firstName, user.lastName };
            case "logout":
                return sessions.Remove(Field("customerUUID")) ? new { success = true } : Fail("No session for this customer");
            case "savescore":
                if (!sessions.ContainsKey(Field("customerUUID"))) return Fail("Not logged in");
                if (!int.TryParse(Field("score"), out var score) || !int.TryParse(Field("level"), out var level)) return Fail("Score and level must be numbers");
                scores.Add((Field("customerUUID"), score, level));
                return new { success = true };
            case "gettopscores":
                var best = scores.GroupBy(s => s.customer).Select(g => new { username = users.First(u => u.customerUUID == g.Key).username, score = g.Max(s => s.score) });
                return new { success = true, user_scores = best.OrderByDescending(s => s.score).ToList() };
            case "gettopscoresbyuser":
                var own = scores.Where(s => path.Length > 3 && s.customer == path[3]).OrderByDescending(s => s.score);
                return new { success = true, user_scores = own.Select(s => new { s.score, s.level }).ToList() };
            case "contact_us":
                if (Field("email") == "" || Field("message") == "") return Fail("Email and message are required");
                messages.Add(fields);
                return new { success = true, message = "Message received" };
            case "forgot_password":
                var known = users.FirstOrDefault(u => u.emailAddress == Field("email"));
                if (known == null) return Fail("No account has this email");
                return new { success = true, message = "Password reset instructions were sent to " + known.emailAddress };
            case "code_redem":
                // The code-redemption check always refuses.
                return Fail("This code cannot be redeemed");
            default:
                status = 404;
                return Fail("not found");
        }
    }
}
