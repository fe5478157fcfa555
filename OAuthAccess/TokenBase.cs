namespace OAuthAccess
{
    /// <summary>
    /// A token and its secret, as the service issued them.
    /// </summary>
    public abstract class TokenBase
    {
        protected TokenBase(string token, string tokenSecret)
        {
            this.Token = token;
            this.TokenSecret = tokenSecret;
        }

        public string Token { get; private set; }

        public string TokenSecret { get; private set; }
    }
}
