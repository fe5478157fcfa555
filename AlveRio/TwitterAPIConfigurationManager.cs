using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;

namespace AlveRio
{
    /// <summary>
    /// Holds the link lengths used when counting a tweet's length; the values are static and shared
    /// by every caller.
    /// </summary>
    public static class TwitterAPIConfigurationManager
    {
        #region const for Http or Https

        /// <summary>
        /// The default length of URLs in DM and Status when using HTTP.
        /// </summary>
        private static int DEF_SHORT_URL_LENGTH = 20;

        /// <summary>
        /// The default length of URLs in DM and Status when using HTTPS.
        /// </summary>
        private static int DEF_SHORT_URL_LENGTH_HTTPS = 21;

        #endregion const for Http or Https

        #region URL length

        /// <summary>
        /// Length of URL in DM and Status when using HTTP.
        /// </summary>
        public static int ShortUrlLength
        {
            get;
            internal set;
        }

        /// <summary>
        /// Length of URL in DM and Status when using HTTPS.
        /// </summary>
        public static int ShortUrlLengthHttps
        {
            get;
            internal set;
        }

        #endregion URL length

        /// <summary>
        /// Function that call Twitter API to get the length of URL.
        /// </summary>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public static void LoadHelpConfiguration(WebProxy proxy)
        {
            // Defaults are set first so the counter has sensible lengths even if the callback
            // never runs or runs later.
            ShortUrlLength = DEF_SHORT_URL_LENGTH;
            ShortUrlLengthHttps = DEF_SHORT_URL_LENGTH_HTTPS;
            // The callback writes the static properties, so counts made before it fires use the
            // defaults set above.
            new Twitter().HelpConfiguration(proxy, delegate(int ret, HelpConfigurationResponse res)
            {
                // Twitter API call success.
                if (ret == 0)
                {
                    ShortUrlLength = res.ShortUrlLength;
                    ShortUrlLengthHttps = res.ShortUrlLengthHttps;
                }
                else   // Twitter API fail
                {
                    // On failure the defaults are restored, so a failed reload never leaves stale
                    // lengths from an earlier success.
                    ShortUrlLength = DEF_SHORT_URL_LENGTH;
                    ShortUrlLengthHttps = DEF_SHORT_URL_LENGTH_HTTPS;
                }
            });
        }

        /// <summary>
        /// function that count length of status considering entended life of twitter url.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="withPicture">true : insert picture in this status, false : not.</param>
        /// <returns></returns>
        public static int CountStatusLength(string text, bool withPicture)
        {
            // Group 1 is the scheme and group 2 the rest, so their lengths add up to the whole
            // match.
            string pattern = @"(https?)(://[-_.!~*'\(\)a-zA-Z0-9;/?:@&=+$,%#\[\]]+)";
            Regex r = new Regex(pattern);
            MatchCollection mc = r.Matches(text);

            int urlOriginalLength = 0;      // URL_String合計length
            int urlLength = 0;  // URL分のLength
            for (int index = 0; index < mc.Count; index++)
            {
                urlOriginalLength += mc[index].Groups[1].Value.Length;
                urlOriginalLength += mc[index].Groups[2].Value.Length;

                // URLの種類によってShortURLのlengthを変更する。
                // https:///と等は少し長いので注意。
                if (mc[index].Groups[1].Value.Equals("https"))
                {
                    urlLength += ShortUrlLengthHttps;
                }
                else
                {
                    urlLength += ShortUrlLength;
                }
            }

            if (withPicture == false)
            {
                // URLがtwitter文句で短いURLに変わるのでそれを考慮して計算する。
                // + http://p.twipple.jp/XXXXは+1
                return text.Length - urlOriginalLength + urlLength;
            }
            else
            {
                // URLがtwitter文句で短いURLに変わるのでそれを考慮して計算する。
                // + http://p.twipple.jp/XXXXは+1
                return text.Length - urlOriginalLength + urlLength + ShortUrlLength + 1;
            }
        }
    }
}
