using System.Text;

namespace OAuthAccess
{
    public static class OAuthEncoding
    {
        const string UNRESERVED = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-._~";

        /// <summary>
        /// RFC 3986 percent-encoding: the unreserved characters stay, every other UTF-8 byte
        /// becomes %XX in upper case. For example "a b=ü" gives "a%20b%3D%C3%BC".
        /// </summary>
        public static string OAuthPercentEncode(this string value)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                if (b < 0x80 && UNRESERVED.IndexOf((char)b) >= 0)
                {
                    sb.Append((char)b);
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
