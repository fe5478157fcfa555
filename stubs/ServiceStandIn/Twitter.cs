// Stand-in for Twitter (api.twitter.com, upload.twitter.com, p.twimg.com) that answers AlveRio's
// requests as its HTTP proxy, for AlveRio's tests and for a user trying the program. It is not the
// real service: state is in memory, built only from the options and the requests received.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.WebUtilities;

namespace ServiceStandIn
{
    class User
    {
        public long Id; public string Name = "", Password = "";
        public List<User> Friends = new(), Followers = new();
        public int Statuses;
    }
    class Token { public string Key = "", Secret = ""; public bool Access; public User? User; public string? Verifier; }
    class Media { public long Id; public string Ext = ""; public byte[] Data = []; }
    class Status { public long Id; public DateTime At; public string Text = ""; public User User = null!; public Status? ReplyTo; public Media? Media; public double[]? LatLong; }
    class Dm { public long Id; public DateTime At; public string Text = ""; public User From = null!, To = null!; }

    /// <summary>The result of an OAuth check: whether the signature holds, the token used, the oauth_* header values.</summary>
    record Auth(bool Ok, Token? Token, Dictionary<string, string> Oauth);

    static partial class Twitter
    {
        public static string ConsumerKey = "YOUR_CONSUMER_KEY", ConsumerSecret = "YOUR_CONSUMER_SECRET";
        public static int PageSize = 100;

