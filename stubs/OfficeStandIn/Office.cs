// Stand-in for the sales office's web service, for tests and tries on this machine; not the office's server.
// It answers getete.php, gettable.php and sendorders.php under any path prefix on 127.0.0.1,
// from a data folder: users.json, one NAME.json per office table, and orders/N.json for sent orders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace OfficeStandIn
{
    public sealed class Office : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread loop;
        private readonly object orderLock = new object();

        public int Port { get; }
        public string DataFolder { get; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        private Office(int port, string dataFolder)
        {
            Port = port;
            DataFolder = dataFolder;
            listener.Prefixes.Add(BaseUrl);
            loop = new Thread(Serve) { IsBackground = true, Name = "office stand-in" };
        }

        /// <summary>Starts serving on http://127.0.0.1:port/ (port 0 picks a free one) until Dispose.</summary>
        public static Office Start(int port, string dataFolder)
        {
            Office office = new Office(port == 0 ? FreePort() : port, Path.GetFullPath(dataFolder));
            office.listener.Start();
            office.loop.Start();
            return office;
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
            loop.Join(2000);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; } // the listener was stopped
                try { Handle(ctx); }
                catch (Exception e)
                {
                    try { Reply(ctx, 500, "text/plain; charset=utf-8", "Error: " + e.Message); } catch (Exception) { }
                }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            int slash = path.LastIndexOf('/');
            string name = path.Substring(slash + 1);
            string baseUrl = "127.0.0.1:" + Port + path.Substring(0, slash + 1);
            string raw = ctx.Request.RawUrl ?? "";
            Dictionary<string, string> q = ParseQuery(raw.Contains('?') ? raw.Substring(raw.IndexOf('?') + 1) : "");
            string login = q.GetValueOrDefault("login", ""), password = q.GetValueOrDefault("password", "");
            string method = ctx.Request.HttpMethod;

            if (method == "GET" && name == "getete.php")
            {
                object[] answer = KnownUser(login, password)
                    ? new object[] { new { Login = login, Password = password, Url = baseUrl, UrlLocal = baseUrl } }
                    : new object[0];
                Json(ctx, JsonSerializer.Serialize(answer, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            }
            else if (method == "GET" && name == "gettable.php")
            {
                string table = q.GetValueOrDefault("table", "");
                string file = Path.Combine(DataFolder, table + ".json");
                if (!KnownUser(login, password))
                    Reply(ctx, 200, "text/plain; charset=utf-8", "Error: wrong login");
                else if (table == "" || table == "users" || !table.All(c => (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z')) || !File.Exists(file))
                    Reply(ctx, 200, "text/plain; charset=utf-8", "Error: unknown table " + table);
                else
                    Json(ctx, File.ReadAllText(file, Encoding.UTF8));
            }
            else if (method == "POST" && name == "sendorders.php")
            {
                string body;
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                // A urlencoded form: login=L&password=P&jathr={json}
                Dictionary<string, string> form = ParseQuery(body);
                string order = form.GetValueOrDefault("jathr", "");
                if (!KnownUser(form.GetValueOrDefault("login", ""), form.GetValueOrDefault("password", "")))
                {
                    Json(ctx, "[]\n");
                    return;
                }
                Json(ctx, (OrderIsValid(order) ? "{\"ThrParag\":\"" + StoreOrder(order) + "\"}" : "[]") + "\n");
            }
            else
            {
                Reply(ctx, 404, "text/plain; charset=utf-8", "Not found");
            }
        }

        private bool KnownUser(string login, string password)
        {
            using (JsonDocument users = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataFolder, "users.json"))))
                return users.RootElement.EnumerateArray().Any(u => Str(u, "Login") == login && Str(u, "Password") == password);
        }

        private HashSet<string> Codes(string table, string member)
        {
            using (JsonDocument rows = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataFolder, table + ".json"))))
                return new HashSet<string>(rows.RootElement.EnumerateArray().Select(r => Str(r, member)).Where(c => c != null));
        }

        private bool OrderIsValid(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    JsonElement o = doc.RootElement;
                    string cus = Str(o, "ThrCusCode");
                    if (string.IsNullOrWhiteSpace(cus) || !Codes("ACUS", "CusCode").Contains(cus)) return false;
                    if (!o.TryGetProperty("ThrItems", out JsonElement items) || items.ValueKind != JsonValueKind.Array || items.GetArrayLength() == 0) return false;
                    HashSet<string> itemCodes = Codes("ASTP", "StpIteCode");
                    foreach (JsonElement line in items.EnumerateArray())
                    {
                        string code = Str(line, "TliIteCode");
                        if (string.IsNullOrWhiteSpace(code) || !itemCodes.Contains(code)) return false;
                        if (Num(line, "TliPosotitaA") <= 0 && Num(line, "TliPosotitaB") <= 0) return false;
                    }
                    return true;
                }
            }
            catch (JsonException)
            {
                return false;
            }
        }

        private int StoreOrder(string json)
        {
            lock (orderLock)
            {
                string folder = Path.Combine(DataFolder, "orders");
                Directory.CreateDirectory(folder);
                int last = Directory.GetFiles(folder, "*.json")
                    .Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out int n) ? n : 0)
                    .DefaultIfEmpty(0).Max();
                File.WriteAllText(Path.Combine(folder, (last + 1) + ".json"), json, new UTF8Encoding(false));
                return last + 1;
            }
        }

        private static string Str(JsonElement e, string member)
        {
            return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(member, out JsonElement v) && v.ValueKind == JsonValueKind.String
                ? v.GetString() : null;
        }

        private static decimal Num(JsonElement e, string member)
        {
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(member, out JsonElement v)) return 0;
            if (v.ValueKind == JsonValueKind.Number) return v.GetDecimal();
            decimal d;
            return v.ValueKind == JsonValueKind.String && decimal.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? part : part.Substring(0, eq));
                result[key] = eq < 0 ? "" : WebUtility.UrlDecode(part.Substring(eq + 1));
            }
            return result;
        }

        private static void Json(HttpListenerContext ctx, string body)
        {
            Reply(ctx, 200, "application/json; charset=utf-8", body);
        }

        private static void Reply(HttpListenerContext ctx, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: OfficeStandIn PORT DATAFOLDER");
                Environment.Exit(2);
                return;
            }
            Office office = Start(port, args[1]);
            Console.WriteLine("listening on " + office.BaseUrl);
            // Serves until the process is stopped (Ctrl+C or kill).
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
