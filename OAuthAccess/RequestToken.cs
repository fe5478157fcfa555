using System.Security.Cryptography;

namespace OAuthAccess
{
    /// <summary>
    /// Request Token用
    /// </summary>
    public class RequestToken : TokenBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="token">Request Token</param>
        /// <param name="tokenSecret">Request Token secret</param>
        public RequestToken(string token, string tokenSecret) : base(token, tokenSecret) { }
    }
}
