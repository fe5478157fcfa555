using System;
using System.Text.RegularExpressions;
using System.Web;

namespace AlveRio
{
    /// <summary>
    /// Regular-expression helpers for spotting links and encoding Japanese text.
    /// </summary>
    class UrlMatchTool
    {
        public static bool IsMatchUrl(string text)
        {
            // Anchored at both ends, so the whole text must be a single link; an optional leading
            // "s" is accepted.
            String pattern = "^s?https?://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#\\[\\]]+$";
            Regex r = new Regex(pattern);

            return r.IsMatch(text);
        }

        public static bool IsMatchUrl_WordEnd(string text)
        {
            // Only anchored at the end, so this is true when the text ends with a link.
            String pattern = "s?https?://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#\\[\\]]+$";
            Regex r = new Regex(pattern);

            return r.IsMatch(text);
        }

        public static string UrlEncode(string text)
        {
            // url以外をエンコードするように変更した。
            string ret = text;

            Regex r = new Regex(@"[\p{IsHiragana}\p{IsKatakana}\p{IsCJKUnifiedIdeographs}]+");
            MatchCollection mc = r.Matches(text);

            for (int index = mc.Count - 1; index >= 0; index--)
            {
                // Each run of kana or kanji is replaced where it was found, the last first, so the
                // positions of the earlier runs still hold.
                ret = ret.Remove(mc[index].Index, mc[index].Length).Insert(mc[index].Index, HttpUtility.UrlEncode(mc[index].Value));
            }

            return ret;
        }

    }
}
