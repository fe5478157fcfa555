namespace OAuthAccess
{
    /// <summary>
    /// An access token with the screen name of the account it was issued for.
    /// </summary>
    public class TwitterAccessToken : AccessToken
    {
        public TwitterAccessToken(string token, string tokenSecret, string screenName)
            : base(token, tokenSecret)
        {
            this.ScreenName = screenName;
        }

        public string ScreenName { get; private set; }
    }
}
