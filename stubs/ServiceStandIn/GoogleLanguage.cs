// Stand-in for Google's AJAX Language API v1 (ajax.googleapis.com/ajax/services/language/detect
// and /translate), which Google has retired, for AlveRio's timeline ticker. It is not a translator:
// the language is told from the text's script, and the "translation" is the text marked with the
// language pair, e.g. "[en→ja] text".
using System.Text.Json.Nodes;

namespace ServiceStandIn
{
    static class GoogleLanguage
    {
        /// <summary>Unicode ranges and their languages; any other text is English.</summary>
        static readonly (char From, char To, string Lang)[] Scripts =
        {
            ('\u3040', '\u30FF', "ja"), ('\u4E00', '\u9FFF', "ja"), ('\uAC00', '\uD7AF', "ko"), ('\u0400', '\u04FF', "ru"),
            ('\u0370', '\u03FF', "el"), ('\u0590', '\u05FF', "iw"), ('\u0600', '\u06FF', "ar"), ('\u0E00', '\u0E7F', "th"),
        };

        static string Detect(string text) =>
            text.Select(ch => Scripts.FirstOrDefault(s => ch >= s.From && ch <= s.To).Lang).FirstOrDefault(l => l != null) ?? "en";

        public static Task Api(HttpContext c)
        {
            string path = c.Request.Path.Value ?? "", q = c.Request.Query["q"].ToString();
            string[] pair = c.Request.Query["langpair"].ToString().Split('|');
            if (path is not ("/ajax/services/language/detect" or "/ajax/services/language/translate")) return Http.NotFound(c);
            JsonObject? data = path.EndsWith("detect") ? new() { ["language"] = Detect(q), ["isReliable"] = true, ["confidence"] = 0.5 }
                : pair.Length != 2 ? null
                : new() { ["translatedText"] = $"[{(pair[0] == "" ? Detect(q) : pair[0])}→{pair[1]}] {q}", ["detectedSourceLanguage"] = Detect(q) };
            Http.Note(c, null, $"q={Http.Quote(q)}" + (pair.Length == 2 ? " langpair=" + string.Join("|", pair) : ""));
            return Http.Json(c, new JsonObject
            {
                ["responseData"] = data, ["responseDetails"] = data == null ? "invalid translation language pair" : null,
                ["responseStatus"] = data == null ? 400 : 200,
            });
        }
    }
}
