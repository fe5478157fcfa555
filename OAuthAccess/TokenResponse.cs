namespace OAuthAccess
{
    /// <summary>
    /// The token that a token request gave.
    /// </summary>
    public class TokenResponse
    {
        public TokenResponse(TokenBase token)
        {
            this.Token = token;
        }

        public TokenBase Token { get; private set; }
    }
}
