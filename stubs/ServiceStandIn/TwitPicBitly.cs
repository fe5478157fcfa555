// Stand-in for TwitPic (api.twitpic.com, twitpic.com) and bit.ly (api.bit.ly, bit.ly) that answers
// AlveRio's requests as its HTTP proxy, for AlveRio's tests and for a user trying the program. It is
// not the real service: state is in memory, built only from the requests received.
using System.Globalization;
using System.Net;
using System.Security;
using System.Text.Json.Nodes;

namespace ServiceStandIn
{
    static class TwitPic
    {
        class Pic { public string Id = "", Message = "", Ext = ""; public byte[] Data = []; }

        static readonly object Gate = new();
        static readonly Dictionary<string, Pic> Pics = new();
        static long counter = 1295;

        public static Task Api(HttpContext c) => (c.Request.Method, c.Request.Path.Value) switch
        {
            ("POST", "/2/upload.json") => Upload(c),
            _ => Http.NotFound(c),
        };

        static Task Fail(HttpContext c, int code, string message) => Http.Json(c, new JsonObject
        {
            ["errors"] = new JsonArray(new JsonObject { ["code"] = code, ["message"] = message }),
        }, code);

        /// <summary>POST /2/upload.json with OAuth Echo: the echoed header is checked as a GET of the provider URL.</summary>
        static async Task Upload(HttpContext c)
        {
            string provider = c.Request.Headers["X-Auth-Service-Provider"].ToString();
            var auth = Uri.TryCreate(provider, UriKind.Absolute, out var url)
                ? Twitter.Verify("GET", url, c.Request.Headers["X-Verify-Credentials-Authorization"], [])
                : null;
            if (auth is not { Ok: true, Token: { Access: true, User: { } user } })
            {
                await Fail(c, 401, "Could not authenticate you (header rejected by twitter).");
                return;
            }
            Http.Note(c, user.Name);
            var f = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : null;
            var file = f?.Files.GetFile("media");
            if (f == null || file == null || string.IsNullOrEmpty(f["key"])) { await Fail(c, 400, "Missing media or API key."); return; }
            if (file.Length > 5242880) { await Fail(c, 413, "Media is too large."); return; }
            var pic = new Pic { Message = f["message"].ToString(), Ext = Http.Ext(file), Data = await Http.Read(file) };
            lock (Gate)
            {
                pic.Id = ToBase(++counter, 36);
                Pics[pic.Id] = pic;
            }
            Http.Note(c, null, $"message={Http.Quote(pic.Message)} media={pic.Data.Length}");
            await Http.Json(c, new JsonObject
            {
                ["id"] = pic.Id, ["text"] = pic.Message, ["url"] = $"http://twitpic.com/{pic.Id}", ["size"] = pic.Data.Length,
                ["type"] = pic.Ext, ["timestamp"] = DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture),
                ["user"] = new JsonObject { ["id"] = user.Id, ["screen_name"] = user.Name },
            });
        }

        /// <summary>twitpic.com: /&lt;id&gt; a page showing the picture, /show/full/&lt;id&gt; its bytes.</summary>
        public static Task Site(HttpContext c)
        {
            string path = c.Request.Path.Value ?? "";
            bool full = path.StartsWith("/show/full/");
            Pic? pic;
            lock (Gate) pic = c.Request.Method == "GET" ? Pics.GetValueOrDefault(full ? path[11..] : path.TrimStart('/')) : null;
            if (pic == null) return Http.NotFound(c);
            if (full) return Http.Bytes(c, pic.Data, pic.Ext);
            return Http.Html(c, $"<html><head><title>{WebUtility.HtmlEncode(pic.Message)} on Twitpic</title></head>" +
                $"<body><img src=\"http://twitpic.com/show/full/{pic.Id}\"></body></html>");
        }

        public static string ToBase(long n, int b)
        {
            const string digits = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            var s = "";
            do { s = digits[(int)(n % b)] + s; n /= b; } while (n > 0);
            return s;
        }
    }

    static class Bitly
    {
        static readonly object Gate = new();
        static readonly Dictionary<string, string> HashOf = new(), LongOf = new();
        static long counter;

        public static Task Api(HttpContext c) => (c.Request.Method, c.Request.Path.Value) switch
        {
            ("GET", "/v3/shorten") => Shorten(c),
            ("GET", "/v3/expand") => Expand(c),
            _ => Http.NotFound(c),
        };

        static Task Reply(HttpContext c, int code, string text, string data) => Http.Xml(c,
            $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><response><status_code>{code}</status_code><status_txt>{text}</status_txt>{data}</response>");

        static bool HasLogin(HttpContext c) =>
            !string.IsNullOrEmpty(c.Request.Query["login"]) && !string.IsNullOrEmpty(c.Request.Query["apiKey"]);

        static Task Shorten(HttpContext c)
        {
            if (!HasLogin(c)) return Reply(c, 500, "MISSING_ARG_LOGIN", "<data/>");
            string url = c.Request.Query["longUrl"].ToString();
            if (url.Length == 0) return Reply(c, 500, "MISSING_ARG_URI", "<data/>");
            bool added = false;
            string hash;
            lock (Gate)
                if (!HashOf.TryGetValue(url, out hash!))
                {
                    hash = TwitPic.ToBase(++counter, 62);
                    HashOf[url] = hash; LongOf[hash] = url; added = true;
                }
            return Reply(c, 200, "OK", $"<data><url>http://bit.ly/{hash}</url><hash>{hash}</hash><global_hash>{hash}</global_hash>" +
                $"<long_url>{SecurityElement.Escape(url)}</long_url><new_hash>{(added ? 1 : 0)}</new_hash></data>");
        }

        static Task Expand(HttpContext c)
        {
            if (!HasLogin(c)) return Reply(c, 500, "MISSING_ARG_LOGIN", "<data/>");
            var asked = c.Request.Query["shortUrl"].Select(u => (u: u ?? "", h: (u ?? "").TrimEnd('/').Split('/')[^1]))
                .Concat(c.Request.Query["hash"].Select(h => (u: "http://bit.ly/" + h, h: h ?? "")));
            var entries = asked.Select(a =>
            {
                string? url, h = SecurityElement.Escape(a.h);
                lock (Gate) url = LongOf.GetValueOrDefault(a.h);
                string shortUrl = $"<short_url>{SecurityElement.Escape(a.u)}</short_url>";
                return url == null ? $"<entry>{shortUrl}<error>NOT_FOUND</error></entry>"
                    : $"<entry>{shortUrl}<long_url>{SecurityElement.Escape(url)}</long_url><user_hash>{h}</user_hash><global_hash>{h}</global_hash></entry>";
            });
            return Reply(c, 200, "OK", "<data>" + string.Concat(entries) + "</data>");
        }

        /// <summary>bit.ly/&lt;hash&gt;: 301 to the long URL.</summary>
        public static Task Redirect(HttpContext c)
        {
            string? url = null;
            if (c.Request.Method == "GET")
                lock (Gate) url = LongOf.GetValueOrDefault(c.Request.Path.Value?.TrimStart('/') ?? "");
            if (url == null) return Http.NotFound(c);
            c.Response.StatusCode = 301;
            c.Response.Headers.Location = url;
            return Task.CompletedTask;
        }
    }
}
