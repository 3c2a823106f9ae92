// Stand-in for the game's server: HTTP login and asset download (the realtime part joins it on the same port).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Ocean.Proto.Serialize;

namespace GameServer
{
    public partial class Server : IDisposable
    {
        public readonly string Host;
        public readonly int Port;
        public string URL { get { return "http://" + Host + ":" + Port; } }
        public string ServerVersion = "stand-in-1";

        // Asset name (file name without extension) -> the file as served, and the index the client must hold. The
        // token {ServerURL} in a file (the forum link in config) becomes this server's URL.
        readonly Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>();
        AssetEntry[] m_index;
        public AssetEntry[] AssetsIndex { get { return m_index; } }
        // One account a sign-in token, kept across logins.
        readonly Dictionary<string, string> m_accounts = new Dictionary<string, string>();
        readonly Dictionary<uint, LoginSession> m_sessions = new Dictionary<uint, LoginSession>();
        HttpListener m_http;
        Thread m_httpThread;

        public class LoginSession
        {
            public uint SessionID;
            public string AccountID;
            public byte[] ClientSecret;
            public byte[] ServerSecret;
        }

        public Server(string host, int port, string dataPath = null)
        {
            Host = host;
            Port = port;
            dataPath = dataPath ?? Path.Combine(AppContext.BaseDirectory, "Data");
            var index = new List<AssetEntry>();
            foreach (var file in Directory.GetFiles(dataPath).OrderBy(f => f, StringComparer.Ordinal))
            {
                var name = Path.GetFileNameWithoutExtension(file);
                m_files[name] = Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{ServerURL}", URL));
                index.Add(new AssetEntry { Name = name, Hash = Sha1(m_files[name]), URI = URL + "/assets/" + Path.GetFileName(file) });
            }
            m_index = index.ToArray();
        }

        static string Sha1(byte[] data)
        {
            return string.Concat(SHA1.HashData(data).Select(b => b.ToString("x2")));
        }

        public void Start()
        {
            m_http = new HttpListener();
            m_http.Prefixes.Add(URL + "/");
            m_http.Start();
            m_httpThread = new Thread(ServeHttp) { IsBackground = true, Name = "GameServer HTTP" };
            m_httpThread.Start();
            StartRealtime();
        }

        public void Dispose()
        {
            StopRealtime();
            if (m_http != null) { m_http.Close(); m_http = null; }
        }

        void ServeHttp()
        {
            while (m_http != null && m_http.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_http.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception e) { Console.Error.WriteLine("GameServer: " + e); ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath;
            byte[] body;
            if (ctx.Request.HttpMethod == "POST" && path.EndsWith("/login"))
            {
                var request = JsonConvert.DeserializeObject<LoginRequest>(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
                if (request == null) { ctx.Response.StatusCode = 400; return; }
                body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Login(request)));
                ctx.Response.ContentType = "application/json";
            }
            else if (ctx.Request.HttpMethod == "POST" && path == "/forum/register")
            {
                // The forum's registration: takes the sign-in data and answers the page to open.
                body = Encoding.UTF8.GetBytes(URL + "/forum");
            }
            else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/assets/"))
            {
                body = Assets(path.Substring("/assets/".Length).Split('/'));
                if (body == null) { ctx.Response.StatusCode = 404; return; }
            }
            else
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            ctx.Response.OutputStream.Write(body, 0, body.Length);
        }

        // One file as it is; several (the multi-file form Downloader builds) as records of a 4-byte size and the bytes.
        byte[] Assets(string[] names)
        {
            var files = names.Select(n => Path.GetFileNameWithoutExtension(n)).ToArray();
            if (files.Any(f => !m_files.ContainsKey(f))) return null;
            if (files.Length == 1) return m_files[files[0]];
            var output = new MemoryStream();
            foreach (var f in files)
            {
                var data = m_files[f];
                output.Write(BitConverter.GetBytes(data.Length), 0, 4);
                output.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }

        public LoginResponse Login(LoginRequest request)
        {
            if (MaintenanceDown) return new LoginResponse { Status = (int)LoginStatus.TryAgainLater, ServerVersion = ServerVersion, Error = "maintenance" };
            var held = (request.AssetsIndex ?? new AssetEntry[0]).ToDictionary(e => e.Name, e => e.Hash);
            if (m_index.Any(e => !held.ContainsKey(e.Name) || held[e.Name] != e.Hash))
            {
                return new LoginResponse
                {
                    Status = (int)LoginStatus.AssetsMissing,
                    ServerVersion = ServerVersion,
                    AssetsInfo = new AssetsInfo { Status = (int)LoginStatus.AssetsMissing, AssetsIndex = m_index },
                };
            }
            string token = request.DebugAccountID ?? (request.HatchData != null ? request.HatchData.RefreshToken : null) ?? "anonymous";
            var session = new LoginSession { ClientSecret = RandomNumberGenerator.GetBytes(32), ServerSecret = RandomNumberGenerator.GetBytes(32) };
            lock (m_sessions)
            {
                string account;
                if (!m_accounts.TryGetValue(token, out account))
                    m_accounts[token] = account = Guid.NewGuid().ToString("N");
                session.AccountID = account;
                do session.SessionID = BitConverter.ToUInt32(RandomNumberGenerator.GetBytes(4), 0);
                while (session.SessionID == 0 || m_sessions.ContainsKey(session.SessionID));
                m_sessions[session.SessionID] = session;
            }
            return new LoginResponse
            {
                Status = (int)LoginStatus.Success,
                ServerVersion = ServerVersion,
                LoginInfo = new LoginInfo
                {
                    Host = Host,
                    Port = Port,
                    ClientSecret = Convert.ToBase64String(session.ClientSecret),
                    ServerSecret = Convert.ToBase64String(session.ServerSecret),
                    SessionID = session.SessionID,
                    AccountID = session.AccountID,
                },
            };
        }

        partial void StartRealtime();
        partial void StopRealtime();
    }
}
