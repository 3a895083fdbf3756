// Stand-in for the job API server of the app, written for running and testing the app here.
// Serves /v3/de/jobapp/{search,getnew,deleted,keywords,cities,status,addpush,pushstatus,triggerpush}
// from data/jobs.json and data/cities.json, using only HttpListener and System.Text.Json.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace JobApi;

public class JobApiServer
{
    const string BasePath = "/v3/de/jobapp";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly JsonSerializerOptions Opts = new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly string[] ProfileKeys = { "q", "target", "range", "faculty[12]", "faculty[8]", "faculty[9]", "faculty[10]", "zip", "lat", "lon", "radius" };

    class Device
    {
        public Dictionary<string, string> Profile = new();
        public bool Active;
        public int Triggered;
    }

    readonly object sync = new();
    readonly List<JsonObject> jobs;
    readonly List<JsonObject> cities;
    readonly Dictionary<string, Device> devices = new();
    HttpListener listener;

    public bool ApiGone { get; set; }
    /// <summary>One entry per request ("GET /search?q=..." or "POST /addpush {body}"); lock it when reading while requests run.</summary>
    public List<string> Requests { get; } = new();

    public JobApiServer(string dataFolder = null)
    {
        if (dataFolder == null)
        {
            string dir = Path.GetDirectoryName(typeof(JobApiServer).Assembly.Location);
            dataFolder = Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "data");
        }
        jobs = Load(Path.Combine(dataFolder, "jobs.json"));
        cities = Load(Path.Combine(dataFolder, "cities.json"));
    }

    static List<JsonObject> Load(string file) =>
        JsonNode.Parse(File.ReadAllText(file)).AsArray().Select(n => n.AsObject()).ToList();

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public void Start(int port)
    {
        listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}{BasePath}/");
        listener.Start();
        var l = listener;
        new Thread(() =>
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); } catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }) { IsBackground = true, Name = "JobApiServer" }.Start();
    }

    public void Stop()
    {
        var l = listener;
        listener = null;
        if (l == null) return;
        try { l.Stop(); l.Close(); } catch { }
    }

    public void RemoveJob(int id)
    {
        lock (sync) jobs.RemoveAll(j => (int)j["njobid"] == id);
    }

    void Handle(HttpListenerContext ctx)
    {
        int status = 200;
        string answer;
        try
        {
            string raw = ctx.Request.RawUrl ?? "/";
            int qm = raw.IndexOf('?');
            string path = qm < 0 ? raw : raw[..qm];
            string query = qm < 0 ? "" : raw[(qm + 1)..];
            path = Uri.UnescapeDataString(path);
            if (path.StartsWith(BasePath, StringComparison.OrdinalIgnoreCase)) path = path[BasePath.Length..];
            path = "/" + path.Trim('/').ToLowerInvariant();
            string method = ctx.Request.HttpMethod;
            string body = "";
            if (method == "POST")
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            string entry = method == "POST" ? $"POST {path} {body}"
                : query.Length > 0 ? $"{method} {path}?{Decode(query)}" : $"{method} {path}";
            lock (Requests) Requests.Add(entry);

            var p = method == "POST" ? null : ParseQuery(query);
            (status, answer) = (method, path) switch
            {
                ("GET", "/search") => (200, Search(p)),
                ("GET", "/getnew") => (200, GetNew(p)),
                ("GET", "/deleted") => Deleted(p),
                ("GET", "/keywords") => (200, Keywords(p)),
                ("GET", "/cities") => (200, Cities(p)),
                ("GET", "/status") => ApiGone ? (410, "{\"status\":\"gone\"}") : (200, Ok),
                ("POST", "/addpush") => Post(body, AddPush),
                ("POST", "/pushstatus") => Post(body, PushStatus),
                ("POST", "/triggerpush") => Post(body, TriggerPush),
                _ => (404, "{\"error\":\"not found\"}"),
            };
        }
        catch (Exception e) // never let a request take the server down
        {
            status = 500;
            answer = new JsonObject { ["error"] = e.Message }.ToJsonString(Opts);
        }
        try
        {
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
        catch { }
    }

    static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

    static Dictionary<string, string> ParseQuery(string query)
    {
        var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            string k = Decode(eq < 0 ? part : part[..eq]), v = eq < 0 ? "" : Decode(part[(eq + 1)..]);
            d[k] = v;
        }
        return d;
    }

    static string Get(Dictionary<string, string> p, string key) =>
        p != null && p.TryGetValue(key, out var v) && !string.IsNullOrWhiteSpace(v) ? v.Trim() : null;

    static int Int(Dictionary<string, string> p, string key, int dflt) =>
        int.TryParse(Get(p, key), NumberStyles.Integer, Inv, out int v) ? v : dflt;

    static double? Dbl(Dictionary<string, string> p, string key) =>
        double.TryParse(Get(p, key), NumberStyles.Float, Inv, out double v) ? v : null;

    static List<int> IntList(string s) => s == null ? null :
        s.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
         .Select(x => int.TryParse(x, NumberStyles.Integer, Inv, out int v) ? v : int.MinValue).ToList();

    // ---- matching shared by /search and /getnew ----

    /// <summary>Returns the matching jobs (sorted) with their distances, or distance 0 when no lat/lon is given.</summary>
    List<(JsonObject Job, double Dist)> Match(Dictionary<string, string> p)
    {
        string q = Get(p, "q");
        var targets = IntList(Get(p, "target"));
        var ranges = IntList(Get(p, "range"));
        string zip = Get(p, "zip");
        double? lat = Dbl(p, "lat"), lon = Dbl(p, "lon"), radius = Dbl(p, "radius");
        bool geo = zip == null && lat != null && lon != null;
        var result = new List<(JsonObject, double)>();
        lock (sync)
        {
            foreach (var j in jobs)
            {
                if (q != null && !new[] { "sjobbez", "saufgabe", "svoraussetzung" }
                        .Any(f => ((string)j[f] ?? "").Contains(q, StringComparison.OrdinalIgnoreCase))) continue;
                if (targets != null && !targets.Contains((int)j["target"])) continue;
                int range = (int)j["range"];
                if (ranges != null)
                {
                    if (!ranges.Contains(range)) continue;
                    var fac = IntList(Get(p, $"faculty[{range}]"));
                    if (fac != null && !fac.Contains((int)j["faculty"])) continue;
                }
                if (zip != null && !((string)j["splz"] ?? "").StartsWith(zip, StringComparison.Ordinal)) continue;
                double dist = 0;
                if (geo)
                {
                    dist = Haversine(lat.Value, lon.Value,
                        double.Parse((string)j["nbreite"], Inv), double.Parse((string)j["nlaenge"], Inv));
                    if (radius != null && radius > 0 && dist > radius) continue;
                }
                result.Add(((JsonObject)j.DeepClone(), dist));
            }
        }
        return geo ? result.OrderBy(r => r.Item2).ThenBy(r => (int)r.Item1["njobid"]).ToList()
                   : result.OrderBy(r => (int)r.Item1["njobid"]).ToList();
    }

    static double Haversine(double lat1, double lon1, double lat2, double lon2)
    {
        double rad = Math.PI / 180, dLat = (lat2 - lat1) * rad, dLon = (lon2 - lon1) * rad;
        double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
        return 6371.0 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
    }

    static JsonObject Present(JsonObject job, double dist)
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        long created = now - (long)Math.Round((double)job["age_hours"] * 3600);
        job["dtanlage"] = created;
        job["dtstand"] = created;
        job["nentfernung"] = (int)Math.Round(dist);
        return job;
    }

    static string Answer(int total, IEnumerable<(JsonObject Job, double Dist)> page, string sentence)
    {
        var o = new JsonObject
        {
            ["total_found"] = total,
            ["matches"] = new JsonArray(page.Select(m => (JsonNode)Present(m.Job, m.Dist)).ToArray()),
        };
        if (sentence != null) o["combined_search_sentence"] = sentence;
        return o.ToJsonString(Opts);
    }

    string Search(Dictionary<string, string> p)
    {
        var all = Match(p);
        int limit = Int(p, "limit", 0), start = Math.Max(1, Int(p, "start", 1)), quantity = Int(p, "quantity", 0);
        if (limit > 0 && all.Count > limit) all = all.Take(limit).ToList();
        var page = all.Skip(start - 1);
        if (quantity > 0) page = page.Take(quantity);
        return Answer(all.Count, page.ToList(), Sentence(p));
    }

    static string Sentence(Dictionary<string, string> p)
    {
        var sb = new StringBuilder("Jobs");
        string q = Get(p, "q"), zip = Get(p, "zip"), radius = Get(p, "radius");
        if (q != null) sb.Append($" mit „{q}“");
        if (zip != null) sb.Append($" im PLZ-Gebiet {zip}");
        else if (Dbl(p, "lat") is double lat && Dbl(p, "lon") is double lon)
            sb.Append(radius != null ? $" im Umkreis von {radius} km um " : " in der Nähe von ")
              .Append(lat.ToString("0.00", Inv)).Append(", ").Append(lon.ToString("0.00", Inv));
        int targetCount = IntList(Get(p, "target"))?.Count ?? 0, rangeCount = IntList(Get(p, "range"))?.Count ?? 0;
        if (targetCount > 0) sb.Append(targetCount == 1 ? " für 1 Zielgruppe" : $" für {targetCount} Zielgruppen");
        if (rangeCount > 0) sb.Append(rangeCount == 1 ? " in 1 Fachbereich" : $" in {rangeCount} Fachbereichen");
        return sb.Length == 4 ? "Alle Jobs" : sb.ToString();
    }

    string GetNew(Dictionary<string, string> p)
    {
        Dictionary<string, string> profile = null;
        lock (sync)
            if (Get(p, "device") is string id && devices.TryGetValue(id, out var d) && d.Active)
                profile = new Dictionary<string, string>(d.Profile, StringComparer.OrdinalIgnoreCase);
        if (profile == null) return "{\"total_found\":0,\"matches\":[]}";
        var fresh = Match(profile).Where(m => (double)m.Job["age_hours"] < 24).ToList();
        return Answer(fresh.Count, fresh, Sentence(profile));
    }

    (int, string) Deleted(Dictionary<string, string> p)
    {
        JsonArray ids;
        try { ids = JsonNode.Parse(Get(p, "ids") ?? "[]").AsArray(); }
        catch { return (400, "{\"error\":\"ids must be a JSON array\"}"); }
        HashSet<long> known;
        lock (sync) known = jobs.Select(j => (long)j["njobid"]).ToHashSet();
        var gone = new List<long>();
        foreach (var n in ids)
        {
            if (n == null || !long.TryParse(n.ToString(), NumberStyles.Integer, Inv, out long id))
                return (400, "{\"error\":\"ids must be numbers\"}");
            if (!known.Contains(id)) gone.Add(id);
        }
        return (200, new JsonArray(gone.Select(g => (JsonNode)g).ToArray()).ToJsonString(Opts));
    }

    string Keywords(Dictionary<string, string> p)
    {
        string q = Get(p, "q") ?? "";
        int limit = Int(p, "limit", 0);
        List<string> words;
        lock (sync)
            words = jobs.SelectMany(j => ((string)j["sjobbez"]).Replace("(m/w)", " ")
                    .Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(w => w.Trim('(', ')', ',', '.', ';', ':', '/', '-', '&', '!', '?', '"')))
                .Where(w => w.Length > 1 && w.StartsWith(q, StringComparison.OrdinalIgnoreCase))
                .Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(w => w, StringComparer.Ordinal).ToList();
        if (limit > 0) words = words.Take(limit).ToList();
        return new JsonArray(words.Select(w => (JsonNode)new JsonObject { ["keyword"] = w }).ToArray()).ToJsonString(Opts);
    }

    string Cities(Dictionary<string, string> p)
    {
        string q = Get(p, "q") ?? "";
        return new JsonArray(cities.Where(c => ((string)c["sortbez"]).StartsWith(q, StringComparison.OrdinalIgnoreCase))
            .Select(c => c.DeepClone()).ToArray()).ToJsonString(Opts);
    }

    // ---- push subscription endpoints ----

    static (int, string) Post(string body, Func<Dictionary<string, string>, (int, string)> handler)
    {
        Dictionary<string, string> b;
        try
        {
            b = JsonNode.Parse(body).AsObject()
                .ToDictionary(kv => kv.Key, kv => kv.Value?.GetValueKind() == JsonValueKind.String
                    ? kv.Value.GetValue<string>() : kv.Value?.ToJsonString(Opts), StringComparer.OrdinalIgnoreCase);
        }
        catch { return (400, "{\"error\":\"body must be a JSON object\"}"); }
        return handler(b);
    }

    const string Ok = "{\"status\":\"ok\"}";
    const string Unknown = "{\"error\":\"unknown device\"}";

    (int, string) AddPush(Dictionary<string, string> b)
    {
        string id = Get(b, "device");
        if (id == null) return (400, "{\"error\":\"device missing\"}");
        var d = new Device { Active = true };
        foreach (string k in ProfileKeys)
            if (Get(b, k) is string v) d.Profile[k] = v;
        lock (sync) devices[id] = d;
        return (200, Ok);
    }

    (int, string) PushStatus(Dictionary<string, string> b)
    {
        lock (sync)
        {
            if (Get(b, "device") is not string id || !devices.TryGetValue(id, out var d)) return (404, Unknown);
            d.Active = Get(b, "status") != "0";
            return (200, Ok);
        }
    }

    (int, string) TriggerPush(Dictionary<string, string> b)
    {
        lock (sync)
        {
            if (Get(b, "device") is not string id || !devices.TryGetValue(id, out var d) || !d.Active) return (404, Unknown);
            d.Triggered++;
            return (200, new JsonObject { ["status"] = "ok", ["triggered"] = d.Triggered }.ToJsonString(Opts));
        }
    }

    /// <summary>Number of pushes triggered for a device (0 when unknown).</summary>
    public int TriggeredCount(string device)
    {
        lock (sync) return devices.TryGetValue(device, out var d) ? d.Triggered : 0;
    }

    /// <summary>True when the device has an active push subscription.</summary>
    public bool IsSubscribed(string device)
    {
        lock (sync) return devices.TryGetValue(device, out var d) && d.Active;
    }
}
