// Stand-in for Twitter, TwitPic, bit.ly and Google's language API that answers AlveRio's requests
// as its HTTP proxy, for AlveRio's tests and for a user trying the program. It is not the real
// service.
// Start: dotnet run --project stubs/ServiceStandIn -- --urls http://127.0.0.1:<port>
//        [--account name:password]... [--follow a:b]... [--consumer key:secret] [--page-size N]
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using ServiceStandIn;

var rest = new List<string>();
var follows = new List<(string, string)>();
for (int i = 0; i < args.Length; i++)
{
    string a = args[i];
    if (a is "--account" or "--follow" or "--consumer" or "--page-size")
    {
        if (i + 1 >= args.Length) { Console.Error.WriteLine($"{a} needs a value"); return 2; }
        string v = args[++i];
        int colon = v.IndexOf(':');
        if (a != "--page-size" && colon <= 0) { Console.Error.WriteLine($"{a} {v}: expected x:y"); return 2; }
        switch (a)
        {
            case "--account": Twitter.AddUser(v[..colon], v[(colon + 1)..]); break;
            case "--follow": follows.Add((v[..colon], v[(colon + 1)..])); break;
            case "--consumer": Twitter.ConsumerKey = v[..colon]; Twitter.ConsumerSecret = v[(colon + 1)..]; break;
            default:
                if (!int.TryParse(v, out Twitter.PageSize) || Twitter.PageSize < 1) { Console.Error.WriteLine("--page-size: expected a positive number"); return 2; }
                break;
        }
    }
    else rest.Add(a);
}
foreach (var (a, b) in follows)
    if (!Twitter.Follow(a, b)) { Console.Error.WriteLine($"--follow {a}:{b}: unknown account"); return 2; }

var builder = WebApplication.CreateBuilder(rest.ToArray());
builder.Configuration["Logging:LogLevel:Default"] = "Warning";
// Proxy requests come in absolute form; Kestrel accepts those, but answers 400 when the Host header
// differs (even in case only) from the target's host. Let the target's host win instead.
builder.WebHost.ConfigureKestrel(k => k.AllowHostHeaderOverride = true);
var app = builder.Build();

// Host -> handler. Each handler dispatches on method and path itself.
var hosts = new Dictionary<string, Func<HttpContext, Task>>(StringComparer.OrdinalIgnoreCase)
{
    ["api.twitter.com"] = Twitter.Api,
    ["upload.twitter.com"] = Twitter.Upload,
    ["p.twimg.com"] = Twitter.MediaFile,
    ["api.twitpic.com"] = TwitPic.Api,
    ["twitpic.com"] = TwitPic.Site,
    ["api.bit.ly"] = Bitly.Api,
    ["bit.ly"] = Bitly.Redirect,
    ["userstream.twitter.com"] = Twitter.UserStream,
    ["stream.twitter.com"] = Twitter.FilterStream,
    ["a0.twimg.com"] = Twitter.ProfileImage,
    ["ajax.googleapis.com"] = GoogleLanguage.Api,
};

app.Run(async c =>
{
    try
    {
        if (hosts.TryGetValue(c.Request.Host.Host, out var handler)) await handler(c);
        else await Pages.Any(c);
    }
    catch (Exception e) when (!c.Response.HasStarted)
    {
        Console.Error.WriteLine(e);
        c.Response.StatusCode = 500;
    }
    finally
    {
        var who = c.Items["who"] is string w ? $" [{w}]" : "";
        var note = c.Items["note"] is string n ? " " + n : "";
        Console.Out.WriteLine($"{c.Request.Method} {c.Request.Host.Host.ToLowerInvariant()} {c.Request.Path} -> {c.Response.StatusCode}{who}{note}");
        Console.Out.Flush();
    }
});
app.Run();
return 0;

namespace ServiceStandIn
{
    /// <summary>Small helpers shared by the handlers: replies, log notes, media types.</summary>
    static class Http
    {
        static readonly JsonSerializerOptions Opts = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static Task Send(HttpContext c, int status, string type, string body)
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = type;
            return c.Response.WriteAsync(body);
        }
        public static Task Json(HttpContext c, JsonNode? n, int status = 200) =>
            Send(c, status, "application/json; charset=utf-8", n?.ToJsonString(Opts) ?? "null");
        public static Task Error(HttpContext c, int status, string message) =>
            Json(c, new JsonObject { ["error"] = message, ["request"] = c.Request.Path.Value }, status);
        public static Task Html(HttpContext c, string html, int status = 200) => Send(c, status, "text/html; charset=utf-8", html);
        public static Task Xml(HttpContext c, string xml) => Send(c, 200, "text/xml; charset=utf-8", xml);
        public static Task Bytes(HttpContext c, byte[] data, string ext)
        {
            c.Response.ContentType = "image/" + (ext == "jpg" ? "jpeg" : ext);
            return c.Response.Body.WriteAsync(data).AsTask();
        }
        public static Task NotFound(HttpContext c) { c.Response.StatusCode = 404; return Task.CompletedTask; }

        /// <summary>Who made the request and what was accepted, for the log line.</summary>
        public static void Note(HttpContext c, string? who, string? note = null)
        {
            if (who != null) c.Items["who"] = who;
            if (note != null) c.Items["note"] = note;
        }
        public static string Quote(string s) =>
            "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";

        /// <summary>jpg, png, gif or bmp from the part's file name, else its content type.</summary>
        public static string Ext(IFormFile f)
        {
            var e = Path.GetExtension(f.FileName ?? "").TrimStart('.').ToLowerInvariant();
            if (e == "jpeg") e = "jpg";
            if (e is "jpg" or "png" or "gif" or "bmp") return e;
            return f.ContentType?.ToLowerInvariant() switch
            {
                "image/png" => "png", "image/gif" => "gif", "image/bmp" or "image/x-ms-bmp" => "bmp", _ => "jpg",
            };
        }
        public static async Task<byte[]> Read(IFormFile f)
        {
            using var ms = new MemoryStream();
            await f.CopyToAsync(ms);
            return ms.ToArray();
        }
    }
}
