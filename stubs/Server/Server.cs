// Stand-in for the app's web server (not rebuilt here): accounts kept in memory from users.json,
// SMS codes printed on this console, the version data, the video list and the data folder's
// files, served by HttpListener on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using LitJson;

namespace CinemaServer
{
    /// <summary>An account as the app's UserInfo reads it.</summary>
    public class User
    {
        public int UID;
        public string UserName, Password, NickName, Description, Email, HeadPic, PhoneNumber;
        public bool Gender, Status;
        public DateTime RegTime, LastLoginTime, CheckTime;
        public int CheckCode, LogInTimes;
    }

    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly string dataFolder;
        readonly List<User> users;
        readonly Dictionary<string, int> codes = new Dictionary<string, int>();
        readonly Random random = new Random();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            new Server(port, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data"));
            Console.WriteLine("Server on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(int port, string dataFolder)
        {
            this.dataFolder = dataFolder;
            users = JsonMapper.ToObject<List<User>>(File.ReadAllText(Path.Combine(dataFolder, "users.json")));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            byte[] reply;
            lock (users)
            {
                reply = path == "ResourceFiles/list/list1.txt" ? Encoding.UTF8.GetBytes(VideoList(context.Request.Url.Authority))
                    : path.StartsWith("client/UserInfo/") ? Encoding.UTF8.GetBytes(Account(path.Substring(16), form))
                    : path == "client/Version/getversion" ? File.ReadAllBytes(Path.Combine(dataFolder, "version.json"))
                    : DataFile(path);
            }
            if (reply == null) context.Response.StatusCode = 404;
            else context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        byte[] DataFile(string path)
        {
            string file = Path.GetFullPath(Path.Combine(dataFolder, Uri.UnescapeDataString(path)));
            return file.StartsWith(Path.GetFullPath(dataFolder)) && File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        /// <summary>A line name$$$video$$$picture for each video in the data folder, on the address asked at.</summary>
        string VideoList(string host)
        {
            string folder = Path.Combine(dataFolder, "videos");
            return string.Join("\n", Directory.GetFiles(folder, "*.mp4").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
            {
                string name = Path.GetFileNameWithoutExtension(f), url = "http://" + host + "/videos/";
                return name + "$$$" + url + Uri.EscapeDataString(Path.GetFileName(f)) + "$$$" + url + Uri.EscapeDataString(name) + ".png";
            }));
        }

        /// <summary>The account calls: a UserInfo as JSON, a code answer "UID|success", or an error text.</summary>
        string Account(string call, System.Collections.Specialized.NameValueCollection form)
        {
            string phone = form["UserName"] ?? "";
            User user = users.FirstOrDefault(u => u.UserName == phone);
            switch (call)
            {
                case "login":
                    if (user == null || user.Password != form["Password"]) return "用户名或密码错误";
                    user.LogInTimes++;
                    user.LastLoginTime = DateTime.Now;
                    return JsonMapper.ToJson(user);
                case "getcheck":
                case "getforgotcheck":
                    if (call == "getcheck" && user != null) return "该手机号已注册";
                    if (call == "getforgotcheck" && user == null) return "该手机号未注册";
                    codes[phone] = random.Next(100000, 1000000);
                    Console.WriteLine("SMS to " + phone + ": 验证码 " + codes[phone]);
                    return "\"" + (user?.UID ?? users.Max(u => u.UID) + 1) + "|success\"";
                case "Register":
                case "ChangePassword":
                    if (!codes.TryGetValue(phone, out int code) || form["CheckCode"] != code.ToString()) return "验证码错误";
                    if (call == "Register" && user != null) return "该手机号已注册";
                    if (call == "ChangePassword" && user == null) return "该手机号未注册";
                    codes.Remove(phone);
                    if (user == null)
                    {
                        user = new User { UID = users.Max(u => u.UID) + 1, UserName = phone, PhoneNumber = phone, NickName = form["NickName"], RegTime = DateTime.Now, LastLoginTime = DateTime.Now, Status = true };
                        users.Add(user);
                    }
                    user.Password = form["Password"];
                    return JsonMapper.ToJson(user);
                default:
                    return "未知请求";
            }
        }
    }
}
