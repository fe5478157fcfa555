// Stand-in for Twitter's streaming API (userstream.twitter.com/2/user.json and
// stream.twitter.com/1/statuses/filter.json) and its profile images (a0.twimg.com), for AlveRio's
// timeline ticker. It is not the real service: each status posted to the stand-in goes, as one JSON
// line, to the open streams it belongs to; a profile image is a small PNG of one colour.
using System.Buffers.Binary;
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Channels;
using Microsoft.AspNetCore.Http.Features;

namespace ServiceStandIn
{
    /// <summary>An open stream: its owner, its track phrases (null for the user stream), the lines
    /// waiting to be sent (at most 100), and the matching statuses that did not fit.</summary>
    class Streamer
    {
        public User User = null!; public string[][]? Track;
        public Channel<string> Lines = Channel.CreateBounded<string>(100);
        public int Missed;
    }

    static partial class Twitter
    {
        static readonly List<Streamer> Streamers = new();
        static readonly TimeSpan KeepAlive = TimeSpan.FromSeconds(10);

        /// <summary>GET /2/user.json: a {"friends":[ids]} line, then the statuses of the user and
        /// of whom the user follows.</summary>
        public static Task UserStream(HttpContext c) => c.Request.Method == "GET" && c.Request.Path == "/2/user.json"
            ? Signed(c, (c, me) => Open(c, new Streamer { User = me }, "")) : Http.NotFound(c);

        /// <summary>POST /1/statuses/filter.json with track=phrases, comma-separated: the statuses
        /// that hold every word of a phrase, case ignored. One per account, as the service allowed.</summary>
        public static Task FilterStream(HttpContext c) => c.Request.Method == "POST" && c.Request.Path == "/1/statuses/filter.json"
            ? Signed(c, (c, me) =>
            {
                string track = c.Request.HasFormContentType ? c.Request.Form["track"].ToString() : "";
                var phrases = track.Split(',').Select(p => p.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(p => p.Length > 0).ToArray();
                return phrases.Length == 0 ? Http.Error(c, 406, "No filter parameters found.")
                    : Open(c, new Streamer { User = me, Track = phrases }, "track=" + track);
            }) : Http.NotFound(c);

        static async Task Open(HttpContext c, Streamer s, string note)
        {
            string? first = null;
            bool calm;
            lock (Gate)
            {
                if (s.Track == null) first = new JsonObject { ["friends"] = new JsonArray(s.User.Friends.Select(f => (JsonNode)f.Id).ToArray()) }.ToJsonString();
                calm = s.Track != null && Streamers.Any(o => o.User == s.User && o.Track != null);
                if (!calm) Streamers.Add(s);
            }
            if (calm)
            {
                c.Features.Get<IHttpResponseFeature>()!.ReasonPhrase = "Enhance Your Calm";
                await Http.Error(c, 420, "Enhance Your Calm");
                return;
            }
            Console.Out.WriteLine($"{c.Request.Method} {c.Request.Host.Host.ToLowerInvariant()} {c.Request.Path} -> 200 [{s.User.Name}] {(note + " open").Trim()}");
            Http.Note(c, null, (note + " closed").Trim());
            c.Response.ContentType = "application/json; charset=utf-8";
            var ct = c.RequestAborted;
            int sentMissed = 0;
            try
            {
                await Line(c, first ?? "");
                while (true)
                {
                    using (var tick = CancellationTokenSource.CreateLinkedTokenSource(ct))
                    {
                        tick.CancelAfter(KeepAlive);
                        try { await s.Lines.Reader.WaitToReadAsync(tick.Token); }
                        catch (OperationCanceledException) when (!ct.IsCancellationRequested) { await Line(c, ""); continue; }
                    }
                    while (s.Lines.Reader.TryRead(out var line)) await Line(c, line);
                    int missed;
                    lock (Gate) missed = s.Missed;
                    if (missed > sentMissed) await Line(c, $"{{\"limit\":{{\"track\":{sentMissed = missed}}}}}");
                }
            }
            catch (Exception e) when (e is OperationCanceledException or IOException) { }
            finally { lock (Gate) Streamers.Remove(s); }
        }

        static async Task Line(HttpContext c, string line)
        {
            await c.Response.WriteAsync(line + "\r\n", c.RequestAborted);
            await c.Response.Body.FlushAsync(c.RequestAborted);
        }

        /// <summary>Hands a new status to the open streams it belongs to; called under Gate.</summary>
        static void Publish(Status st)
        {
            foreach (var s in Streamers)
                if (s.Track == null ? s.User == st.User || s.User.Friends.Contains(st.User)
                    : s.Track.Any(p => p.All(w => st.Text.Contains(w, StringComparison.OrdinalIgnoreCase))))
                    if (!s.Lines.Writer.TryWrite(StatusJson(st, s.User).ToJsonString())) s.Missed++;
        }

        /// <summary>GET a0.twimg.com/profile_images/&lt;id&gt;/&lt;name&gt;_normal.png of a user.</summary>
        public static Task ProfileImage(HttpContext c)
        {
            var m = Regex.Match(c.Request.Path.Value ?? "", @"^/profile_images/(\d+)/(\w+)_normal\.png$");
            bool known;
            lock (Gate) known = m.Success && Users.TryGetValue(m.Groups[2].Value, out var u) && u.Id.ToString() == m.Groups[1].Value;
            return c.Request.Method == "GET" && known ? Http.Bytes(c, Png(m.Groups[2].Value), "png") : Http.NotFound(c);
        }

        /// <summary>A 48x48 PNG in one colour taken from the name.</summary>
        static byte[] Png(string name)
        {
            uint hash = 2166136261;
            foreach (char ch in name.ToLowerInvariant()) hash = (hash ^ ch) * 16777619;
            var raw = new byte[48 * (1 + 48 * 3)];
            for (int i = 0; i < raw.Length; i++) raw[i] = i % 145 == 0 ? (byte)0 : (byte)(hash >> (8 * ((i % 145 - 1) % 3)) | 0x40);
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) z.Write(raw);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, 48, 0, 0, 0, 48, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", []);
            return png.ToArray();
        }

        static void Chunk(MemoryStream png, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
            Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
            data.CopyTo(b, 8);
            uint crc = ~0u;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1)));
            }
            BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
            png.Write(b);
        }
    }
}