        // All state, guarded by Gate.
        static readonly object Gate = new();
        static readonly Dictionary<string, User> Users = new(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Token> Tokens = new();
        static readonly List<Status> Statuses = new();
        static readonly List<Dm> Dms = new();
        static readonly Dictionary<long, Media> Medias = new();
        static readonly DateTime Started = DateTime.UtcNow;
        static long nextUserId = 100, nextId = 1000;

        public static void AddUser(string name, string password)
        {
            lock (Gate) Users[name] = new User { Id = ++nextUserId, Name = name, Password = password };
        }
        public static bool Follow(string a, string b)
        {
            lock (Gate)
            {
                if (!Users.TryGetValue(a, out var ua) || !Users.TryGetValue(b, out var ub)) return false;
                if (!ua.Friends.Contains(ub)) { ua.Friends.Add(ub); ub.Followers.Add(ua); }
                return true;
            }
        }

        // ---------------------------------------------------------------- dispatch

        public static Task Api(HttpContext c) => (c.Request.Method, c.Request.Path.Value) switch
        {
            ("POST", "/oauth/request_token") => RequestToken(c),
            ("GET", "/oauth/authorize") => AuthorizePage(c),
            ("POST", "/oauth/authorize") => Authorize(c),
            ("POST", "/oauth/access_token") => AccessToken(c),
            ("POST", "/1/statuses/update.json") => Signed(c, Update),
            ("POST", "/1/direct_messages/new.json") => Signed(c, NewDm),
            ("GET", "/1/statuses/mentions.json") => Signed(c, Mentions),
            ("GET", "/1/direct_messages.json") => Signed(c, DirectMessages),
            ("GET", "/1/statuses/friends.json") => Signed(c, Friends),
            ("GET", "/1/help/configuration.json") => Signed(c, Configuration),
            ("GET", "/1/account/verify_credentials.json") => Signed(c, (c, me) => Http.Json(c, Locked(() => UserJson(me, me)))),
            _ => Http.NotFound(c),
        };

        public static Task Upload(HttpContext c) => (c.Request.Method, c.Request.Path.Value) switch
        {
            ("POST", "/1/statuses/update_with_media.json") => Signed(c, UpdateWithMedia),
            _ => Http.NotFound(c),
        };

        /// <summary>GET p.twimg.com/&lt;id&gt;.&lt;ext&gt;: the stored media bytes.</summary>
        public static Task MediaFile(HttpContext c)
        {
            var m = Regex.Match(c.Request.Path.Value ?? "", @"^/(\d+)\.(\w+)$");
            Media? media = null;
            if (c.Request.Method == "GET" && m.Success)
                lock (Gate) media = Medias.GetValueOrDefault(long.Parse(m.Groups[1].Value));
            return media != null && media.Ext == m.Groups[2].Value ? Http.Bytes(c, media.Data, media.Ext) : Http.NotFound(c);
        }

        static T Locked<T>(Func<T> f) { lock (Gate) return f(); }

        // ---------------------------------------------------------------- OAuth 1.0a

        /// <summary>RFC 3986 percent-encoding: unreserved characters kept, the rest as upper-case %XX of UTF-8.</summary>
        public static string Enc(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
                if (b is >= (byte)'A' and <= (byte)'Z' or >= (byte)'a' and <= (byte)'z' or >= (byte)'0' and <= (byte)'9' or (byte)'-' or (byte)'.' or (byte)'_' or (byte)'~')
                    sb.Append((char)b);
                else sb.Append('%').Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// Checks an "OAuth ..." header for a request of the given method to the given URL (RFC 5849 §3.4,
        /// HMAC-SHA1), with the query of the URL and the form parameters of the body as the other parameters.
        /// Used for requests to the Twitter hosts and for OAuth Echo (TwitPic).
        /// </summary>
        public static Auth Verify(string method, Uri url, string? header, IEnumerable<KeyValuePair<string, string>> form)
        {
            var oauth = new Dictionary<string, string>();
            if (header == null || !header.StartsWith("OAuth ", StringComparison.OrdinalIgnoreCase)) return new(false, null, oauth);
            foreach (Match m in Regex.Matches(header[6..], @"([\w.\-]+)\s*=\s*(?:""([^""]*)""|([^,\s]*))"))
                oauth[m.Groups[1].Value] = Uri.UnescapeDataString(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);

            var pars = oauth.Where(p => p.Key.StartsWith("oauth_") && p.Key != "oauth_signature")
                .Concat(QueryHelpers.ParseQuery(url.Query).SelectMany(q => q.Value.Select(v => KeyValuePair.Create(q.Key, v ?? ""))))
                .Concat(form)
                .Select(p => (k: Enc(p.Key), v: Enc(p.Value)))
                .OrderBy(p => p.k, StringComparer.Ordinal).ThenBy(p => p.v, StringComparer.Ordinal);
            string normalized = string.Join("&", pars.Select(p => p.k + "=" + p.v));
            string baseUri = url.Scheme + "://" + url.Host.ToLowerInvariant() + (url.IsDefaultPort ? "" : ":" + url.Port) + url.AbsolutePath;
            string baseString = method.ToUpperInvariant() + "&" + Enc(baseUri) + "&" + Enc(normalized);

            Token? token = null;
            // Only the consumer key, signature method, token and signature are tested;
            // oauth_timestamp and oauth_nonce are never looked at, unlike Twitter, which refuses a
            // request whose timestamp is far from its clock or whose nonce was already used.
            lock (Gate)
                if (oauth.GetValueOrDefault("oauth_consumer_key") != ConsumerKey
                    || oauth.GetValueOrDefault("oauth_signature_method") != "HMAC-SHA1"
                    || oauth.TryGetValue("oauth_token", out var t) && !Tokens.TryGetValue(t, out token))
                    return new(false, null, oauth);
            string key = Enc(ConsumerSecret) + "&" + Enc(token?.Secret ?? "");
            string sig = Convert.ToBase64String(HMACSHA1.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(baseString)));
            return new(sig == oauth.GetValueOrDefault("oauth_signature"), token, oauth);
        }

        /// <summary>Verify for the request itself: its URL as http://host/path?query, its url-encoded form if any.</summary>
        static async Task<Auth> Verify(HttpContext c)
        {
            var r = c.Request;
            var form = new List<KeyValuePair<string, string>>();
            if (r.ContentType != null && r.ContentType.Split(';')[0].Trim().Equals("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                foreach (var f in await r.ReadFormAsync())
                    form.AddRange(f.Value.Select(v => KeyValuePair.Create(f.Key, v ?? "")));
            var url = new Uri("http://" + r.Host.Value + r.Path.ToUriComponent() + r.QueryString.Value);
            return Verify(r.Method, url, r.Headers.Authorization, form);
        }

        /// <summary>Runs an endpoint that needs a valid access token; its owner is the user.</summary>
        static async Task Signed(HttpContext c, Func<HttpContext, User, Task> endpoint)
        {
            var auth = await Verify(c);
            // No request count is kept, so no endpoint here ever sends Twitter's X-RateLimit
            // headers or answers with its rate-limit error.
            if (!auth.Ok || auth.Token is not { Access: true, User: { } me }) { await Unauthorized(c); return; }
            Http.Note(c, me.Name);
            await endpoint(c, me);
        }

        public static Task Unauthorized(HttpContext c) => Http.Error(c, 401, "Could not authenticate you.");

        static Token NewToken(bool access, User? user)
        {
            static string Random(int n) => RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", n);
            // Both request and access tokens are plain random letters and digits, unlike Twitter,
            // whose access tokens begin with the user's numeric id and a hyphen.
            var t = new Token { Key = Random(access ? 40 : 32), Secret = Random(40), Access = access, User = user };
            lock (Gate) Tokens[t.Key] = t;
            return t;
        }

        static async Task RequestToken(HttpContext c)
        {
            if (!(await Verify(c)).Ok) { await Unauthorized(c); return; }
            var t = NewToken(false, null);
            await Http.Send(c, 200, "text/plain; charset=utf-8", $"oauth_token={t.Key}&oauth_token_secret={t.Secret}&oauth_callback_confirmed=true");
        }

        static Token? RequestTokenOf(string? key)
        {
            lock (Gate) return key != null && Tokens.TryGetValue(key, out var t) && !t.Access ? t : null;
        }

        static string SignInPage(string rt, string? error) => $"""
            <!DOCTYPE html>
            <html><head><title>Twitter / Authorize an application</title></head><body>
            <h2>Authorize AlveRio to use your account?</h2>
            {(error == null ? "" : $"<p class=\"error\">{WebUtility.HtmlEncode(error)}</p>")}
            <form method="post" action="/oauth/authorize">
            <input type="hidden" name="oauth_token" value="{WebUtility.HtmlEncode(rt)}">
            <p><label>Username or email <input type="text" name="session[username_or_email]"></label></p>
            <p><label>Password <input type="password" name="session[password]"></label></p>
            <p><input type="submit" id="allow" value="Authorize app"></p>
            </form></body></html>
            """;

        static Task NotFoundPage(HttpContext c) =>
            Http.Html(c, "<!DOCTYPE html><html><head><title>Twitter / ?</title></head><body><h1>Sorry, that page doesn't exist!</h1></body></html>", 404);

        static Task AuthorizePage(HttpContext c)
        {
            var t = RequestTokenOf(c.Request.Query["oauth_token"]);
            return t == null ? NotFoundPage(c) : Http.Html(c, SignInPage(t.Key, null));
        }

        static async Task Authorize(HttpContext c)
        {
            var form = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : null;
            var t = RequestTokenOf(form?["oauth_token"]);
            if (t == null) { await NotFoundPage(c); return; }
            string name = form!["session[username_or_email]"].ToString(), password = form["session[password]"].ToString();
            string? pin = null;
            lock (Gate)
                if (Users.TryGetValue(name, out var u) && u.Password == password)
                {
                    t.User = u;
                    t.Verifier = pin = RandomNumberGenerator.GetInt32(1000000, 10000000).ToString();
                }
            if (pin == null) { await Http.Html(c, SignInPage(t.Key, "The username and password you entered did not match our records.")); return; }
            Http.Note(c, t.User!.Name);
            await Http.Html(c, $"""
                <!DOCTYPE html>
                <html><head><title>Twitter / Authorize an application</title></head><body>
                <p>You've granted access to AlveRio!</p>
                <div id="oauth_pin">Next, return to AlveRio and enter this PIN to complete the authorization process: <code>{pin}</code></div>
                </body></html>
                """);
        }

        static async Task AccessToken(HttpContext c)
        {
            var auth = await Verify(c);
            User? user = null;
            if (auth.Ok && auth.Token is { Access: false } rt)
            {
                lock (Gate)
                    if (rt.Verifier != null && rt.Verifier == auth.Oauth.GetValueOrDefault("oauth_verifier") && Tokens.Remove(rt.Key))
                        user = rt.User;
            }
            else if (auth.Ok && auth.Token == null && c.Request.HasFormContentType)
            {
                var f = c.Request.Form;
                lock (Gate)
                    if (f["x_auth_mode"] == "client_auth" && Users.TryGetValue(f["x_auth_username"].ToString(), out var u) && u.Password == f["x_auth_password"])
                        user = u;
            }
            if (user == null) { await Unauthorized(c); return; }
            Http.Note(c, user.Name);
            var at = NewToken(true, user);
            await Http.Send(c, 200, "text/plain; charset=utf-8", $"oauth_token={at.Key}&oauth_token_secret={at.Secret}&user_id={user.Id}&screen_name={Enc(user.Name)}");
        }

        // ---------------------------------------------------------------- objects

        static string Date(DateTime d) => d.ToString("ddd MMM dd HH:mm:ss +0000 yyyy", CultureInfo.InvariantCulture);

        static JsonObject UserJson(User u, User? viewer) => new()
        {
            ["id"] = u.Id, ["id_str"] = u.Id.ToString(), ["name"] = u.Name, ["screen_name"] = u.Name,
            ["profile_image_url"] = $"http://a0.twimg.com/profile_images/{u.Id}/{u.Name}_normal.png",
            ["created_at"] = Date(Started), ["followers_count"] = u.Followers.Count, ["friends_count"] = u.Friends.Count,
            ["statuses_count"] = u.Statuses, ["following"] = viewer != null && viewer.Friends.Contains(u),
            ["protected"] = false, ["verified"] = false, ["lang"] = "en", ["description"] = "", ["url"] = null,
        };

        static JsonObject StatusJson(Status s, User viewer)
        {
            var o = new JsonObject
            {
                ["created_at"] = Date(s.At), ["id"] = s.Id, ["id_str"] = s.Id.ToString(), ["text"] = s.Text,
                ["source"] = "web", ["truncated"] = false,
                ["in_reply_to_status_id"] = s.ReplyTo?.Id, ["in_reply_to_status_id_str"] = s.ReplyTo?.Id.ToString(),
                ["in_reply_to_user_id"] = s.ReplyTo?.User.Id, ["in_reply_to_user_id_str"] = s.ReplyTo?.User.Id.ToString(),
                ["in_reply_to_screen_name"] = s.ReplyTo?.User.Name,
                ["user"] = UserJson(s.User, viewer), ["geo"] = Point(s.LatLong), ["coordinates"] = Point(s.LatLong?.Reverse().ToArray()), ["place"] = null,
                ["retweet_count"] = 0, ["favorited"] = false, ["retweeted"] = false,
            };
            if (s.Media is { } m)
                o["entities"] = new JsonObject
                {
                    ["media"] = new JsonArray(new JsonObject
                    {
                        ["id"] = m.Id, ["id_str"] = m.Id.ToString(), ["media_url"] = $"http://p.twimg.com/{m.Id}.{m.Ext}",
                        ["url"] = $"http://pic.twitter.com/{m.Id}", ["type"] = "photo",
                    }),
                };
            return o;
        }

        /// <summary>A GeoJSON point: geo gives latitude first, coordinates longitude first.</summary>
        static JsonObject? Point(double[]? p) => p == null ? null : new() { ["type"] = "Point", ["coordinates"] = new JsonArray(p[0], p[1]) };

        static JsonObject DmJson(Dm d, User viewer) => new()
        {
            ["id"] = d.Id, ["id_str"] = d.Id.ToString(), ["text"] = d.Text, ["created_at"] = Date(d.At),
            ["sender_id"] = d.From.Id, ["sender_screen_name"] = d.From.Name,
            ["recipient_id"] = d.To.Id, ["recipient_screen_name"] = d.To.Name,
            ["sender"] = UserJson(d.From, viewer), ["recipient"] = UserJson(d.To, viewer),
        };

        // ---------------------------------------------------------------- /1/ endpoints

        static int Length(string s) => s.EnumerateRunes().Count();

        /// <summary>Stores a new status (reply fields from the status replied to, when it exists).</summary>
        static JsonObject Post(User me, string text, string? replyTo, Media? media, double[]? latLong = null)
        {
            lock (Gate)
            {
                // A reply is linked whenever the id names a stored status, whatever the text says,
                // unlike Twitter, which ignores in_reply_to_status_id unless the text mentions the
                // author of that status.
                var to = long.TryParse(replyTo, out var rid) ? Statuses.Find(s => s.Id == rid) : null;
                var s = new Status { Id = ++nextId, At = DateTime.UtcNow, Text = text, User = me, ReplyTo = to, Media = media, LatLong = latLong };
                if (media != null) { media.Id = ++nextId; Medias[media.Id] = media; s.Text += $" http://pic.twitter.com/{media.Id}"; }
                Statuses.Add(s);
                me.Statuses++;
                Publish(s);
                return StatusJson(s, me);
            }
        }

        static Task Update(HttpContext c, User me)
        {
            var f = c.Request.HasFormContentType ? c.Request.Form : null;
            string text = f?["status"].ToString() ?? "";
            // Length counts the code points of the raw text, with no normalization and with links
            // counted at their full length, unlike Twitter, which counts each link at the
            // short_url_length that help/configuration reports. A long link can therefore pass
            // there and fail here.
            if (text.Length == 0 || Length(text) > 140) return Http.Error(c, 403, "Status is over 140 characters.");
            // A text identical to the user's latest status is stored again, unlike Twitter, which
            // refuses it as a duplicate.
            var json = Post(me, text, f!["in_reply_to_status_id"], null,
                double.TryParse(f["lat"], CultureInfo.InvariantCulture, out var lat) && double.TryParse(f["long"], CultureInfo.InvariantCulture, out var lon) ? [lat, lon] : null);
            Http.Note(c, null, "status=" + Http.Quote(json["text"]!.ToString()));
            return Http.Json(c, json);
        }

        static async Task UpdateWithMedia(HttpContext c, User me)
        {
            var f = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : null;
            var file = f?.Files.GetFile("media[]");
            if (f == null || file == null) { await Http.Error(c, 400, "Missing media."); return; }
            if (file.Length > 3145728) { await Http.Error(c, 413, "Media is too large."); return; }
            string text = f["status"].ToString();
            if (Length(text) > 140) { await Http.Error(c, 403, "Status is over 140 characters."); return; }
            var media = new Media { Ext = Http.Ext(file), Data = await Http.Read(file) };
            var json = Post(me, text, f["in_reply_to_status_id"], media);
            Http.Note(c, null, $"status={Http.Quote(json["text"]!.ToString())} media={media.Data.Length}");
            await Http.Json(c, json);
        }

        static Task NewDm(HttpContext c, User me)
        {
            var f = c.Request.HasFormContentType ? c.Request.Form : null;
            string name = f?["screen_name"].ToString() ?? "", text = f?["text"].ToString() ?? "";
            JsonObject json;
            lock (Gate)
            {
                if (!Users.TryGetValue(name, out var to)) return Http.Error(c, 404, "Sorry, that user does not exist.");
                if (!to.Friends.Contains(me)) return Http.Error(c, 403, "You cannot send messages to users who are not following you.");
                if (text.Length == 0 || Length(text) > 140) return Http.Error(c, 403, "The text of your direct message is over 140 characters.");
                var d = new Dm { Id = ++nextId, At = DateTime.UtcNow, Text = text, From = me, To = to };
                Dms.Add(d);
                json = DmJson(d, me);
                Http.Note(c, null, $"to={to.Name} text={Http.Quote(text)}");
            }
            return Http.Json(c, json);
        }

        static int Count(HttpContext c) =>
            int.TryParse(c.Request.Query["count"], out var n) && n > 0 ? Math.Min(n, 200) : 20;

        static Task Mentions(HttpContext c, User me)
        {
            var mention = new Regex("@" + Regex.Escape(me.Name) + "(?![A-Za-z0-9_])", RegexOptions.IgnoreCase);
            int n = Count(c);
            return Http.Json(c, Locked(() => new JsonArray(Statuses.Where(s => mention.IsMatch(s.Text)).Reverse().Take(n)
                .Select(s => (JsonNode)StatusJson(s, me)).ToArray())));
        }

        static Task DirectMessages(HttpContext c, User me)
        {
            int n = Count(c);
            return Http.Json(c, Locked(() => new JsonArray(Dms.Where(d => d.To == me).Reverse().Take(n)
                .Select(d => (JsonNode)DmJson(d, me)).ToArray())));
        }

        static Task Friends(HttpContext c, User me)
        {
            // Cursors here are plain page numbers, and anything not positive, Twitter's starting
            // -1 included, means page 1. With 250 friends, page 1 gives next_cursor 2 and
            // previous_cursor 0, and page 3 gives next_cursor 0. Twitter's cursors are large
            // opaque numbers instead, so a client has to echo next_cursor back and not compute it.
            long page = long.TryParse(c.Request.Query["cursor"], out var cur) && cur > 0 ? cur : 1;
            return Http.Json(c, Locked(() =>
            {
                var users = me.Friends.Skip((int)Math.Min((page - 1) * PageSize, int.MaxValue)).Take(PageSize);
                long next = page * PageSize < me.Friends.Count ? page + 1 : 0, prev = page - 1;
                return new JsonObject
                {
                    ["users"] = new JsonArray(users.Select(u => (JsonNode)UserJson(u, me)).ToArray()),
                    ["next_cursor"] = next, ["next_cursor_str"] = next.ToString(),
                    ["previous_cursor"] = prev, ["previous_cursor_str"] = prev.ToString(),
                };
            }));
        }

        /// <summary>
        /// Only these five fields are sent, whereas Twitter's help/configuration also carries
        /// others, such as photo_sizes and non_username_paths.
        /// </summary>
        static Task Configuration(HttpContext c, User me) => Http.Json(c, new JsonObject
        {
            ["short_url_length"] = 20, ["short_url_length_https"] = 21, ["characters_reserved_per_media"] = 21,
            ["photo_size_limit"] = 3145728, ["max_media_per_upload"] = 1,
        });
    }
}
